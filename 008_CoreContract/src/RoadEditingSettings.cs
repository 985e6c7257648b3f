/*
 * Holds six display labels for car speed values and a road snapping distance that defaults to 10.
 * Every setter compares the new value with the stored one and returns when they are equal.
 * Otherwise it stores the new value and calls RaisePropertyChanged with the property's name. The
 * labels are compared ordinally.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Core.Common.Mvvm;

namespace Core.Contract
{
    [Serializable]
    public class RoadEditingSettings : DataErrorInfoBase
    {
        #region Privates

        /// <summary>
        /// Labels one to six for the car speed values, matching the CarSpeedLabel properties in
        /// order; the first has no number suffix.
        /// </summary>
        private string _carSpeedLabel;
        private string _carSpeedLabel2;
        private string _carSpeedLabel3;
        private string _carSpeedLabel4;
        private string _carSpeedLabel5;
        private string _carSpeedLabel6;
        /// <summary>
        /// Unsigned, so a negative snapping distance cannot be stored.
        /// </summary>
        private uint _snapping;

        #endregion

        #region Constructor

        public RoadEditingSettings()
        {
            // The defaults go through the setters, and the fields start null or zero, so each
            // assignment raises a change notification during construction.
            Snapping = 10;
            CarSpeedLabel = "AM Peak";
            CarSpeedLabel2 = "PM Peak";
            CarSpeedLabel3 = "Off Peak";
            CarSpeedLabel4 = "Evening";
            CarSpeedLabel5 = "Night";
            CarSpeedLabel6 = "Weekend Days";
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Label for speed value 1.
        /// </summary>
        [Required]
        public string CarSpeedLabel
        {
            get { return _carSpeedLabel; }
            set
            {
                // Ordinal comparison is case-sensitive, so changing "AM Peak" to "am peak" counts
                // as a change. Two nulls compare equal, so assigning null when the label is
                // already null raises nothing.
                if (string.Equals(_carSpeedLabel, value, StringComparison.Ordinal))
                    return;
                _carSpeedLabel = value;
                RaisePropertyChanged(nameof(CarSpeedLabel));
            }
        }

        /// <summary>
        ///     Label for speed value 2.
        /// </summary>
        [Required]
        public string CarSpeedLabel2
        {
            get { return _carSpeedLabel2; }
            set
            {
                if (string.Equals(_carSpeedLabel2, value, StringComparison.Ordinal))
                    return;
                _carSpeedLabel2 = value;
                RaisePropertyChanged(nameof(CarSpeedLabel2));
            }
        }

        /// <summary>
        ///     Label for speed value 3.
        /// </summary>
        [Required]
        public string CarSpeedLabel3
        {
            get { return _carSpeedLabel3; }
            set
            {
                if (string.Equals(_carSpeedLabel3, value, StringComparison.Ordinal))
                    return;
                _carSpeedLabel3 = value;
                RaisePropertyChanged(nameof(CarSpeedLabel3));
            }
        }

        /// <summary>
        ///     Label for speed value 4.
        /// </summary>
        [Required]
        public string CarSpeedLabel4
        {
            get { return _carSpeedLabel4; }
            set
            {
                if (string.Equals(_carSpeedLabel4, value, StringComparison.Ordinal))
                    return;
                _carSpeedLabel4 = value;
                RaisePropertyChanged(nameof(CarSpeedLabel4));
            }
        }

        /// <summary>
        ///     Label for speed value 5.
        /// </summary>
        [Required]
        public string CarSpeedLabel5
        {
            get { return _carSpeedLabel5; }
            set
            {
                if (string.Equals(_carSpeedLabel5, value, StringComparison.Ordinal))
                    return;
                _carSpeedLabel5 = value;
                RaisePropertyChanged(nameof(CarSpeedLabel5));
            }
        }

        /// <summary>
        ///     Label for speed value 6.
        /// </summary>
        [Required]
        public string CarSpeedLabel6
        {
            get { return _carSpeedLabel6; }
            set
            {
                // This setter accepts any text, including an empty string, which differs ordinally
                // from the "Weekend Days" default and so raises a notification.
                if (string.Equals(_carSpeedLabel6, value, StringComparison.Ordinal))
                    return;
                _carSpeedLabel6 = value;
                RaisePropertyChanged(nameof(CarSpeedLabel6));
            }
        }

        /// <summary>
        ///     Distance that side of road can be snapped to road.
        /// </summary>
        [Required]
        public uint Snapping
        {
            get { return _snapping; }
            set
            {
                // The setter applies no range check, so 0 is stored like any other value.
                if (_snapping == value)
                    return;
                _snapping = value;
                RaisePropertyChanged(nameof(Snapping));
            }
        }

        #endregion
    }
}
