/*
 * Maps a total accessibility index to a PTAL band and holds the parameters a PTAL calculation
 * needs. A shared static table of bands, each an immutable min, max, grade and color, is scanned
 * in list order by both lookup methods, which take the first band whose range holds the index.
 * Instances carry walk speed, walk variance, a weekday with departure and arrival times, and
 * per-vehicle-type items. The default vehicle items are built in the constructor but only merged
 * into PTALVehicleTypes when ApplyDefaultValues is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Privora.IO.Contract.CIF.Lite;
using Core.Common;
using Core.Common.Mvvm;
using Core.Contract.Spitfire;

namespace Core.Contract
{
    /// <summary>
    ///     A struct to store setting values for the PTAL index converter.
    /// </summary>
    public struct PTALIndexConverterSetting
    {
        #region Constructor

        public PTALIndexConverterSetting(double min, double max, string ptal, string color)
        {
            Min = min;
            Max = max;
            PTAL = ptal;
            Color = color;
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     The one-part color used to able to set color opacity in codes.
        /// </summary>
        public string Color { get; }

        /// <summary>
        ///     The maximum PTAL index value.
        /// </summary>
        public double Max { get; }

        /// <summary>
        ///     The minimum PTAL index value.
        /// </summary>
        public double Min { get; }

        /// <summary>
        ///     The value of accessible PTAL.
        /// </summary>
        public string PTAL { get; }

        #endregion
    }

    /// <summary>
    ///     A class composed of parameters that are needed for the PTAL calculation.
    /// </summary>
    [Serializable]
    public class PTALCalculationSettings : DataErrorInfoBase
    {
        #region Public Static Properties

        /// <summary>
        ///     Defines a set of parameters for the standard conversion PTAL of 6a to 1b.
        /// </summary>
        public static List<PTALIndexConverterSetting> PTALIndexConverterSetting { get; set; } =
            new List<PTALIndexConverterSetting>
            {
                new PTALIndexConverterSetting(0.00, 0.01, "0", "#80aaaaaa"),
                new PTALIndexConverterSetting(0.01, 2.5, "1a", "#AF000080"),
                new PTALIndexConverterSetting(2.5, 5.0, "1b", "#AF0000ff"),
                new PTALIndexConverterSetting(5.0, 10.0, "2", "#AF00ffff"),
                new PTALIndexConverterSetting(10.0, 15.0, "3", "#AF339a65"),
                new PTALIndexConverterSetting(15.0, 20.0, "4", "#AFffff00"),
                new PTALIndexConverterSetting(20.0, 25.0, "5", "#AFff9a00"),
                new PTALIndexConverterSetting(25.0, 40.0, "6a", "#AFff0000"),
                new PTALIndexConverterSetting(40.0, 1e5, "6b", "#AF800000")
            };

        #endregion

        #region Public Static Methods

        /// <summary>
        ///     Gets the setting for PTAL index converter.
        /// </summary>
        /// <param name="totalAccessibilityIndex">The total accessibility index.</param>
        /// <returns>Returns an object of PTALIndexConverterSetting.</returns>
        public static PTALIndexConverterSetting GetPTALItemSetting(double totalAccessibilityIndex)
        {
            // Adjacent bands share their limits, so where IsBetween accepts both ends, a boundary
            // index such as 2.5 falls in 1a, the earlier entry, not 1b. An index that no band
            // accepts makes First throw InvalidOperationException. The table is a public settable
            // static, so the lookup reads whatever list is assigned at call time.
            return PTALIndexConverterSetting.First(
                p => totalAccessibilityIndex.IsBetween(p.Min, p.Max, true));
        }

        /// <summary>
        ///     Gets the actual accessible PTAL of the provided total accessibility index.
        /// </summary>
        /// <param name="totalAccessibilityIndex">The total accessibility index value.</param>
        /// <returns>Returns the PTAL string formated grade.</returns>
        public static string GetPTALScore(double totalAccessibilityIndex)
        {
            // Uses the same first-match scan as GetPTALItemSetting but returns only the grade. For
            // example, an index of 12.0 lies in the 10.0 to 15.0 band and yields "3".
            return PTALIndexConverterSetting.First(
                p => totalAccessibilityIndex.IsBetween(p.Min, p.Max, true)).PTAL;
        }

        #endregion

        #region Privates

        /// <summary>
        /// Starts empty; the default items are kept apart and are added only through
        /// ApplyDefaultValues.
        /// </summary>
        private List<PTALSelectionItem> _ptalVehicleTypes = new List<PTALSelectionItem>();

        /// <summary>
        /// Built once per instance in the constructor from the VehicleType enum.
        /// </summary>
        private List<PTALSelectionItem> _ptalVehicleTypesDefaultValues;
        private double _walkSpeed;
        private double _walkVarianceWhenNotOnNetwork;
        private DateTime _workingPeriodArrivalTime;
        private DateTime _workingPeriodDepartureTime;
        private DayOfWeek _workingPeriodWeekDay;

        #endregion

        #region Constructor

        public PTALCalculationSettings()
        {
            WorkingPeriodWeekDay = DayOfWeek.Monday;
            // Departure at 07:00 and arrival at 09:00 on the same day give a two-hour working
            // period by default.
            WorkingPeriodDepartureTime = new DateTime(2000, 1, 1, 7, 0, 0);
            WorkingPeriodArrivalTime = new DateTime(2000, 1, 1, 9, 0, 0);

            // Creates one default item per VehicleType value greater than NotGiven, in enum value
            // order. Bus gets a 640 catchment and 2.0 reliability; every other type gets 960 and
            // 0.75. Each name is the enum name plus a colon, passed through
            // AddSpacesBeforeCapitalLetter.
            _ptalVehicleTypesDefaultValues = Enum.GetValues(typeof(VehicleType))
                .Cast<VehicleType>()
                .Where(v => v > VehicleType.NotGiven)
                .Select(vehicleType => new PTALSelectionItem
                {
                    Name = $"{vehicleType}:".AddSpacesBeforeCapitalLetter(false),
                    DistanceCatchment =
                        vehicleType == VehicleType.Bus ? 640 : 960,
                    TimeReliability =
                        vehicleType == VehicleType.Bus ? 2.0 : 0.75,
                    VehicleType = vehicleType
                })
                .ToList();

            WalkSpeed = 4.8;
            WalkVarianceWhenNotOnNetwork = 1.2;
        }

        #endregion

        #region Public Properties

        public List<PTALSelectionItem> PTALVehicleTypes
        {
            get { return _ptalVehicleTypes; }
            set
            {
                // List<T> does not override Equals, so this is a reference comparison. Reassigning
                // the same list raises nothing, and adding or removing items never raises this
                // notification.
                if (Equals(PTALVehicleTypes, value))
                    return;
                _ptalVehicleTypes = value;
                RaisePropertyChanged(nameof(PTALVehicleTypes));
            }
        }

        [Required]
        public double WalkSpeed
        {
            get { return _walkSpeed; }
            set
            {
                if (_walkSpeed == value)
                    return;
                _walkSpeed = value;
                RaisePropertyChanged(nameof(WalkSpeed));
            }
        }

        [Required]
        public double WalkVarianceWhenNotOnNetwork
        {
            get { return _walkVarianceWhenNotOnNetwork; }
            set
            {
                if (_walkVarianceWhenNotOnNetwork == value)
                    return;
                _walkVarianceWhenNotOnNetwork = value;
                RaisePropertyChanged(nameof(WalkVarianceWhenNotOnNetwork));
            }
        }

        [Required]
        public DateTime WorkingPeriodArrivalTime
        {
            get { return _workingPeriodArrivalTime; }
            set
            {
                if (Equals(_workingPeriodArrivalTime, value))
                    return;
                _workingPeriodArrivalTime = value;
                RaisePropertyChanged(nameof(WorkingPeriodArrivalTime));
            }
        }

        [Required]
        public DateTime WorkingPeriodDepartureTime
        {
            get { return _workingPeriodDepartureTime; }
            set
            {
                if (Equals(_workingPeriodDepartureTime, value))
                    return;
                _workingPeriodDepartureTime = value;
                RaisePropertyChanged(nameof(WorkingPeriodDepartureTime));
            }
        }

        [Required]
        public DayOfWeek WorkingPeriodWeekDay
        {
            get { return _workingPeriodWeekDay; }
            set
            {
                if (_workingPeriodWeekDay == value)
                    return;
                _workingPeriodWeekDay = value;
                RaisePropertyChanged(nameof(WorkingPeriodWeekDay));
            }
        }

        #endregion

        #region Protected Internal Methods

        /// <summary>
        /// Appends each default item whose VehicleType is not yet in PTALVehicleTypes, so existing
        /// entries are kept and a repeat call on the same list adds nothing. The list is changed in
        /// place, so no property change is raised. The added items are the same instances held in
        /// the default list.
        /// </summary>
        protected internal void ApplyDefaultValues()
        {
            PTALVehicleTypes.AddRange(_ptalVehicleTypesDefaultValues.Where(v => !PTALVehicleTypes.Select(pv => pv.VehicleType).Contains((v.VehicleType))));
        }

        #endregion
    }
}
