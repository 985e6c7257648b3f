/*
 * Holds the options for an accessibility calculation and raises change notifications so bound
 * views can follow edits. BaseCalculationOptionSource holds the shared state: ids, mode,
 * working-period times and the public transport vehicle-type selection, with defaults set in its
 * constructor. Initiate must be called with a network id to fill the vehicle-type list. After
 * that, each item's SelectionChanged recomputes IsBusOnlySelectedVehicleType, and
 * RemoveVTSelectionSubscription detaches those handlers again. LACalculationOptionSource sets
 * local-mode defaults and then overwrites most of them from the shared LA settings during
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Privora.IO.Contract.CIF.Lite;
using Core.Common.Enumerations;
using Core.Contract.Interfaces.Spitfire;
using PointMap.Helpers;
using Spitfire.Contract;
using StructureMap;

namespace Core.Contract.Spitfire
{
    /// <summary>
    /// These attributes list the derived types so XmlSerializer can write and read them when they
    /// are typed as BaseCalculationOptionSource; a new subclass serialized this way needs its own
    /// entry here.
    /// </summary>
    [XmlInclude(typeof(PTTripHeaderOptionSource))]
    [XmlInclude(typeof(ODCalculationOptionSource))]
    [XmlInclude(typeof(LACalculationOptionSource))]
    [XmlInclude(typeof(PTALCalculationOptionSource))]
    [Serializable]
    public class BaseCalculationOptionSource : INotifyPropertyChanged
    {
        private DateTime _workingPeriodDepartureTime;
        private DateTime _workingPeriodArrivalTime;
        private DateTime _workingPeriodReturnDepartureTime;
        private DateTime _workingPeriodReturnArrivalTime;
        private Guid _id;
        private AccessibilityType _accessibilityType;
        private CalculationMode _calculationMode;
        private bool _hasPTNetwork;
        private int _ptNetworkId;
        private DayOfWeek _workingPeriodWeekDay;
        private StopFrequencyType _frequencyType;
        private ObservableCollection<SelectionItem<string>> _ptVehicleTypes;
        private bool _isBusOnlySelectedVehicleType;
        private bool _saveForBatchRun;

        /// <summary>
        /// This is the guid of the calcualtion options
        /// </summary>
        public Guid Id
        {
            get { return _id; }
            set
            {
                // Every setter in this file follows this pattern: an unchanged value returns
                // early, so PropertyChanged fires only on a real change.
                if(_id == value)
                    return;

                _id = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Id)));
            }
        }

        public virtual AccessibilityType AccessibilityType
        {
            get { return _accessibilityType; }
            set
            {
                if(_accessibilityType == value)
                    return;

                _accessibilityType = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(AccessibilityType)));
            }
        }

        public CalculationMode CalculationMode
        {
            get { return _calculationMode; }
            set
            {
                if(_calculationMode == value)
                    return;

                _calculationMode = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CalculationMode)));
            }
        }

        public bool HasPTNetwork
        {
            get { return _hasPTNetwork; }
            set
            {
                if(_hasPTNetwork == value)
                    return;

                _hasPTNetwork = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HasPTNetwork)));
            }
        }

        public int PTNetworkId
        {
            get { return _ptNetworkId; }
            set
            {
                if(_ptNetworkId == value)
                    return;

                _ptNetworkId = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(PTNetworkId)));
            }
        }

        public DateTime WorkingPeriodDepartureTime
        {
            get { return _workingPeriodDepartureTime; }
            set
            {
                // DateTime.Equals compares ticks only, so a value that differs just in
                // DateTimeKind counts as equal and is not stored.
                if(DateTime.Equals(_workingPeriodDepartureTime, value))
                    return;

                _workingPeriodDepartureTime = Convert.ToDateTime(value);
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(WorkingPeriodDepartureTime)));
            }
        }

        public DateTime WorkingPeriodArrivalTime
        {
            get { return _workingPeriodArrivalTime; }
            set
            {
                if(DateTime.Equals(_workingPeriodArrivalTime, value))
                    return;

                _workingPeriodArrivalTime = Convert.ToDateTime(value);
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(WorkingPeriodArrivalTime)));
            }
        }

        public DateTime WorkingPeriodReturnDepartureTime
        {
            get { return _workingPeriodReturnDepartureTime; }
            set
            {
                if(DateTime.Equals(_workingPeriodReturnDepartureTime, value))
                    return;

                _workingPeriodReturnDepartureTime = Convert.ToDateTime(value);
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(WorkingPeriodReturnDepartureTime)));
            }
        }

        public DateTime WorkingPeriodReturnArrivalTime
        {
            get { return _workingPeriodReturnArrivalTime; }
            set
            {
                if(DateTime.Equals(_workingPeriodReturnArrivalTime, value))
                    return;

                _workingPeriodReturnArrivalTime = Convert.ToDateTime(value);
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(WorkingPeriodReturnArrivalTime)));
            }
        }

        public DayOfWeek WorkingPeriodWeekDay
        {
            get { return _workingPeriodWeekDay; }
            set
            {
                if(_workingPeriodWeekDay == value)
                    return;

                _workingPeriodWeekDay = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(WorkingPeriodWeekDay)));
            }
        }

        public StopFrequencyType FrequencyType
        {
            get { return _frequencyType; }
            set
            {
                if(_frequencyType == value)
                    return;

                _frequencyType = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(FrequencyType)));
            }
        }

        public ObservableCollection<SelectionItem<string>> PTVehicleTypes
        {
            get { return _ptVehicleTypes; }
            set
            {
                // ObservableCollection does not override Equals, so this is a reference check:
                // assigning a different collection with the same items still replaces it and
                // raises events.
                if(Equals(PTVehicleTypes, value))
                    return;

                _ptVehicleTypes = value;
                // SelectedPTVehicleTypes is computed from the collection, so its notification is
                // raised here too; toggling items inside the collection does not pass through this
                // setter.
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SelectedPTVehicleTypes)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(PTVehicleTypes)));
            }
        }
        public string SelectedPTVehicleTypes
        {
            get
            {
                // Joins the Item text of selected entries in list order; for example, with Bus and
                // Tram selected and Rail not, the result is "Bus, Tram", and with none selected it
                // is an empty string.
                return string.Join(", ", from t in PTVehicleTypes where t.IsSelected select t.Item);
            }
        }

        public bool IsBusOnlySelectedVehicleType
        {
            get { return _isBusOnlySelectedVehicleType; }
            set
            {
                if(_isBusOnlySelectedVehicleType == value)
                    return;

                _isBusOnlySelectedVehicleType = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsBusOnlySelectedVehicleType)));
            }
        }

        public bool SaveForBatchRun
        {
            get { return _saveForBatchRun; }
            set
            {
                if(_saveForBatchRun == value)
                    return;

                _saveForBatchRun = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SaveForBatchRun)));
            }
        }

        /// <summary>
        /// The handler field is NonSerialized so subscribers are not written with the options; the
        /// custom add/remove accessors are what route subscriptions into this field, and a
        /// deserialized instance starts with no subscribers.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler propertyChangedHandler;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                propertyChangedHandler = (PropertyChangedEventHandler)Delegate.Combine(propertyChangedHandler, value);
            }
            remove
            {
                propertyChangedHandler = (PropertyChangedEventHandler)Delegate.Remove(propertyChangedHandler, value);
            }
        }

        protected IPTNetworkService PTNetworkService;
           
        /// <summary>
        /// The setters below run while no handler is attached, so construction raises no visible
        /// events.
        /// </summary>
        public BaseCalculationOptionSource()
        {
            AccessibilityType = AccessibilityType.Origin;
            CalculationMode = CalculationMode.OriginToAccessible;
            // The StructureMap container must already be able to supply IPTNetworkService before
            // any instance is created, including by XmlSerializer, which calls this public
            // parameterless constructor.
            PTNetworkService = ObjectFactory.GetInstance<IPTNetworkService>();
            
            PTVehicleTypes = new ObservableCollection<SelectionItem<string>>();
            
            // Outbound and return windows both default to 07:00–09:00, on a fixed date of 1
            // January 2000.
            WorkingPeriodDepartureTime = new DateTime(2000, 1, 1, 7, 0, 0);
            WorkingPeriodArrivalTime = new DateTime(2000, 1, 1, 9, 0, 0);
            WorkingPeriodReturnDepartureTime = new DateTime(2000, 1, 1, 7, 0, 0);
            WorkingPeriodReturnArrivalTime = new DateTime(2000, 1, 1, 9, 0, 0);

            SaveForBatchRun = false;
            // A new Guid is assigned on each construction; when deserializing, XmlSerializer then
            // replaces it with the stored Id.
            Id = Guid.NewGuid();
        }

        /// <summary>
        /// Fetches the network's vehicle types as strings, wraps each in a SelectionItem that
        /// starts selected, subscribes to its selection changes and appends it. Entries are
        /// appended rather than replacing the list, so a second call adds another set with its own
        /// subscriptions.
        /// </summary>
        public virtual void Initiate(int ptNetworkId)
        {
            var vehicleTypes = PTNetworkService.GetVehicleTypes(ptNetworkId).Select(v => v.ToString()).ToList();
            
            foreach (var vt in
                vehicleTypes.Select(key => new SelectionItem<string>(key, 0) { IsSelected = true }))
            {
                vt.SelectionChanged += VtSelectionChanged;
                PTVehicleTypes.Add(vt);
            }

            // Runs the handler once directly so the bus-only flag reflects the initial
            // all-selected state; the handler ignores its arguments, so nulls are fine.
            VtSelectionChanged(null, null);
        }

        /// <summary>
        /// Detaches the handler from every current item so the items stop calling back into this
        /// object; items added after this call are not affected.
        /// </summary>
        public void RemoveVTSelectionSubscription()
        {
            foreach (var vt in PTVehicleTypes)
            {
                vt.SelectionChanged -= VtSelectionChanged;
            }
        }

        protected virtual void VtSelectionChanged(object sender, EventArgs e)
        {
            // Because && binds tighter than ||, the flag is true whenever the mode is not
            // OriginToDestination. In OriginToDestination it is true only when exactly one type is
            // selected and that type is BusOnly; for example, BusOnly plus Rail selected gives a
            // count of 2 and therefore false.
            IsBusOnlySelectedVehicleType = CalculationMode != CalculationMode.OriginToDestination || PTVehicleTypes.Count(t => t.IsSelected) == 1
                        && PTVehicleTypes.Any(t => t.IsSelected && t.Item == VehicleType.BusOnly.ToString());
        }

        /// <summary>
        /// Raises through the backing delegate; with no subscribers it does nothing.
        /// </summary>
        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
            => propertyChangedHandler?.Invoke(this, eventArgs);
    }

    [Serializable]
    public class LACalculationOptionSource : OriginBaseCalculationOptionSource
    {
        private LocalAccessibilityRoadOption _roadOption;
        private IEnumerable<StopContract> _stops;

        public LocalAccessibilityRoadOption RoadOption
        {
            get { return _roadOption; }
            set
            {
                if(_roadOption == value)
                    return;

                _roadOption = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(RoadOption)));
            }
        }

        /// <summary>
        /// Stops is left out of XML, so after deserialization it holds whatever the constructor
        /// assigned, which is an empty list.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<StopContract> Stops
        {
            get { return _stops; }
            set
            {
                // This is a reference comparison, so a new enumerable with the same stops still
                // raises the event.
                if(Equals(Stops, value))
                    return;

                _stops = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Stops)));
            }
        }

        /// <summary>
        /// The base constructors run first. AccessibilityType is then switched to Destination, and
        /// these hard-coded defaults act only as a fallback, because LoadSettings replaces
        /// RoadOption, StopFrequencyPerHour and both catchment values. HasTimeCatchment,
        /// HasDistanceCatchment, AccessibilityType and Stops keep the values set here.
        /// </summary>
        public LACalculationOptionSource()
            : base(CalculationMode.LocalMode)
        {
            AccessibilityType = AccessibilityType.Destination;
            StopFrequencyPerHour = 1;
            RoadOption = LocalAccessibilityRoadOption.ExcludeAllMotorways;
            Stops = new List<StopContract>();

            HasTimeCatchment = true;
            TimeCatchment = 15;
            HasDistanceCatchment = true;
            DistanceCatchment = 800;

            LoadSettings();
        }

        /// <summary>
        /// Copies the shared LA defaults into this instance. The return-trip times are not loaded,
        /// so they keep the 07:00–09:00 defaults from the base constructor.
        /// </summary>
        private void LoadSettings()
        {
            LACalculationSettings laSettings = DefaultSettings.Settings.LACalculationSettings;

            WorkingPeriodWeekDay = laSettings.WorkingPeriodWeekDay;
            WorkingPeriodDepartureTime = laSettings.WorkingPeriodDepartureTime;
			WorkingPeriodArrivalTime = laSettings.WorkingPeriodArrivalTime;
            WalkSpeedWhenNotOnNetwork = laSettings.WalkSpeedWhenNotOnNetwork;
            WalkVarianceWhenNotOnNetwork = laSettings.WalkVarianceWhenNotOnNetwork;

            RoadOption = laSettings.RoadOption;
            StopFrequencyPerHour = laSettings.StopFrequencyPerHour;
            FrequencyType = laSettings.FrequencyType;

            // The casts to int drop any fractional part a setting may hold; for example, a time
            // catchment of 15.9 becomes 15.
            TimeCatchment = (int) laSettings.TimeCatchment;
            DistanceCatchment = (int) laSettings.DistanceCatchment;

            // Always forced to true for local accessibility, regardless of what the settings
            // contain.
            ReturnAccessibleResultOnly = true;
        }
    }
}
