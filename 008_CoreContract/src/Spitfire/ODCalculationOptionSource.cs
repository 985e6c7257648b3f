/*
 * Holds the user-editable options for an origin–destination calculation and raises a change
 * notification whenever one of them actually changes, so bound views can follow. The constructor
 * seeds almost every option from the configured OD calculation settings, builds a list of six
 * labelled car speed columns and selects the first of them. Initiate, called with a public
 * transport network id after construction, fills the DRT service list from that network. Several
 * properties are linked: changing the destination count or OD matching also notifies ODPairsCount,
 * and the selected speed column is re-derived from the accessibility type on every read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Core.Common.Enumerations;
using Core.Data.Contract.Entities;
using DataAnnotationsExtensions;
using PointMap.Helpers;
using Spitfire.Contract;

namespace Core.Contract.Spitfire
{
    [Serializable]
    public class ODCalculationOptionSource : OriginBaseCalculationOptionSource
    {
        /// <summary>
        /// Passes CalculationMode.Calculation to the base, then assigns defaults in an order that
        /// matters: ExtentBuffer reads AccessibilityType set earlier, and SelectedSpeedColumn can
        /// only be picked once SpeedColumns is filled.
        /// </summary>
        public ODCalculationOptionSource()
            : base(CalculationMode.Calculation)
        {
            // Stop frequency starts off; VtSelectionChanged also switches it off whenever
            // IsBusOnlySelectedVehicleType is false.
            HasStopFrequency = false;

            // Created empty here so that Initiate and SelectedDRTServices can use it straight
            // away; Initiate appends to this same instance.
            DRTServices = new ObservableCollection<SelectionItem<DRTServiceContract>>();

            AccessibilityType = AccessibilityType.PublicTransport;
            CalculationType = CalculationType.Full;
            Direction = CalculationDirection.Both;
            UseRoadNetworkForInternalInterchange = true;
            // These three flags are set to false here but are overwritten further down by the
            // configured values, which therefore decide their final state.
            HasTimeCatchment = false;
            IsNumberOfDestinationPerOriginLimited = false;
            HasStopClustering = false;
            NormalizeRoads = false;

            // From here on each default is copied from
            // DefaultSettings.Settings.ODCalculationSettings at construction time, so later
            // changes to those settings do not reach an instance already built.
            WorkingPeriodWeekDay = DefaultSettings.Settings.ODCalculationSettings.WorkingPeriodWeekDay;
            WorkingPeriodDepartureTime = DefaultSettings.Settings.ODCalculationSettings.WorkingPeriodDepartureTime;
            WorkingPeriodArrivalTime = DefaultSettings.Settings.ODCalculationSettings.WorkingPeriodArrivalTime;
            WalkSpeedWhenNotOnNetwork = DefaultSettings.Settings.ODCalculationSettings.WalkSpeedWhenNotOnNetwork;
            WalkVarianceWhenNotOnNetwork = DefaultSettings.Settings.ODCalculationSettings.WalkVarianceWhenNotOnNetwork;
            MaxODCrowFliesDistance = DefaultSettings.Settings.ODCalculationSettings.MaxODCrowFliesDistance;
            // Assigned through the setter, so a configured penalty of 0 is stored as 1.
            InterchangePenalty = DefaultSettings.Settings.ODCalculationSettings.InterchangePenalty;
            StopHoppingPenalty = DefaultSettings.Settings.ODCalculationSettings.StopHoppingPenalty;
            MaxInternalConnectionDistance = DefaultSettings.Settings.ODCalculationSettings.MaxInternalConnectionDistance;
            MaxExternalConnectionDistance = DefaultSettings.Settings.ODCalculationSettings.MaxExternalConnectionDistance;
            StopFrequencyPerHour = DefaultSettings.Settings.ODCalculationSettings.StopFrequencyPerHour;
            MaxConnectionDistanceToFirstStopInPTRoadWhenWeAreInRoad =
                DefaultSettings.Settings.ODCalculationSettings.MaxConnectionDistanceToFirstStopInPTRoadWhenWeAreInRoad;

            MaxNumberOfFirstStops = DefaultSettings.Settings.ODCalculationSettings.MaxNumberOfFirstStops;
            MaxNumberOfODPairsOnPathReport = DefaultSettings.Settings.ODCalculationSettings.MaxNumberOfODPairsOnPathReport;
            MaxConcurrentProccess = DefaultSettings.Settings.ODCalculationSettings.MaxConcurrentProcess;

            TimeCatchment = DefaultSettings.Settings.ODCalculationSettings.TimeCatchment;

            ReturnAccessibleResultOnly = DefaultSettings.Settings.ODCalculationSettings.ReturnAccessibleResultOnly;
            MaxNumberOfDestinationPerOrigin = DefaultSettings.Settings.ODCalculationSettings.MaxNumberOfDestinationPerOrigin;
            // When the configured ApplyExtentBuffer is false, a fixed buffer is chosen by
            // accessibility type: 2 for Cycle, 1 for Walk, 5 for any other. With AccessibilityType
            // set to PublicTransport above, this path gives 5. When ApplyExtentBuffer is true, the
            // configured ExtentBuffer is used. The property ApplyExtentBuffer is only copied two
            // lines later, so the configured flag is read directly here.
            ExtentBuffer = !DefaultSettings.Settings.ODCalculationSettings.ApplyExtentBuffer
                                ? (AccessibilityType == AccessibilityType.Cycle
                                        ? 2 : (AccessibilityType == AccessibilityType.Walk ? 1 : 5)) : DefaultSettings.Settings.ODCalculationSettings.ExtentBuffer;

            StopClusteringAccuracy = DefaultSettings.Settings.ODCalculationSettings.StopClusteringAccuracy;
            ApplyExtentBuffer = DefaultSettings.Settings.ODCalculationSettings.ApplyExtentBuffer;
            IsNumberOfDestinationPerOriginLimited = DefaultSettings.Settings.ODCalculationSettings.IsNumberOfDestinationPerOriginLimited;
            HasStopClustering = DefaultSettings.Settings.ODCalculationSettings.HasStopClustering;
            HasTimeCatchment = DefaultSettings.Settings.ODCalculationSettings.HasTimeCatchment;

            ApplyMaxNumberOfFirstStops = DefaultSettings.Settings.ODCalculationSettings.ApplyMaxNumberOfFirstStops;
            ApplyMaxNumberOfInterchanges = DefaultSettings.Settings.ODCalculationSettings.ApplyMaxNumberOfInterchanges;
            MaxNumberOfInterchanges = DefaultSettings.Settings.ODCalculationSettings.MaxNumberOfInterchanges;

            // Assigned through the setter, which also notifies SelectedSpeedColumn and
            // CanSelectCarSpeedColumn.
            SpeedColumns = new List<Pair<SpeedColumn, string>>();

            // Enum.GetValues lists members in ascending value order, so entries are added in that
            // order. Members without a case here, such as Walk and Cycle, get no entry, which
            // leaves six car speed columns, each labelled from the road editing settings.
            foreach (SpeedColumn value in Enum.GetValues(typeof(SpeedColumn)))
            {
                switch (value)
                {
                    case SpeedColumn.Zero:
                        SpeedColumns.Add(new Pair<SpeedColumn, string>(value, DefaultSettings.Settings.RoadEditingSettings.CarSpeedLabel));
                        break;
                    case SpeedColumn.One:
                        SpeedColumns.Add(new Pair<SpeedColumn, string>(value, DefaultSettings.Settings.RoadEditingSettings.CarSpeedLabel2));
                        break;
                    case SpeedColumn.Two:
                        SpeedColumns.Add(new Pair<SpeedColumn, string>(value, DefaultSettings.Settings.RoadEditingSettings.CarSpeedLabel3));
                        break;
                    case SpeedColumn.Three:
                        SpeedColumns.Add(new Pair<SpeedColumn, string>(value, DefaultSettings.Settings.RoadEditingSettings.CarSpeedLabel4));
                        break;
                    case SpeedColumn.Four:
                        SpeedColumns.Add(new Pair<SpeedColumn, string>(value, DefaultSettings.Settings.RoadEditingSettings.CarSpeedLabel5));
                        break;
                    case SpeedColumn.Five:
                        SpeedColumns.Add(new Pair<SpeedColumn, string>(value, DefaultSettings.Settings.RoadEditingSettings.CarSpeedLabel6));
                        break;
                }
            }

            // Picks the lowest-valued of the six entries; First would throw on an empty list, but
            // the loop above always adds six. The setter reads the getter first, and under
            // PublicTransport the getter returns the stored field unchanged.
            SelectedSpeedColumn = SpeedColumns.First();
        }

        #region Fields

        /// <summary>
        /// Backing fields for the properties below. Every setter first compares the incoming value
        /// with the current one and returns without notifying if they match.
        /// </summary>
        private uint _interchangePenalty;
        private Pair<SpeedColumn, string> _selectedSpeedColumn;
        private bool _applyMaxNumberOfFirstStops;
        private bool _applyMaxNumberOfInterchanges;
        private CsvResultFormat _csvResultFormat;
        private int _destinationCount;
        private string _destinationExtent;
        private int _destinationHeaderId;
        private CalculationDirection _direction;
        private ObservableCollection<SelectionItem<DRTServiceContract>> _drtServices;
        private bool _enhancedOutput;
        private bool _hasStopClustering;
        private bool _hasStopFrequency;
        private bool _isNumberOfDestinationPerOriginLimited;
        private int _maxConcurrentProccess;
        private int _maxConnectionDistanceToFirstStopInPtRoadWhenWeAreInRoad;
        private uint _maxExternalConnectionDistance;
        private uint _maxInternalConnectionDistance;
        private int _maxNumberOfDestinationPerOrigin;
        private int _maxNumberOfFirstStops;
        private int _maxNumberOfInterchanges;
        private int _maxNumberOfODPairsOnPathReport;
        private bool _normalizeRoads;
        private string _odPathFolder;
        private bool _saveAsCSVOnly;
        private string _saveAsCSVPath;
        private List<Pair<SpeedColumn, string>> _speedColumns;
        private int _stopClusteringAccuracy;
        private bool _useOdMatching;
        private bool _canUseODMatching;
        private bool _useRoadNetworkForInternalInterchange;
        private uint _stopHoppingPenalty;

        #endregion Fields

        #region Public Properties

        public bool ApplyMaxNumberOfFirstStops
        {
            get
            {
                return _applyMaxNumberOfFirstStops;
            }
            set
            {
                if (_applyMaxNumberOfFirstStops == value) return;
                _applyMaxNumberOfFirstStops = value;
                OnPropertyChanged(() => ApplyMaxNumberOfFirstStops);
            }
        }

        public bool ApplyMaxNumberOfInterchanges
        {
            get
            {
                return _applyMaxNumberOfInterchanges;
            }
            set
            {
                if (_applyMaxNumberOfInterchanges == value) return;
                _applyMaxNumberOfInterchanges = value;
                OnPropertyChanged(() => ApplyMaxNumberOfInterchanges);
            }
        }

        public CsvResultFormat CsvResultFormat
        {
            get
            {
                return _csvResultFormat;
            }
            set
            {
                if (_csvResultFormat == value) return;
                _csvResultFormat = value;
                OnPropertyChanged(() => CsvResultFormat);
            }
        }

        public int DestinationCount
        {
            get { return _destinationCount; }
            set
            {
                // ODPairsCount is computed from this value, so it is notified as well; without
                // that, a bound pair count would go stale.
                if (_destinationCount == value) return;
                _destinationCount = value;
                OnPropertyChanged(() => ODPairsCount);
                OnPropertyChanged(() => DestinationCount);
            }
        }

        public string DestinationExtent
        {
            get { return _destinationExtent; }
            set
            {
                // Ordinal comparison, so two extents that differ only in letter case count as a
                // change.
                if (string.Equals(_destinationExtent, value, StringComparison.Ordinal)) return;
                _destinationExtent = value;
                OnPropertyChanged(() => DestinationExtent);
            }
        }

        public int DestinationHeaderId
        {
            get
            {
                return _destinationHeaderId;
            }
            set
            {
                if (_destinationHeaderId == value) return;
                _destinationHeaderId = value;
                OnPropertyChanged(() => DestinationHeaderId);
            }
        }

        public CalculationDirection Direction
        {
            get { return _direction; }
            set
            {
                if (_direction == value) return;
                _direction = value;
                OnPropertyChanged(() => Direction);
            }
        }

        public ObservableCollection<SelectionItem<DRTServiceContract>> DRTServices
        {
            get { return _drtServices; }
            set
            {
                // Equals on an ObservableCollection compares references, so only assigning a
                // different collection instance notifies. Adding items to, or selecting items in,
                // the same collection raises nothing here.
                if (Equals(DRTServices, value)) return;
                _drtServices = value;
                OnPropertyChanged(() => SelectedDRTServices);
                OnPropertyChanged(() => DRTServices);
            }
        }

        public bool EnhancedOutput
        {
            get
            {
                return _enhancedOutput;
            }
            set
            {
                if (_enhancedOutput == value) return;
                _enhancedOutput = value;

                OnPropertyChanged(() => EnhancedOutput);
            }
        }

        public bool HasStopClustering
        {
            get
            {
                return _hasStopClustering;
            }
            set
            {
                if (_hasStopClustering == value) return;
                _hasStopClustering = value;
                OnPropertyChanged(() => HasStopClustering);
            }
        }

        public bool HasStopFrequency
        {
            get { return _hasStopFrequency; }
            set
            {
                if (_hasStopFrequency == value) return;
                _hasStopFrequency = value;
                OnPropertyChanged(() => HasStopFrequency);
            }
        }
        public bool IsNumberOfDestinationPerOriginLimited
        {
            get
            {
                return _isNumberOfDestinationPerOriginLimited;
            }
            set
            {
                if (_isNumberOfDestinationPerOriginLimited == value) return;
                _isNumberOfDestinationPerOriginLimited = value;
                OnPropertyChanged(() => IsNumberOfDestinationPerOriginLimited);
            }
        }

        public int MaxConcurrentProccess
        {
            get { return _maxConcurrentProccess; }
            set
            {
                if (_maxConcurrentProccess == value) return;
                _maxConcurrentProccess = value;
                OnPropertyChanged(() => MaxConcurrentProccess);
            }
        }

        public int MaxConnectionDistanceToFirstStopInPTRoadWhenWeAreInRoad
        {
            get { return _maxConnectionDistanceToFirstStopInPtRoadWhenWeAreInRoad; }
            set
            {
                if (_maxConnectionDistanceToFirstStopInPtRoadWhenWeAreInRoad == value) return;
                _maxConnectionDistanceToFirstStopInPtRoadWhenWeAreInRoad = value;
                OnPropertyChanged(() => MaxConnectionDistanceToFirstStopInPTRoadWhenWeAreInRoad);
            }
        }

        public uint MaxExternalConnectionDistance
        {
            get { return _maxExternalConnectionDistance; }
            set
            {
                if (_maxExternalConnectionDistance == value) return;
                _maxExternalConnectionDistance = value;
                OnPropertyChanged(() => MaxExternalConnectionDistance);
            }
        }

        public uint MaxInternalConnectionDistance
        {
            get { return _maxInternalConnectionDistance; }
            set
            {
                if (_maxInternalConnectionDistance == value) return;
                _maxInternalConnectionDistance = value;
                OnPropertyChanged(() => MaxInternalConnectionDistance);
            }
        }

        public int MaxNumberOfDestinationPerOrigin
        {
            get { return _maxNumberOfDestinationPerOrigin; }
            set
            {
                if (_maxNumberOfDestinationPerOrigin == value) return;
                _maxNumberOfDestinationPerOrigin = value;
                OnPropertyChanged(() => MaxNumberOfDestinationPerOrigin);
            }
        }

        public int MaxNumberOfFirstStops
        {
            get { return _maxNumberOfFirstStops; }
            set
            {
                if (_maxNumberOfFirstStops == value) return;
                _maxNumberOfFirstStops = value;
                OnPropertyChanged(() => MaxNumberOfFirstStops);
            }
        }

        public int MaxNumberOfInterchanges
        {
            get
            {
                return _maxNumberOfInterchanges;
            }
            set
            {
                if (_maxNumberOfInterchanges == value) return;
                _maxNumberOfInterchanges = value;
                OnPropertyChanged(() => MaxNumberOfInterchanges);
            }
        }

        public int MaxNumberOfODPairsOnPathReport
        {
            get { return _maxNumberOfODPairsOnPathReport; }
            set
            {
                if (_maxNumberOfODPairsOnPathReport == value) return;
                _maxNumberOfODPairsOnPathReport = value;
                OnPropertyChanged(() => MaxNumberOfODPairsOnPathReport);
            }
        }

        public bool NormalizeRoads
        {
            get { return _normalizeRoads; }
            set
            {
                if (_normalizeRoads == value) return;
                _normalizeRoads = value;
                OnPropertyChanged(() => NormalizeRoads);
            }
        }

        public string ODPathFolder
        {
            get { return _odPathFolder; }
            set
            {
                if (string.Equals(_odPathFolder, value, StringComparison.Ordinal)) return;
                _odPathFolder = value;
                OnPropertyChanged(() => ODPathFolder);
            }
        }

        public bool SaveAsCSVOnly
        {
            get
            {
                return _saveAsCSVOnly;
            }
            set
            {
                if (_saveAsCSVOnly == value) return;
                _saveAsCSVOnly = value;
                OnPropertyChanged(() => SaveAsCSVOnly);
            }
        }

        public string SaveAsCSVPath
        {
            get
            {
                return _saveAsCSVPath;
            }
            set
            {
                if (string.Equals(_saveAsCSVPath, value, StringComparison.Ordinal)) return;
                _saveAsCSVPath = value;
                OnPropertyChanged(() => SaveAsCSVPath);
            }
        }

        public List<Pair<SpeedColumn, string>> SpeedColumns
        {
            get { return _speedColumns; }
            set
            {
                // References are compared, as with DRTServices. A new list can change which column
                // is selected and whether car speed selection applies, so those two are notified
                // too.
                if (Equals(SpeedColumns, value)) return;
                _speedColumns = value;
                OnPropertyChanged(() => SelectedSpeedColumn);
                OnPropertyChanged(() => CanSelectCarSpeedColumn);
                OnPropertyChanged(() => SpeedColumns);
            }
        }

        public int StopClusteringAccuracy
        {
            get { return _stopClusteringAccuracy; }
            set
            {
                if (_stopClusteringAccuracy == value) return;
                _stopClusteringAccuracy = value;
                OnPropertyChanged(() => StopClusteringAccuracy);
            }
        }

        public bool UseODMatching
        {
            get { return _useOdMatching; }
            set
            {
                if (_useOdMatching == value) return;

                _useOdMatching = value;

                // With matching on, ODPairsCount switches from the origin × destination product to
                // DestinationCount, so it is notified together with this flag.
                OnPropertyChanged(() => ODPairsCount);
                OnPropertyChanged(() => UseODMatching);
            }
        }

        /// <summary>
        /// Stored independently of UseODMatching: setting this to false does not clear
        /// UseODMatching.
        /// </summary>
        public bool CanUseODMatching
        {
            get { return _canUseODMatching; }
            set
            {
                if (_canUseODMatching == value) return;

                _canUseODMatching = value;

                OnPropertyChanged(() => CanUseODMatching);
            }
        }

        public bool UseRoadNetworkForInternalInterchange
        {
            get { return _useRoadNetworkForInternalInterchange; }
            set
            {
                if (_useRoadNetworkForInternalInterchange == value) return;
                _useRoadNetworkForInternalInterchange = value;
                OnPropertyChanged(() => UseRoadNetworkForInternalInterchange);
            }
        }

        #endregion Public Properties

        #region Readonly Properties

        public bool CanSelectCarSpeedColumn
        {
            get
            {
                // True only for road routing with a car column chosen. Reading SelectedSpeedColumn
                // here can rewrite the stored column; under Cycle accessibility, for example, it
                // becomes the Cycle pair and this returns false.
                return IsRoadRouting
                    && SelectedSpeedColumn.Key != SpeedColumn.Walk
                    && SelectedSpeedColumn.Key != SpeedColumn.Cycle;
            }
        }

        public long ODPairsCount
        {
            get
            {
                // With OD matching the count is just DestinationCount; otherwise every origin is
                // paired with every destination. The long cast on DestinationCount makes the
                // multiplication 64-bit, so 50,000 origins × 50,000 destinations gives
                // 2,500,000,000 instead of overflowing int.
                return UseODMatching ? DestinationCount : OriginCount * (long)DestinationCount;
            }
        }

        public string SelectedDRTServices
        {
            get
            {
                // Joins the ToString text of each selected service with ", ", which gives an empty
                // string when nothing is selected. DRTServices must not be null here.
                return string.Join(", ", DRTServices.Where(t => t.IsSelected)
                    .Select(t => t.Item));
            }
        }

        #endregion Readonly Properties

        public uint InterchangePenalty
        {
            get { return _interchangePenalty; }
            set
            {
                if (_interchangePenalty == value) return;

                // Values below 1 are raised to 1, so the stored penalty is never 0: setting 0
                // stores 1, setting 7 stores 7. The equality check runs before the clamp, so
                // setting 0 while the value is already 1 still stores 1 and notifies.
                _interchangePenalty = value >= 1 ? value : 1;

                OnPropertyChanged(() => InterchangePenalty);
            }
        }

        public Pair<SpeedColumn, string> SelectedSpeedColumn
        {
            get
            {
                // The getter enforces the accessibility type on every read and writes the result
                // back into the field. Cycle and Walk force their own pair, a new instance on each
                // read. Road replaces a leftover Walk or Cycle choice with the Zero column. Any
                // other type returns the stored pair as it is.
                if (AccessibilityType == AccessibilityType.Cycle)
                {
                    _selectedSpeedColumn = new Pair<SpeedColumn, string>(SpeedColumn.Cycle, "Cycle");
                }
                if (AccessibilityType == AccessibilityType.Walk)
                {
                    _selectedSpeedColumn = new Pair<SpeedColumn, string>(SpeedColumn.Walk, "Walk");
                }
                if (AccessibilityType == AccessibilityType.Road)
                {
                    if (_selectedSpeedColumn.Key == SpeedColumn.Cycle || _selectedSpeedColumn.Key == SpeedColumn.Walk)
                    {
                        _selectedSpeedColumn = SpeedColumns.First(s => s.Key == SpeedColumn.Zero);
                    }
                }
                return _selectedSpeedColumn;
            }
            set
            {
                // Compares against the getter's adjusted value, not the raw field. Under Cycle or
                // Walk the stored value is overwritten again on the next read, so choosing a car
                // column there has no lasting effect.
                if (Equals(SelectedSpeedColumn, value)) return;
                _selectedSpeedColumn = value;

                // CanSelectCarSpeedColumn depends on the selected key, so it changes with it.
                OnPropertyChanged(() => CanSelectCarSpeedColumn);
                OnPropertyChanged(() => SelectedSpeedColumn);
            }
        }

        /// <summary>
        /// Min(1) marks values below 1 as invalid only when the object is validated; unlike
        /// InterchangePenalty, the setter stores any value it is given, including a configured 0.
        /// </summary>
        [Required]
        [Min(1, ErrorMessage = "Must be greater than 1.")]
        public uint StopHoppingPenalty
        {
            get
            {
                return _stopHoppingPenalty;
            }
            set
            {
                if (_stopHoppingPenalty == value) return;
                _stopHoppingPenalty = value;

                OnPropertyChanged(() => StopHoppingPenalty);
            }
        }
        #region Reset

        public override void Initiate(int ptNetworkId)
        {
            // Runs the base initialisation for the network first, then asks PTNetworkService for
            // that network's DRT services. Cast throws InvalidCastException if the search returns
            // any item of another type.
            base.Initiate(ptNetworkId);

            IEnumerable<DRTServiceContract> drtServices =
                PTNetworkService.SearchService(new DRTServiceContract { PTNetworkId = ptNetworkId }, ServiceType.DRT).Cast<DRTServiceContract>();
            // Suspended services are skipped. The rest are wrapped in a SelectionItem and appended
            // to the existing collection, which is not cleared here.
            foreach (DRTServiceContract drtService in drtServices.Where(s => !s.Suspend))
            {
                DRTServices.Add(new SelectionItem<DRTServiceContract>(drtService));
            }
        }

        protected override void VtSelectionChanged(object sender, EventArgs e)
        {
            // Lets the base react to the vehicle type change first, then switches stop frequency
            // off when the selection is no longer bus-only; nothing here switches it back on.
            base.VtSelectionChanged(sender, e);

            if (!IsBusOnlySelectedVehicleType) HasStopFrequency = false;
        }

        #endregion Reset
    }
}
