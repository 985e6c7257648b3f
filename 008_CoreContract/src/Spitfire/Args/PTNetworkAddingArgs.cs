/*
 * A bindable argument object for adding a public transport network. Each setter returns early when
 * the value is unchanged and otherwise raises a change notification. Some setters cascade.
 * Choosing an import mode sets DeduplicateServices, and choosing whole-file import also clears the
 * selected network. Selecting a network copies its description, and setting the start date moves
 * the end date one week later. The constructor sets StartDate to today, so a new instance starts
 * with a one-week range.
 */
using Privora.IO.Contract.CIF.Lite;
using Core.Common.Enumerations;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

namespace Core.Contract.Spitfire.Args
{
    public class PTNetworkAddingArgs : BaseArgs
    {
        private SpitfirePTNetwork _selectedPtNetwork;
        private PTNetworkImportMode _selectedImportType;
        private DateTime _startDate;
        private string _description;
        private bool _makeActive;
        private bool _exactRouteMatching;
        private bool _deduplicateServices;
        /// <summary>
        /// Default name shown before the user types one.
        /// </summary>
        private string _name = "PTNetwork 1";
        private string _path;
        private string[] _filesPaths;
        private PTNetworkImportActionType _selectedActionType;
        private ObservableCollection<Pair<string, VehicleType>> _vehicleTypeMapper;
        /// <summary>
        /// BUS is the vehicle type until another is chosen.
        /// </summary>
        private VehicleType _selectedVehicleType = VehicleType.BUS;
        private PTNetworkSource _sourceFileType;
        private string _txcVersion;
        private bool _schemaValidation;
        private ObservableCollection<Pair<Pair<string, string>, VehicleType>> _txcVehicleTypeMapper;
        private bool _applyProjection;
        private DateTime _endDate;

        /// <summary>
        /// Ordinal comparison is case-sensitive, so changing only the case still notifies.
        /// </summary>
        public string Description { get { return _description; } set { if (string.Equals(_description, value, StringComparison.Ordinal)) return; _description = value; OnPropertyChanged(Property.Description); } }

        public bool MakeActive { get { return _makeActive; } set { if (_makeActive == value) return; _makeActive = value; OnPropertyChanged(Property.MakeActive); } }

        public bool ExactRouteMatching { get { return _exactRouteMatching; } set { if (_exactRouteMatching == value) return; _exactRouteMatching = value; OnPropertyChanged(Property.ExactRouteMatching); } }

        public bool DeduplicateServices { get { return _deduplicateServices; } set { if (_deduplicateServices == value) return; _deduplicateServices = value; OnPropertyChanged(Property.DeduplicateServices); } }

        public string Name { get { return _name; } set { if (string.Equals(_name, value, StringComparison.Ordinal)) return; _name = value; OnPropertyChanged(Property.Name); } }

        public string Path { get { return _path; } set { if (string.Equals(_path, value, StringComparison.Ordinal)) return; _path = value; OnPropertyChanged(Property.Path); } }

        /// <summary>
        /// Equals compares array references, so assigning a new array with the same paths still
        /// notifies. Changing an element of the current array raises nothing.
        /// </summary>
        public string[] FilesPaths { get { return _filesPaths; } set { if (Equals(FilesPaths, value)) return; _filesPaths = value; OnPropertyChanged(Property.FilesPaths); } }

        public PTNetworkImportActionType SelectedActionType { get { return _selectedActionType; } set { if (_selectedActionType == value) return; _selectedActionType = value; OnPropertyChanged(Property.SelectedActionType); } }

        public PTNetworkImportMode SelectedImportType { get { return _selectedImportType; }
            set
            {
                if (value == _selectedImportType) return;
                _selectedImportType = value;
                OnPropertyChanged(Property.SelectedImportType);
                // Deduplication turns on only for ImportWithDedup. Every other mode turns it off
                // and overwrites any earlier manual choice.
                DeduplicateServices = _selectedImportType == PTNetworkImportMode.ImportWithDedup;
                // Assigning null goes through the SelectedPTNetwork setter, which also resets
                // Description to empty.
                if (_selectedImportType == PTNetworkImportMode.ImportWholeFile)
                    SelectedPTNetwork = null;
            }
        }

        public SpitfirePTNetwork SelectedPTNetwork { get { return _selectedPtNetwork; }
            set
            {
                if (value == _selectedPtNetwork) return;
                _selectedPtNetwork = value;
                OnPropertyChanged(Property.SelectedPTNetwork);
                // Setting the description through its property notifies too. A null network gives
                // an empty description.
                Description = _selectedPtNetwork != null ? _selectedPtNetwork.Description : string.Empty;
            }
        }

        /// <summary>
        /// Reference comparison again. Items added to the current collection notify only through
        /// the collection's own events.
        /// </summary>
        public ObservableCollection<Pair<string, VehicleType>> VehicleTypeMapper { get { return _vehicleTypeMapper; } set { if (Equals(VehicleTypeMapper, value)) return; _vehicleTypeMapper = value; OnPropertyChanged(Property.VehicleTypeMapper); } }

        public VehicleType SelectedVehicleType { get { return _selectedVehicleType; } set { if (_selectedVehicleType == value) return; _selectedVehicleType = value; OnPropertyChanged(Property.SelectedVehicleType); } }

        public PTNetworkSource SourceFileType { get { return _sourceFileType; } set { if (_sourceFileType == value) return; _sourceFileType = value; OnPropertyChanged(Property.SourceFileType); } }

        public string TXCVersion { get { return _txcVersion; } set { if (string.Equals(_txcVersion, value, StringComparison.Ordinal)) return; _txcVersion = value; OnPropertyChanged(Property.TXCVersion); } }

        public bool SchemaValidation { get { return _schemaValidation; } set { if (_schemaValidation == value) return; _schemaValidation = value; OnPropertyChanged(Property.SchemaValidation); } }

        public ObservableCollection<Pair<Pair<string, string>, VehicleType>> TXCVehicleTypeMapper { get { return _txcVehicleTypeMapper; } set { if (Equals(TXCVehicleTypeMapper, value)) return; _txcVehicleTypeMapper = value; OnPropertyChanged(Property.TXCVehicleTypeMapper); } }

        public bool ApplyProjection { get { return _applyProjection; } set { if (_applyProjection == value) return; _applyProjection = value; OnPropertyChanged(Property.ApplyProjection); } }

        public DateTime StartDate { get { return _startDate; }
            set
            {
                if (DateTime.Equals(_startDate, value)) return;
                _startDate = value;
                OnPropertyChanged(Property.StartDate);
                // The end date is always reset, so a manually set end date is lost; for example, a
                // start on the 10th gives an end on the 17th. The EndDate setter has already
                // notified if the date changed, and this line raises a second notification for
                // EndDate.
                EndDate = StartDate.AddDays(7);
                RaisePropertyChanged(() => EndDate);
            }
        }
        public DateTime EndDate { get { return _endDate; } set { if (DateTime.Equals(_endDate, value)) return; _endDate = value; OnPropertyChanged(Property.EndDate); } }

        public PTNetworkAddingArgs()
        {
            // The default _startDate is DateTime.MinValue, so this assignment always runs the
            // setter and sets EndDate to today plus seven days, both at midnight.
            StartDate = DateTime.Today;
        }
    }
}
