/*
 * Holds the options for an origin-destination calculation: walking penalties, connection
 * distances, limits on first stops, interchanges, destinations and report size, clustering and
 * catchment settings, the working period and the degree of parallelism. The constructor seeds
 * every numeric option through its setter. Each setter returns early on an unchanged value;
 * otherwise it stores the value and calls the inherited RaisePropertyChanged. Several limits have
 * a separate boolean switch, but no setter reads or changes another property, so callers must keep
 * a switch and its value consistent. A class-level CompareTo attribute pairs departure and arrival
 * under LessThan.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Core.Common.Mvvm;
using PointMap.Wpf;

namespace Core.Contract {
    [Serializable]
    [CompareTo(CompareToOperation.LessThan, nameof(WorkingPeriodDepartureTime), nameof(WorkingPeriodArrivalTime))]
    public class ODCalculationSettings : DataErrorInfoBase {
        
        public ODCalculationSettings() {
            // Goes through the clamping setter; 5 is above the floor of 1 and is stored unchanged.
            InterchangePenalty = 5;
            StopHoppingPenalty = 999;
            MaxInternalConnectionDistance = 500;
            MaxExternalConnectionDistance = 800;
            StopFrequencyPerHour = 1;
            MaxConnectionDistanceToFirstStopInPTRoadWhenWeAreInRoad = 2000;
            MaxNumberOfFirstStops = 100;
            // false and 0 equal the fields' defaults, so this setter, like those for
            // ReturnAccessibleResultOnly, MaxNumberOfDestinationPerOrigin and ExtentBuffer below,
            // returns early and raises nothing.
            ApplyMaxNumberOfInterchanges = false;
            MaxNumberOfInterchanges = 0;
            WorkingPeriodWeekDay = DayOfWeek.Monday;
            // Departure and arrival share one fixed date, so the seeded 07:00 to 09:00 window
            // satisfies the LessThan pairing on clock time alone.
            WorkingPeriodDepartureTime = new DateTime(2000, 1, 1, 7, 0, 0);
            WorkingPeriodArrivalTime = new DateTime(2000, 1, 1, 9, 0, 0);
            WalkSpeedWhenNotOnNetwork = 4.8;
            WalkVarianceWhenNotOnNetwork = 1.2;
            MaxODCrowFliesDistance = 100;
            MaxNumberOfODPairsOnPathReport = 50;
            // Leaves two processors free when there are more than two. For example, 8 processors
            // give 6, 3 give 1, and 1 or 2 give 1, so the seed is never below the Range minimum of
            // 1.
            MaxConcurrentProcess = Environment.ProcessorCount <= 2 ? 1 : Environment.ProcessorCount - 2;
            TimeCatchment = 60;
            ReturnAccessibleResultOnly = false;
            MaxNumberOfDestinationPerOrigin = 0;
            ExtentBuffer = 0;
            StopClusteringAccuracy = 150;
            
        }

        /// <summary>
        /// ApplyExtentBuffer, ApplyMaxNumberOfFirstStops, HasStopClustering, HasTimeCatchment and
        /// IsNumberOfDestinationPerOriginLimited are not assigned in the constructor and start
        /// false. Their companion values are still seeded, for example 100 first stops, a
        /// clustering accuracy of 150 and a time catchment of 60.
        /// </summary>
        bool _applyExtentBuffer;
        
        bool _applyMaxNumberOfFirstStops;
        bool _applyMaxNumberOfInterchanges;
        int _extentBuffer;
        bool _hasStopClustering;
        bool _hasTimeCatchment;
        bool _isNumberOfDestinationPerOriginLimited;
        int _maxConcurrentProcess;
        int _maxConnectionDistanceToFirstStopInPTRoadWhenWeAreInRoad;
        uint _maxExternalConnectionDistance;
        uint _maxInternalConnectionDistance;
        int _maxNumberOfDestinationPerOrigin;
        int _maxNumberOfFirstStops;
        int _maxNumberOfInterchanges;
        int _maxNumberOfODPairsOnPathReport;
        uint _maxODCrowFliesDistance;
        bool _returnAccessibleResultOnly;
        int _stopClusteringAccuracy;
        uint _stopFrequencyPerHour;
        int _timeCatchment;
        double _walkSpeedWhenNotOnNetwork;
        double _walkVarianceWhenNotOnNetwork;
        DateTime _workingPeriodArrivalTime;
        DateTime _workingPeriodDepartureTime;
        DayOfWeek _workingPeriodWeekDay;
        uint _interchangePenalty;
        uint _stopHoppingPenalty;

        /// <summary>
        /// Toggling this switch leaves ExtentBuffer untouched, and the reverse holds too; the pair
        /// is only read together elsewhere.
        /// </summary>
        public bool ApplyExtentBuffer {
            get { return _applyExtentBuffer; }
            set {
                if (_applyExtentBuffer == value) {
                    return;
                }
                _applyExtentBuffer = value;
                RaisePropertyChanged(nameof(ApplyExtentBuffer));
            }
        }
        
        public bool ApplyMaxNumberOfFirstStops {
            get { return _applyMaxNumberOfFirstStops; }
            set {
                if (_applyMaxNumberOfFirstStops == value) {
                    return;
                }
                _applyMaxNumberOfFirstStops = value;
                RaisePropertyChanged(nameof(ApplyMaxNumberOfFirstStops));
            }
        }

        public bool ApplyMaxNumberOfInterchanges {
            get { return _applyMaxNumberOfInterchanges; }
            set {
                if (_applyMaxNumberOfInterchanges == value) {
                    return;
                }
                _applyMaxNumberOfInterchanges = value;
                RaisePropertyChanged(nameof(ApplyMaxNumberOfInterchanges));
            }
        }

        /// <summary>
        /// No range is declared on this int, so negative values are stored as given. It starts at
        /// 0.
        /// </summary>
        [Required]
        public int ExtentBuffer {
            get { return _extentBuffer; }
            set {
                if (_extentBuffer == value) {
                    return;
                }
                _extentBuffer = value;
                RaisePropertyChanged(nameof(ExtentBuffer));
            }
        }

        public bool HasStopClustering {
            get { return _hasStopClustering; }
            set {
                if (_hasStopClustering == value) {
                    return;
                }
                _hasStopClustering = value;
                RaisePropertyChanged(nameof(HasStopClustering));
            }
        }

        public bool HasTimeCatchment {
            get { return _hasTimeCatchment; }
            set {
                if (_hasTimeCatchment == value) {
                    return;
                }
                _hasTimeCatchment = value;
                RaisePropertyChanged(nameof(HasTimeCatchment));
            }
        }

        public bool IsNumberOfDestinationPerOriginLimited {
            get { return _isNumberOfDestinationPerOriginLimited; }
            set {
                if (_isNumberOfDestinationPerOriginLimited == value) {
                    return;
                }
                _isNumberOfDestinationPerOriginLimited = value;
                RaisePropertyChanged(nameof(IsNumberOfDestinationPerOriginLimited));
            }
        }

        /// <summary>
        /// The 1 to 10000 range is declared for validation only. The setter stores any int,
        /// including 0 or negatives.
        /// </summary>
        [Required]
        [Range(1, 10000)]
        public int MaxConcurrentProcess {
            get { return _maxConcurrentProcess; }
            set {
                if (_maxConcurrentProcess == value) {
                    return;
                }
                _maxConcurrentProcess = value;
                RaisePropertyChanged(nameof(MaxConcurrentProcess));
            }
        }

        [Required]
        public int MaxConnectionDistanceToFirstStopInPTRoadWhenWeAreInRoad {
            get { return _maxConnectionDistanceToFirstStopInPTRoadWhenWeAreInRoad; }
            set {
                if (_maxConnectionDistanceToFirstStopInPTRoadWhenWeAreInRoad == value) {
                    return;
                }
                _maxConnectionDistanceToFirstStopInPTRoadWhenWeAreInRoad = value;
                RaisePropertyChanged(nameof(MaxConnectionDistanceToFirstStopInPTRoadWhenWeAreInRoad));
            }
        }

        [Required]
        public uint MaxExternalConnectionDistance {
            get { return _maxExternalConnectionDistance; }
            set {
                if (_maxExternalConnectionDistance == value) {
                    return;
                }
                _maxExternalConnectionDistance = value;
                RaisePropertyChanged(nameof(MaxExternalConnectionDistance));
            }
        }

        [Required]
        public uint MaxInternalConnectionDistance {
            get { return _maxInternalConnectionDistance; }
            set {
                if (_maxInternalConnectionDistance == value) {
                    return;
                }
                _maxInternalConnectionDistance = value;
                RaisePropertyChanged(nameof(MaxInternalConnectionDistance));
            }
        }

        /// <summary>
        /// Starts at 0, alongside IsNumberOfDestinationPerOriginLimited set to false. Nothing in
        /// this class gives 0 a special meaning.
        /// </summary>
        [Required]
        public int MaxNumberOfDestinationPerOrigin {
            get { return _maxNumberOfDestinationPerOrigin; }
            set {
                if (_maxNumberOfDestinationPerOrigin == value) {
                    return;
                }
                _maxNumberOfDestinationPerOrigin = value;
                RaisePropertyChanged(nameof(MaxNumberOfDestinationPerOrigin));
            }
        }

        /// <summary>
        /// Seeded to 100 even though ApplyMaxNumberOfFirstStops starts false. Both values are
        /// stored independently.
        /// </summary>
        [Required]
        public int MaxNumberOfFirstStops {
            get { return _maxNumberOfFirstStops; }
            set {
                if (_maxNumberOfFirstStops == value) {
                    return;
                }
                _maxNumberOfFirstStops = value;
                RaisePropertyChanged(nameof(MaxNumberOfFirstStops));
            }
        }
        
        [Required]
        public int MaxNumberOfInterchanges {
            get { return _maxNumberOfInterchanges; }
            set {
                if (_maxNumberOfInterchanges == value) {
                    return;
                }
                _maxNumberOfInterchanges = value;
                RaisePropertyChanged(nameof(MaxNumberOfInterchanges));
            }
        }

        [Required]
        public int MaxNumberOfODPairsOnPathReport {
            get { return _maxNumberOfODPairsOnPathReport; }
            set {
                if (_maxNumberOfODPairsOnPathReport == value) {
                    return;
                }
                _maxNumberOfODPairsOnPathReport = value;
                RaisePropertyChanged(nameof(MaxNumberOfODPairsOnPathReport));
            }
        }

        [Required]
        public uint MaxODCrowFliesDistance {
            get { return _maxODCrowFliesDistance; }
            set {
                if (_maxODCrowFliesDistance == value) {
                    return;
                }
                _maxODCrowFliesDistance = value;
                RaisePropertyChanged(nameof(MaxODCrowFliesDistance));
            }
        }

        /// <summary>
        /// [Required] on a bool is met by both values, since it only rejects null.
        /// </summary>
        [Required]
        public bool ReturnAccessibleResultOnly {
            get { return _returnAccessibleResultOnly; }
            set {
                if (_returnAccessibleResultOnly == value) {
                    return;
                }
                _returnAccessibleResultOnly = value;
                RaisePropertyChanged(nameof(ReturnAccessibleResultOnly));
            }
        }

        /// <summary>
        /// A plain int with no range declared. Its default of 150 is kept whether HasStopClustering
        /// is true or false.
        /// </summary>
        [Required]
        public int StopClusteringAccuracy {
            get { return _stopClusteringAccuracy; }
            set {
                if (_stopClusteringAccuracy == value) {
                    return;
                }
                _stopClusteringAccuracy = value;
                RaisePropertyChanged(nameof(StopClusteringAccuracy));
            }
        }

        [Required]
        public uint StopFrequencyPerHour {
            get { return _stopFrequencyPerHour; }
            set {
                if (_stopFrequencyPerHour == value) {
                    return;
                }
                _stopFrequencyPerHour = value;
                RaisePropertyChanged(nameof(StopFrequencyPerHour));
            }
        }

        /// <summary>
        /// Unlike the local accessibility TimeCatchment, which is a uint, this is an int, so a
        /// negative value can be stored. The default is 60.
        /// </summary>
        [Required]
        public int TimeCatchment {
            get { return _timeCatchment; }
            set {
                if (_timeCatchment == value) {
                    return;
                }
                _timeCatchment = value;
                RaisePropertyChanged(nameof(TimeCatchment));
            }
        }

        [Required]
        public double WalkSpeedWhenNotOnNetwork {
            get { return _walkSpeedWhenNotOnNetwork; }
            set {
                // NaN never equals the stored value under ==, so assigning NaN raises a change
                // every time.
                if (_walkSpeedWhenNotOnNetwork == value) {
                    return;
                }
                _walkSpeedWhenNotOnNetwork = value;
                RaisePropertyChanged(nameof(WalkSpeedWhenNotOnNetwork));
            }
        }

        [Required]
        public double WalkVarianceWhenNotOnNetwork {
            get { return _walkVarianceWhenNotOnNetwork; }
            set {
                if (_walkVarianceWhenNotOnNetwork == value) {
                    return;
                }
                _walkVarianceWhenNotOnNetwork = value;
                RaisePropertyChanged(nameof(WalkVarianceWhenNotOnNetwork));
            }
        }

        [Required]
        public DateTime WorkingPeriodArrivalTime {
            get { return _workingPeriodArrivalTime; }
            set {
                // DateTime.Equals ignores Kind and compares ticks, so an equal-tick value of
                // another Kind is not stored.
                if (DateTime.Equals(_workingPeriodArrivalTime, value)) {
                    return;
                }
                _workingPeriodArrivalTime = value;
                RaisePropertyChanged(nameof(WorkingPeriodArrivalTime));
            }
        }

        [Required]
        public DateTime WorkingPeriodDepartureTime {
            get { return _workingPeriodDepartureTime; }
            set {
                if (DateTime.Equals(_workingPeriodDepartureTime, value)) {
                    return;
                }
                _workingPeriodDepartureTime = value;
                RaisePropertyChanged(nameof(WorkingPeriodDepartureTime));
            }
        }

        [Required]
        public DayOfWeek WorkingPeriodWeekDay {
            get { return _workingPeriodWeekDay; }
            set {
                if (_workingPeriodWeekDay == value) {
                    return;
                }
                _workingPeriodWeekDay = value;
                RaisePropertyChanged(nameof(WorkingPeriodWeekDay));
            }
        }

        [Required]
        public uint InterchangePenalty
        {
            get { return _interchangePenalty; }
            set {
                if (_interchangePenalty == value) {
                    return;
                }
                // Values below 1 are raised to 1, which for a uint affects only 0: setting 0
                // stores 1. The early return compares the raw value, so setting 0 while 1 is
                // already stored rewrites 1 and still raises a change.
                _interchangePenalty = (uint)(value < 1 ? 1 : value);
                RaisePropertyChanged(nameof(InterchangePenalty));
            }
        }

        [Required]
        [DataAnnotationsExtensions.Min(1, ErrorMessage = "Must be greater than 1.")]
        public uint StopHoppingPenalty
        {
            get { return _stopHoppingPenalty; }
            set {
                if (_stopHoppingPenalty == value) {
                    return;
                }
                // Unlike InterchangePenalty, there is no clamp here, so 0 is stored. The Min
                // attribute only declares the lower bound for validators. The default is 999.
                _stopHoppingPenalty = value;
                RaisePropertyChanged(nameof(StopHoppingPenalty));
            }
        }
    }
}
