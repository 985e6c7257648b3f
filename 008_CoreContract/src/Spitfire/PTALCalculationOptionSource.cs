/*
 * Holds the options for a PTAL calculation as a bindable object, where each setter returns early
 * on an equal value and otherwise stores it and raises a change notification. The constructor that
 * takes a vehicle list sets the mode to Ptal and names the result. It then loads defaults from
 * DefaultSettings.Settings.PTALCalculationSettings, including a vehicle-type list that
 * FillPTALVehicleTypes builds from the active vehicles. The CSV command opens a save dialog
 * through DialogService, and the dialog's result decides CSVPath and SaveToCSV.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml.Serialization;
using Privora.IO.Contract.CIF.Lite;
using Core.Common.Enumerations;
using Core.Contract;
using GalaSoft.MvvmLight.CommandWpf;
using PointMap.Helpers;

namespace Core.Contract.Spitfire
{
    /// <summary>
    /// Marked serializable, while DialogService carries XmlIgnore so XML serialization leaves the
    /// dialog reference out.
    /// </summary>
    [Serializable]
    public class PTALCalculationOptionSource : BaseCalculationOptionSource
    {
        private int _originHeaderId;
        private bool _hasRoadNetwork;
        private int _roadNetworkId;
        private double _walkSpeed;
        private double _walkVarianceWhenNotOnNetwork;
        private bool _saveToCSV;
        private string _csvPath;
        private bool _normaliseRoad;
        private string _name;
        private string _description;
        /// <summary>
        /// Per-vehicle-type PTAL values wrapped in selection items; replaced as a whole by the
        /// constructor, LoadSettings and FillPTALVehicleTypes rather than edited in place.
        /// </summary>
        private ObservableCollection<SelectionItem<PTALSelectionItem>> _pTALVehicleTypes;

        /// <summary>
        /// Must be assigned before ChooseCSVPathCommand runs, because ChooseCSVPath uses it with no
        /// null check.
        /// </summary>
        [XmlIgnore]
        public Core.Contract.Interfaces.Mvvm.IDialogService DialogService;

        public int OriginHeaderId
        {
            get
            {
                return _originHeaderId;
            }

            set
            {
                // Equality guard: assigning the current id raises no PropertyChanged; every setter
                // in this class follows the same pattern.
                if (_originHeaderId == value) return;
                _originHeaderId = value;
                OnPropertyChanged(PropName.OriginHeaderId);
            }
        }

        public bool HasRoadNetwork
        {
            get
            {
                return _hasRoadNetwork;
            }

            set
            {
                if (_hasRoadNetwork == value) return;
                _hasRoadNetwork = value;
                OnPropertyChanged(PropName.HasRoadNetwork);
            }
        }

        public int RoadNetworkId
        {
            get
            {
                return _roadNetworkId;
            }

            set
            {
                if (_roadNetworkId == value) return;
                _roadNetworkId = value;
                OnPropertyChanged(PropName.RoadNetworkId);
            }
        }

        public double WalkSpeed
        {
            get
            {
                return _walkSpeed;
            }

            set
            {
                if (_walkSpeed == value) return;
                _walkSpeed = value;
                OnPropertyChanged(PropName.WalkSpeed);
            }
        }

        public double WalkVarianceWhenNotOnNetwork
        {
            get
            {
                return _walkVarianceWhenNotOnNetwork;
            }

            set
            {
                // Doubles are compared with ==, so any difference, however small, counts as a
                // change and notifies.
                if (_walkVarianceWhenNotOnNetwork == value) return;
                _walkVarianceWhenNotOnNetwork = value;
                OnPropertyChanged(PropName.WalkVarianceWhenNotOnNetwork);
            }
        }

        public bool SaveToCSV
        {
            get
            {
                return _saveToCSV;
            }

            set
            {
                if (_saveToCSV == value) return;
                _saveToCSV = value;
                OnPropertyChanged(PropName.SaveToCSV);
            }
        }

        public string CSVPath
        {
            get
            {
                return _csvPath;
            }

            set
            {
                // Ordinal comparison: paths that differ only in letter case count as a change, and
                // two nulls count as equal.
                if (String.Equals(_csvPath, value, StringComparison.Ordinal)) return;
                _csvPath = value;
                OnPropertyChanged(PropName.CSVPath);
            }
        }

        public bool NormaliseRoad
        {
            get
            {
                return _normaliseRoad;
            }

            set
            {
                if (_normaliseRoad == value) return;
                _normaliseRoad = value;
                OnPropertyChanged(PropName.NormaliseRoad);
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                if (String.Equals(_name, value, StringComparison.Ordinal)) return;
                _name = value;
                // Name is also the suggested file name in the save dialog, and a change notifies
                // ChooseCSVPathCommand too; because that property builds a new RelayCommand on
                // each read, a binding that re-reads it gets a fresh command.
                OnPropertyChanged(PropName.ChooseCSVPathCommand);
                OnPropertyChanged(PropName.Name);
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }

            set
            {
                if (String.Equals(_description, value, StringComparison.Ordinal)) return;
                _description = value;
                OnPropertyChanged(PropName.Description);
            }
        }

        public ObservableCollection<SelectionItem<PTALSelectionItem>> PTALVehicleTypes
        {
            get { return _pTALVehicleTypes; }
            set
            {
                // object.Equals on an ObservableCollection is reference equality, so assigning a
                // different collection with the same items still raises a notification.
                if (Equals(PTALVehicleTypes, value))
                    return;

                _pTALVehicleTypes = value;
                OnPropertyChanged(PropName.PTALVehicleTypes);
            }
        }

        /// <summary>
        /// Leaves every field at its default: CalculationMode is not set and PTALVehicleTypes stays
        /// null; XmlSerializer needs a public parameterless constructor like this one.
        /// </summary>
        public PTALCalculationOptionSource()
        {
        }

        public PTALCalculationOptionSource(List<VehicleType> vehicleList)
        {
            CalculationMode = CalculationMode.Ptal;
            // Ensures the list is non-null before LoadSettings replaces it with the filled list.
            PTALVehicleTypes = new ObservableCollection<SelectionItem<PTALSelectionItem>>();
            // string.Format with no arguments returns the text unchanged, so the name is "Result
            // 1".
            Name = string.Format("Result 1");
            LoadSettings(vehicleList);
        }

        /// <summary>
        /// Copies only the working period, vehicle types and walk settings; HasRoadNetwork,
        /// RoadNetworkId, the CSV fields and NormaliseRoad keep their current values.
        /// </summary>
        private void LoadSettings(List<VehicleType> vehicleList)
        {
            var settings = DefaultSettings.Settings.PTALCalculationSettings;
            WorkingPeriodWeekDay = settings.WorkingPeriodWeekDay;
            WorkingPeriodDepartureTime = settings.WorkingPeriodDepartureTime;
            WorkingPeriodArrivalTime = settings.WorkingPeriodArrivalTime;
            // FillPTALVehicleTypes first resets PTALVehicleTypes to an empty collection, then this
            // line replaces it with a new collection over the returned list, so listeners see two
            // changes here.
            PTALVehicleTypes = new ObservableCollection<SelectionItem<PTALSelectionItem>>(FillPTALVehicleTypes(vehicleList, settings.PTALVehicleTypes.ToList()));

            WalkSpeed = settings.WalkSpeed;
            WalkVarianceWhenNotOnNetwork = settings.WalkVarianceWhenNotOnNetwork;
        }

        /// <summary>
        /// Builds one item per active vehicle with zero catchment and reliability, then copies both
        /// values from the default entry with the same VehicleType. Example: active [Bus, Tram] and
        /// defaults [Bus 640/2, Ferry 800/3] give Bus 640/2 and Tram 0/0, while Ferry is dropped.
        /// The result keeps the order of activeVehicles.
        /// </summary>
        public List<SelectionItem<PTALSelectionItem>> FillPTALVehicleTypes(List<VehicleType> activeVehicles,
            List<PTALSelectionItem> defaultVehiclesValues)
        {
            var vehiclesFromActiveVehicles = 
                activeVehicles.Select(item => 
                new SelectionItem<PTALSelectionItem> { Item = new PTALSelectionItem { Name = item + ":", DistanceCatchment = 0, TimeReliability = 0, VehicleType = item } })
                .ToList();

            // Side effect: PTALVehicleTypes is cleared here and only refilled if the caller
            // assigns the returned list.
            PTALVehicleTypes = new ObservableCollection<SelectionItem<PTALSelectionItem>>();

            foreach (var vehicleItem in defaultVehiclesValues)
            {
                // SingleOrDefault throws if activeVehicles holds the same VehicleType twice, and
                // returns null when the default type is not active.
                var newVehicle = vehiclesFromActiveVehicles.SingleOrDefault(a => a.Item.VehicleType == vehicleItem.VehicleType);

                if (newVehicle != null)
                {
                    // Mutates the item inside the list, so the returned list carries the default
                    // values.
                    newVehicle.Item.DistanceCatchment = vehicleItem.DistanceCatchment;
                    newVehicle.Item.TimeReliability = vehicleItem.TimeReliability;
                }
            }
            return vehiclesFromActiveVehicles;
        }

        /// <summary>
        /// Each read creates a new RelayCommand; the false argument is MvvmLight's keepTargetAlive
        /// flag.
        /// </summary>
        public RelayCommand ChooseCSVPathCommand => new RelayCommand(ChooseCSVPath, false);

        /// <summary>
        /// If the dialog is confirmed, the chosen path is stored and saving is switched on.
        /// Otherwise saving is switched off, but the earlier CSVPath is kept.
        /// </summary>
        private void ChooseCSVPath()
        {
            // The filter is set on the shared service before Save so that it applies to this
            // dialog.
            DialogService.Filter = "CSV File|*.csv";
            var path = DialogService.Save(Name, "Save a CSV File", true);
            if (DialogService.DialogResult)
            {
                CSVPath = path;
                SaveToCSV = true;
            }
            else
            {
                SaveToCSV = false;
            }
        }

        /// <summary>
        /// Ignores ptNetworkId and changes no state.
        /// </summary>
        public override void Initiate(int ptNetworkId)
        {
            
        }
    }
}
