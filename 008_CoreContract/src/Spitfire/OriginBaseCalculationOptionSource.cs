/*
 * Holds the options shared by the origin-based calculations in private fields, each behind a
 * property whose setter returns on an equal value and otherwise stores it and raises
 * PropertyChanged. The property name comes from a lambda passed to the expression-based
 * OnPropertyChanged, which reads it from the lambda body, so a rename keeps the notification in
 * step. IsRoadRouting has no field and is derived from AccessibilityType, so the AccessibilityType
 * override announces it on each set. Derived classes fix CalculationMode through the protected
 * constructor.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Core.Common.Enumerations;
using Spitfire.Contract;

namespace Core.Contract.Spitfire
{
    /// <summary>
    /// Options shared by the calculations that start from a set of origins (OD and local
    /// accessibility): catchments, extent buffer, walking off the network and the origin count.
    /// Setters skip equal values and raise change notification only on a change.
    /// </summary>
    [Serializable]
    public abstract class OriginBaseCalculationOptionSource : BaseCalculationOptionSource
    {
        /// <summary>
        /// Fields keep their type defaults (zero or false) until a setter runs; no setter checks
        /// ranges, so a negative buffer or catchment is stored as given.
        /// </summary>
        private CalculationType _calculationType;
        private int _extentBuffer;
        private bool _applyExtentBuffer;
        private bool _hasTimeCatchment;
        private int _timeCatchment;
        private bool _hasDistanceCatchment;
        private int _distanceCatchment;
        private uint _maxODCrowFliesDistance;
        private bool _returnAccessibleResultOnly;
        private uint _stopFrequencyPerHour;
        private double _walkSpeedWhenNotOnNetwork;
        private double _walkVarianceWhenNotOnNetwork;
        private int _originCount;

        /// <summary>
        /// Each derived option source passes its own mode here; nothing else in this class sets
        /// CalculationMode.
        /// </summary>
        protected OriginBaseCalculationOptionSource(CalculationMode calculationMode)
        {
            CalculationMode = calculationMode;
        }

        /// <summary>
        /// Also announces IsRoadRouting, which follows it.
        /// </summary>
        public override AccessibilityType AccessibilityType
        {
            get { return base.AccessibilityType; }
            set
            {
                base.AccessibilityType = value;
                // Raised on every set, with no equality check, because IsRoadRouting is computed
                // from AccessibilityType. Moving from Walk to any value other than Road, Walk or
                // Cycle turns it from true to false, and bindings hear of that only through this
                // call.
                OnPropertyChanged(() => IsRoadRouting);
            }
        }

        /// <summary>
        /// True when the calculation routes over the road network (by road, walking or cycling)
        /// rather than over public transport.
        /// </summary>
        public bool IsRoadRouting => AccessibilityType == AccessibilityType.Road || AccessibilityType == AccessibilityType.Walk || AccessibilityType == AccessibilityType.Cycle;

        /// <summary>
        /// Returning early on an equal value means a binding that writes back the same value raises
        /// no notification; every setter below follows this pattern.
        /// </summary>
        public CalculationType CalculationType { get { return _calculationType; } set { if (_calculationType == value) return; _calculationType = value; OnPropertyChanged(() => CalculationType); } }

        public int ExtentBuffer { get { return _extentBuffer; } set { if (_extentBuffer == value) return; _extentBuffer = value; OnPropertyChanged(() => ExtentBuffer); } }

        public bool ApplyExtentBuffer { get { return _applyExtentBuffer; } set { if (_applyExtentBuffer == value) return; _applyExtentBuffer = value; OnPropertyChanged(() => ApplyExtentBuffer); } }

        public bool HasTimeCatchment { get { return _hasTimeCatchment; } set { if (_hasTimeCatchment == value) return; _hasTimeCatchment = value; OnPropertyChanged(() => HasTimeCatchment); } }

        public int TimeCatchment { get { return _timeCatchment; } set { if (_timeCatchment == value) return; _timeCatchment = value; OnPropertyChanged(() => TimeCatchment); } }

        public bool HasDistanceCatchment { get { return _hasDistanceCatchment; } set { if (_hasDistanceCatchment == value) return; _hasDistanceCatchment = value; OnPropertyChanged(() => HasDistanceCatchment); } }

        public int DistanceCatchment { get { return _distanceCatchment; } set { if (_distanceCatchment == value) return; _distanceCatchment = value; OnPropertyChanged(() => DistanceCatchment); } }

        /// <summary>
        /// This and StopFrequencyPerHour are uint, so neither can hold a negative value, and a
        /// signed int needs a cast to be assigned.
        /// </summary>
        public uint MaxODCrowFliesDistance { get { return _maxODCrowFliesDistance; } set { if (_maxODCrowFliesDistance == value) return; _maxODCrowFliesDistance = value; OnPropertyChanged(() => MaxODCrowFliesDistance); } }

        public bool ReturnAccessibleResultOnly { get { return _returnAccessibleResultOnly; } set { if (_returnAccessibleResultOnly == value) return; _returnAccessibleResultOnly = value; OnPropertyChanged(() => ReturnAccessibleResultOnly); } }

        public uint StopFrequencyPerHour { get { return _stopFrequencyPerHour; } set { if (_stopFrequencyPerHour == value) return; _stopFrequencyPerHour = value; OnPropertyChanged(() => StopFrequencyPerHour); } }

        /// <summary>
        /// The double setters compare with Equals rather than ==, so assigning NaN over NaN counts
        /// as no change and raises nothing.
        /// </summary>
        public double WalkSpeedWhenNotOnNetwork { get { return _walkSpeedWhenNotOnNetwork; } set { if (_walkSpeedWhenNotOnNetwork.Equals(value)) return; _walkSpeedWhenNotOnNetwork = value; OnPropertyChanged(() => WalkSpeedWhenNotOnNetwork); } }

        public double WalkVarianceWhenNotOnNetwork { get { return _walkVarianceWhenNotOnNetwork; } set { if (_walkVarianceWhenNotOnNetwork.Equals(value)) return; _walkVarianceWhenNotOnNetwork = value; OnPropertyChanged(() => WalkVarianceWhenNotOnNetwork); } }

        /// <summary>
        /// Number of origins in the chosen origin header.
        /// </summary>
        public int OriginCount { get { return _originCount; } set { if (_originCount == value) return; _originCount = value; OnPropertyChanged(() => OriginCount); } }

        /// <summary>
        /// Raises PropertyChanged for the property the lambda reads, e.g. <c>() => TimeCatchment</c>.
        /// </summary>
        protected void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            // The lambda body must be a plain member access such as a property read; any other
            // body, such as a method call, makes this cast throw InvalidCastException.
            OnPropertyChanged(new PropertyChangedEventArgs(((MemberExpression)propertyExpression.Body).Member.Name));
        }
    }
}
