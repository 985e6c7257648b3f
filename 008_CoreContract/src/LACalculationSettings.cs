/*
 * Holds the inputs for a local accessibility calculation: road option, stop frequency, time and
 * distance catchments, off-network walking speed and variance, and a weekday with a
 * departure-to-arrival working period. The constructor seeds values, and each setter returns early
 * when a value is unchanged; otherwise it stores the value and calls the inherited
 * RaisePropertyChanged. The class-level CompareTo attribute pairs departure and arrival under a
 * LessThan operation for whatever validation reads it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Core.Common.Enumerations;
using Core.Common.Mvvm;
using PointMap.Wpf;

namespace Core.Contract {
    [Serializable]
    [CompareTo(CompareToOperation.LessThan, nameof(WorkingPeriodDepartureTime), nameof(WorkingPeriodArrivalTime))]
    public class LACalculationSettings : DataErrorInfoBase {
        
        public LACalculationSettings() {
            // Every default is assigned through its setter, so it passes the same equality check
            // and notification path as a later edit.
            RoadOption = LocalAccessibilityRoadOption.Normal;
            StopFrequencyPerHour = 10;
            FrequencyType = StopFrequencyType.First;
            TimeCatchment = 15;
            DistanceCatchment = 800;
            WorkingPeriodWeekDay = DayOfWeek.Monday;
            // Both times share the same fixed date, so the seeded pair differs only by clock time:
            // 07:00 is before 09:00, which satisfies the LessThan pairing.
            WorkingPeriodDepartureTime = new DateTime(2000, 1, 1, 7, 0, 0);
            WorkingPeriodArrivalTime = new DateTime(2000, 1, 1, 9, 0, 0);
            // Plain doubles with no range declared or enforced here. 4.8 and 1.2 are only starting
            // values.
            WalkSpeedWhenNotOnNetwork = 4.8;
            WalkVarianceWhenNotOnNetwork = 1.2;
        }

        uint _distanceCatchment;
        StopFrequencyType _frequencyType;
        LocalAccessibilityRoadOption _roadOption;
        uint _stopFrequencyPerHour;
        uint _timeCatchment;
        double _walkSpeedWhenNotOnNetwork;
        double _walkVarianceWhenNotOnNetwork;
        DateTime _workingPeriodArrivalTime;
        DateTime _workingPeriodDepartureTime;
        DayOfWeek _workingPeriodWeekDay;

        /// <summary>
        /// On a value type such as uint, [Required] is met by every value, including 0, because it
        /// rejects only null. The uint type is what rules out negatives.
        /// </summary>
        [Required]
        public uint DistanceCatchment {
            get { return _distanceCatchment; }
            set {
                if (_distanceCatchment == value) {
                    return;
                }
                _distanceCatchment = value;
                RaisePropertyChanged(nameof(DistanceCatchment));
            }
        }

        [Required]
        public StopFrequencyType FrequencyType {
            get { return _frequencyType; }
            set {
                if (_frequencyType == value) {
                    return;
                }
                _frequencyType = value;
                RaisePropertyChanged(nameof(FrequencyType));
            }
        }

        [Required]
        public LocalAccessibilityRoadOption RoadOption {
            get { return _roadOption; }
            set {
                if (_roadOption == value) {
                    return;
                }
                _roadOption = value;
                RaisePropertyChanged(nameof(RoadOption));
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

        [Required]
        public uint TimeCatchment {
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
                // With ==, NaN never equals the stored value, so assigning NaN repeatedly raises a
                // change every time.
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
                // DateTime.Equals compares ticks only. A value with the same ticks but a different
                // Kind is treated as unchanged and is not stored.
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
    }
}
