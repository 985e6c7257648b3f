/*
 * Builds the settings for importing a road network from a line shapefile. The constructor loads
 * the file, reads up to 20 preview rows and sorts the column names into all, numeric and string
 * lists. MatchUpColumns then guesses which columns hold the road code, direction, speeds, name and
 * number by substring matching. Each settable property raises a change notification only when the
 * new value compares unequal to the stored one. Road types come from the registered road network
 * service, while RoadTypeMapper and DirectionMapper start empty for the caller to fill. The column
 * lists must exist before matching runs, and the constructor ensures this by calling the two steps
 * in that order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using Privora.IO.Contract.GMLRoad;
using Core.Common.Enumerations;
using Core.Contract.Exceptions;
using Core.Contract.Extensions;
using Core.Contract.Helpers;
using Core.Contract.Interfaces.Spitfire;
using Core.Contract.Spitfire;
using StructureMap;
using ThinkGeo.Core;
using Extensions = Core.Contract.Extensions.Extensions;

namespace Core.Contract.ImportingSources
{
    /// <summary>
    /// Column selections are held as plain column-name strings taken from the arrays below. A
    /// selection stays null until MatchUpColumns or outside code sets it.
    /// </summary>
    public class RoadImporterSource : ImportingSource
    {
        /// <summary>
        /// Path given to the constructor. FillPreviewRows loads the shapefile from it, and Name is
        /// derived from it.
        /// </summary>
        private string _fileName;
        /// <summary>
        /// Layer loaded by FillPreviewRows. It is closed again once the preview has been read, so
        /// later use of its features needs it reopened.
        /// </summary>
        private ShapeFileFeatureLayer _shapeFile;
        private string _name;
        private string _description;
        private bool _makeActivate;

        /// <summary>
        /// Column-name arrays built by FillPreviewRows from the preview table. They stay null if
        /// the file was not found, which MatchUpColumns checks before matching.
        /// </summary>
        private string[] _allColumns;
        private string[] _numbericColumns;
        private string[] _stringColumns;

        public string FileName
        {
            get
            {
                return _fileName;
            }

            set
            {
                // The ordinal comparison means a change of letter case counts as a new value and
                // raises a notification.
                if(string.Equals(_fileName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _fileName = value;
                OnPropertyChanged(nameof(FileName));
            }
        }

        public ShapeFileFeatureLayer ShapeFile
        {
            get
            {
                return _shapeFile;
            }

            set
            {
                if(Equals(_shapeFile, value))
                {
                    return;
                }

                _shapeFile = value;
                OnPropertyChanged(nameof(ShapeFile));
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
                if(string.Equals(_name, value, StringComparison.Ordinal))
                {
                    return;
                }

                _name = value;
                OnPropertyChanged(nameof(Name));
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
                if(string.Equals(_description, value, StringComparison.Ordinal))
                {
                    return;
                }

                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        public bool MakeActivate
        {
            get
            {
                return _makeActivate;
            }

            set
            {
                if(_makeActivate == value)
                {
                    return;
                }

                _makeActivate = value;
                OnPropertyChanged(nameof(MakeActivate));
            }
        }

        public string[] AllColumns
        {
            get
            {
                return _allColumns;
            }

            set
            {
                // Arrays compare by reference here. Assigning a new array with the same names
                // still counts as a change and raises the notification; only the identical
                // instance is ignored.
                if(Equals(AllColumns, value))
                {
                    return;
                }

                _allColumns = value;
                OnPropertyChanged(nameof(AllColumns));
            }
        }

        /// <summary>
        /// Holds the numeric column names followed by one empty string, as FillPreviewRows builds
        /// it. That trailing entry never matches a keyword in MatchUpColumns.
        /// </summary>
        public string[] NumbericColumns
        {
            get
            {
                return _numbericColumns;
            }

            set
            {
                if(Equals(NumbericColumns, value))
                {
                    return;
                }

                _numbericColumns = value;
                OnPropertyChanged(nameof(NumbericColumns));
            }
        }

        /// <summary>
        /// String-typed column names. MatchUpColumns draws the name and number selections only from
        /// here.
        /// </summary>
        public string[] StringColumns
        {
            get
            {
                return _stringColumns;
            }

            set
            {
                if(Equals(StringColumns, value))
                {
                    return;
                }

                _stringColumns = value;
                OnPropertyChanged(nameof(StringColumns));
            }
        }

        /// <summary>
        /// Computed from SelectedDirectionColumn with no backing field. Its only change
        /// notification comes from that property's setter.
        /// </summary>
        public Visibility DirectionMapperDatagridVisiblity
        {
            get
            {
                // Null and empty both collapse the grid. Choosing the blank entry that
                // FillPreviewRows appends to NumbericColumns therefore hides it, the same as
                // making no choice.
                if(String.IsNullOrEmpty(SelectedDirectionColumn))
                {
                    return Visibility.Collapsed;
                }
                return System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Backing fields for the selections below. The string fields hold column names, or null
        /// until chosen; the bool flags start false, but the constructor sets every one of them to
        /// true.
        /// </summary>
        private ObservableCollection<RoadTypeContract> _roadTypes;
        private ObservableCollection<Pair<string, RoadTypeContract>> _roadTypeMapper;
        private ObservableCollection<Pair<string, RoadDirection>> _directionMapper;
        private string _selectedCodeColumn;
        /// <summary>
        /// Stored and notified like the other selections; nothing in this class reads it.
        /// </summary>
        private string _privoseSelectedCodeColumn;
        private string _selectedDirectionColumn;
        private string _privoseSelectedDirectionColumn;
        private string _selectedNameColumn;
        private string _selectedCarSpeed;
        private bool _carSpeedBothDirectionChecked;
        private string _selectedReverseCarSpeed;
        private string _selectedCar2;
        private string _selectedRevCar2;
        private bool _car2BothDirectionChecked;
        private string _selectedCar3;
        private string _selectedRevCar3;
        private bool _car3BothDirectionChecked;
        private string _selectedCar4;
        private string _selectedRevCar4;
        private bool _car4BothDirectionChecked;
        private string _selectedCar5;
        private string _selectedRevCar5;
        private bool _car5BothDirectionChecked;
        private string _selectedCar6;
        private string _selectedRevCar6;
        private bool _car6BothDirectionChecked;
        private string _selectedCycleSpeed;
        private bool _cycleSpeedBothDirectionChecked;
        private string _selectedReverseCycleSpeed;
        private string _selectedWalkSpeed;
        private bool _walkSpeedBothDirectionChecked;
        private string _selectedReverseWalkSpeed;
        private string _selectedRoadLinkId;
        private string _selectedNumberColumn;

        /// <summary>
        /// Filled once in the constructor from the road network service. The private setter lets
        /// outside code change its items but not replace the collection.
        /// </summary>
        public ObservableCollection<RoadTypeContract> RoadTypes
        {
            get
            {
                return _roadTypes;
            }

            private set
            {
                if(Equals(RoadTypes, value))
                {
                    return;
                }

                _roadTypes = value;
                OnPropertyChanged(nameof(RoadTypes));
            }
        }

        /// <summary>
        /// Starts as an empty collection, and nothing in this class adds pairs to it, so the caller
        /// fills it.
        /// </summary>
        public ObservableCollection<Pair<string, RoadTypeContract>> RoadTypeMapper
        {
            get
            {
                return _roadTypeMapper;
            }
            set
            {
                if(Equals(RoadTypeMapper, value))
                {
                    return;
                }

                _roadTypeMapper = value;
                OnPropertyChanged(nameof(RoadTypeMapper));
            }
        }

        /// <summary>
        /// Also starts empty and is not filled here. Its grid is shown only while
        /// SelectedDirectionColumn is non-empty.
        /// </summary>
        public ObservableCollection<Pair<string, RoadDirection>> DirectionMapper
        {
            get
            {
                return _directionMapper;
            }
            set
            {
                if(Equals(DirectionMapper, value))
                {
                    return;
                }

                _directionMapper = value;
                OnPropertyChanged(nameof(DirectionMapper));
            }
        }

        public string SelectedCodeColumn
        {
            get
            {
                return _selectedCodeColumn;
            }
            set
            {
                if(string.Equals(_selectedCodeColumn, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedCodeColumn = value;
                OnPropertyChanged(nameof(SelectedCodeColumn));
            }
        }

        public string PrivoseSelectedCodeColumn
        {
            get
            {
                return _privoseSelectedCodeColumn;
            }
            set
            {
                if(string.Equals(_privoseSelectedCodeColumn, value, StringComparison.Ordinal))
                {
                    return;
                }

                _privoseSelectedCodeColumn = value;
                OnPropertyChanged(nameof(PrivoseSelectedCodeColumn));
            }
        }

        public string SelectedDirectionColumn
        {
            get
            {
                return _selectedDirectionColumn;
            }
            set
            {
                if(string.Equals(_selectedDirectionColumn, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedDirectionColumn = value;
                // Also notifies the computed DirectionMapperDatagridVisiblity, because its getter
                // reads this field and it has no setter of its own to raise the event.
                OnPropertyChanged(nameof(DirectionMapperDatagridVisiblity));
                OnPropertyChanged(nameof(SelectedDirectionColumn));
            }
        }

        public string PrivoseSelectedDirectionColumn
        {
            get
            {
                return _privoseSelectedDirectionColumn;
            }
            set
            {
                if(string.Equals(_privoseSelectedDirectionColumn, value, StringComparison.Ordinal))
                {
                    return;
                }

                _privoseSelectedDirectionColumn = value;
                OnPropertyChanged(nameof(PrivoseSelectedDirectionColumn));
            }
        }

        public string SelectedNameColumn
        {
            get
            {
                return _selectedNameColumn;
            }
            set
            {
                if(string.Equals(_selectedNameColumn, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedNameColumn = value;
                OnPropertyChanged(nameof(SelectedNameColumn));
            }
        }

        public string SelectedCarSpeed
        {
            get
            {
                return _selectedCarSpeed;
            }
            set
            {
                if(string.Equals(_selectedCarSpeed, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedCarSpeed = value;
                OnPropertyChanged(nameof(SelectedCarSpeed));
            }
        }

        /// <summary>
        /// The constructor sets this to true. Because the field starts false, that first assignment
        /// does raise a notification.
        /// </summary>
        public bool CarSpeedBothDirectionChecked
        {
            get
            {
                return _carSpeedBothDirectionChecked;
            }
            set
            {
                if(_carSpeedBothDirectionChecked == value)
                {
                    return;
                }

                _carSpeedBothDirectionChecked = value;
                OnPropertyChanged(nameof(CarSpeedBothDirectionChecked));
            }
        }

        /// <summary>
        /// MatchUpColumns never fills the reverse speed columns, so this stays null unless set from
        /// outside.
        /// </summary>
        public string SelectedReverseCarSpeed
        {
            get
            {
                return _selectedReverseCarSpeed;
            }
            set
            {
                if(string.Equals(_selectedReverseCarSpeed, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedReverseCarSpeed = value;
                OnPropertyChanged(nameof(SelectedReverseCarSpeed));
            }
        }

        /// <summary>
        /// SelectedCar2 through SelectedCar6 and their reverse columns are never matched
        /// automatically. They stay null until set from outside.
        /// </summary>
        public string SelectedCar2
        {
            get
            {
                return _selectedCar2;
            }
            set
            {
                if(string.Equals(_selectedCar2, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedCar2 = value;
                OnPropertyChanged(nameof(SelectedCar2));
            }
        }

        public bool Car2BothDirectionChecked
        {
            get
            {
                return _car2BothDirectionChecked;
            }
            set
            {
                if(_car2BothDirectionChecked == value)
                {
                    return;
                }

                _car2BothDirectionChecked = value;
                OnPropertyChanged(nameof(Car2BothDirectionChecked));
            }
        }

        public string SelectedRevCar2
        {
            get
            {
                return _selectedRevCar2;
            }
            set
            {
                if(string.Equals(_selectedRevCar2, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedRevCar2 = value;
                OnPropertyChanged(nameof(SelectedRevCar2));
            }
        }

        public string SelectedCar3
        {
            get
            {
                return _selectedCar3;
            }
            set
            {
                if(string.Equals(_selectedCar3, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedCar3 = value;
                OnPropertyChanged(nameof(SelectedCar3));
            }
        }

        public bool Car3BothDirectionChecked
        {
            get
            {
                return _car3BothDirectionChecked;
            }
            set
            {
                if(_car3BothDirectionChecked == value)
                {
                    return;
                }

                _car3BothDirectionChecked = value;
                OnPropertyChanged(nameof(Car3BothDirectionChecked));
            }
        }

        public string SelectedRevCar3
        {
            get
            {
                return _selectedRevCar3;
            }
            set
            {
                if(string.Equals(_selectedRevCar3, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedRevCar3 = value;
                OnPropertyChanged(nameof(SelectedRevCar3));
            }
        }

        public string SelectedCar4
        {
            get
            {
                return _selectedCar4;
            }
            set
            {
                if(string.Equals(_selectedCar4, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedCar4 = value;
                OnPropertyChanged(nameof(SelectedCar4));
            }
        }

        public bool Car4BothDirectionChecked
        {
            get
            {
                return _car4BothDirectionChecked;
            }
            set
            {
                if(_car4BothDirectionChecked == value)
                {
                    return;
                }

                _car4BothDirectionChecked = value;
                OnPropertyChanged(nameof(Car4BothDirectionChecked));
            }
        }

        public string SelectedRevCar4
        {
            get
            {
                return _selectedRevCar4;
            }
            set
            {
                if(string.Equals(_selectedRevCar4, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedRevCar4 = value;
                OnPropertyChanged(nameof(SelectedRevCar4));
            }
        }

        public string SelectedCar5
        {
            get
            {
                return _selectedCar5;
            }
            set
            {
                if(string.Equals(_selectedCar5, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedCar5 = value;
                OnPropertyChanged(nameof(SelectedCar5));
            }
        }

        public bool Car5BothDirectionChecked
        {
            get
            {
                return _car5BothDirectionChecked;
            }
            set
            {
                if(_car5BothDirectionChecked == value)
                {
                    return;
                }

                _car5BothDirectionChecked = value;
                OnPropertyChanged(nameof(Car5BothDirectionChecked));
            }
        }

        public string SelectedRevCar5
        {
            get
            {
                return _selectedRevCar5;
            }
            set
            {
                if(string.Equals(_selectedRevCar5, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedRevCar5 = value;
                OnPropertyChanged(nameof(SelectedRevCar5));
            }
        }

        public string SelectedCar6
        {
            get
            {
                return _selectedCar6;
            }
            set
            {
                if(string.Equals(_selectedCar6, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedCar6 = value;
                OnPropertyChanged(nameof(SelectedCar6));
            }
        }

        public bool Car6BothDirectionChecked
        {
            get
            {
                return _car6BothDirectionChecked;
            }
            set
            {
                if(_car6BothDirectionChecked == value)
                {
                    return;
                }

                _car6BothDirectionChecked = value;
                OnPropertyChanged(nameof(Car6BothDirectionChecked));
            }
        }

        public string SelectedRevCar6
        {
            get
            {
                return _selectedRevCar6;
            }
            set
            {
                if(string.Equals(_selectedRevCar6, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedRevCar6 = value;
                OnPropertyChanged(nameof(SelectedRevCar6));
            }
        }

        public string SelectedCycleSpeed
        {
            get
            {
                return _selectedCycleSpeed;
            }
            set
            {
                if(string.Equals(_selectedCycleSpeed, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedCycleSpeed = value;
                OnPropertyChanged(nameof(SelectedCycleSpeed));
            }
        }

        public bool CycleSpeedBothDirectionChecked
        {
            get
            {
                return _cycleSpeedBothDirectionChecked;
            }
            set
            {
                if(_cycleSpeedBothDirectionChecked == value)
                {
                    return;
                }

                _cycleSpeedBothDirectionChecked = value;
                OnPropertyChanged(nameof(CycleSpeedBothDirectionChecked));
            }
        }
        public string SelectedReverseCycleSpeed
        {
            get
            {
                return _selectedReverseCycleSpeed;
            }
            set
            {
                if(string.Equals(_selectedReverseCycleSpeed, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedReverseCycleSpeed = value;
                OnPropertyChanged(nameof(SelectedReverseCycleSpeed));
            }
        }

        public string SelectedWalkSpeed
        {
            get
            {
                return _selectedWalkSpeed;
            }
            set
            {
                if(string.Equals(_selectedWalkSpeed, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedWalkSpeed = value;
                OnPropertyChanged(nameof(SelectedWalkSpeed));
            }
        }

        public bool WalkSpeedBothDirectionChecked
        {
            get
            {
                return _walkSpeedBothDirectionChecked;
            }
            set
            {
                if(_walkSpeedBothDirectionChecked == value)
                {
                    return;
                }

                _walkSpeedBothDirectionChecked = value;
                OnPropertyChanged(nameof(WalkSpeedBothDirectionChecked));
            }
        }

        public string SelectedReverseWalkSpeed
        {
            get
            {
                return _selectedReverseWalkSpeed;
            }
            set
            {
                if(string.Equals(_selectedReverseWalkSpeed, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedReverseWalkSpeed = value;
                OnPropertyChanged(nameof(SelectedReverseWalkSpeed));
            }
        }

        /// <summary>
        /// MatchUpColumns has no keyword for this selection, so it is never filled automatically.
        /// </summary>
        public string SelectedRoadLinkId
        {
            get
            {
                return _selectedRoadLinkId;
            }
            set
            {
                if(string.Equals(_selectedRoadLinkId, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedRoadLinkId = value;
                OnPropertyChanged(nameof(SelectedRoadLinkId));
            }
        }

        /// <summary>
        /// MatchUpColumns fills this from string columns only, so a numeric column whose name
        /// contains number is not picked.
        /// </summary>
        public string SelectedNumberColumn
        {
            get { return _selectedNumberColumn; }
            set
            {
                if(string.Equals(_selectedNumberColumn, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedNumberColumn = value;
                OnPropertyChanged(nameof(SelectedNumberColumn));
            }
        }

        /// <summary>
        /// Runs in a fixed order: service lookup, file and display names, empty mappers, road
        /// types, default flags, then loading and matching. Exceptions from FillPreviewRows other
        /// than FileNotFoundException escape the constructor, so no instance is returned for an
        /// unsupported file.
        /// </summary>
        public RoadImporterSource(string fileName)
        {
            // Resolves the service from the StructureMap container. It is used only to list road
            // types and is not kept.
            var roadNetworkService = ObjectFactory.GetInstance<IRoadNetworkService>();

            FileName = fileName;
            // Name is the file name with its folder and extension removed, e.g. roads.shp becomes
            // roads.
            Name = Path.GetFileNameWithoutExtension(FileName);

            RoadTypeMapper = new ObservableCollection<Pair<string, RoadTypeContract>>();
            DirectionMapper = new ObservableCollection<Pair<string, RoadDirection>>();
            // Builds a new observable collection from the service's road types. Adding or removing
            // items here does not change the service's result.
            RoadTypes = new ObservableCollection<RoadTypeContract>(roadNetworkService.GetAllRoadTypes());

            // Every both-direction flag defaults to true before matching, and MatchUpColumns never
            // touches these flags.
            CarSpeedBothDirectionChecked = true;
            Car2BothDirectionChecked = true;
            Car3BothDirectionChecked = true;
            Car4BothDirectionChecked = true;
            Car5BothDirectionChecked = true;
            Car6BothDirectionChecked = true;
            CycleSpeedBothDirectionChecked = true;
            WalkSpeedBothDirectionChecked = true;
            


            // Must run before MatchUpColumns, which reads the column arrays this call fills. With
            // the order reversed, matching would see null arrays and change nothing.
            FillPreviewRows();
            MatchUpColumns();
        }



        /// <summary>
        /// Loads the shapefile named by FileName, rejects anything that is not a line layer, reads
        /// a preview of at most 20 rows and derives the three column-name arrays from the preview
        /// table's column types. A missing file is reported in a message box and swallowed, leaving
        /// PreviewRows and the arrays unset. Every other exception, including
        /// UnSupportedFileException, goes to the caller.
        /// </summary>
        private void FillPreviewRows()
        {
            try
            {

                ShapeFile = ShapeFileHelper.Load(FileName, FileAccess.Read);

                // The loaded layer may already be open, so it is opened only when needed.
                if(!ShapeFile.IsOpen)
                {
                    ShapeFile.Open();
                }

                // The shapefile type is mapped to a vector type, and only Line passes. Any other
                // vector type stops here before any rows are read.
                if(ShapeFileHelper.GetType(ShapeFile.GetShapeFileType()) != VectorType.Line)
                {
                    throw new UnSupportedFileException("File '" + FileName + "' is an unsupported file type");
                }

                // The table name is read from the layer and placed directly into the query text.
                var tableName = ShapeFile.GetTableName(false);
                // Top 20 limits the preview to at most 20 rows. The arrays below are built from
                // the result's columns, not from its row values.
                PreviewRows = ShapeFile.ExecuteSelectQuery("select Top 20 * from " + tableName);
                // AllColumns keeps every column in table order, whatever its type.
                AllColumns = PreviewRows.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName).ToArray();
                 var list2 = new List<string>();
                // Each column's .NET type name, such as System.Double, is passed to
                // DataTypeHelper.IsNumericType. The result keeps table order, which decides which
                // column MatchUpColumns picks first.
                list2 = PreviewRows.Columns.Cast<System.Data.DataColumn>().Where(c => DataTypeHelper.IsNumericType(c.DataType.ToString())).Select(c => c.ColumnName).ToList<string>();
                // The empty string becomes the last element. If the helper counts columns ID
                // (Int32) and SPEED (Double) as numeric, NumbericColumns ends up as ID, SPEED and
                // an empty string.
                list2.Add("");
                NumbericColumns = list2.ToArray<string>();
                // String columns are chosen the same way through IsStringType, without an empty
                // entry. A column can appear in AllColumns but in neither typed array.
                StringColumns = PreviewRows.Columns.Cast<System.Data.DataColumn>().Where(c => DataTypeHelper.IsStringType(c.DataType.ToString())).Select(c => c.ColumnName).ToArray();

                // The preview table and arrays are already in memory, so the layer is closed
                // before returning.
                ShapeFile.Close();
            }
            catch(FileNotFoundException ex)
            {
                // Shows the exception text and carries on. The constructor then finishes with null
                // column arrays, which MatchUpColumns tolerates.
                MessageBox.Show(ex.Message ?? "", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch
            {
                // Any other failure is rethrown unchanged, keeping its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Guesses selections by lowercasing each column name and testing whether it contains a
        /// keyword, taking the first match in table order. Each keyword is checked on its own, so a
        /// numeric column named CarCode fills both SelectedCodeColumn and SelectedCarSpeed. Where
        /// no column matches, the selection keeps its earlier value rather than being cleared.
        /// </summary>
        public override void MatchUpColumns()
        {
            // Both arrays must exist. They are null when the file was not found, and then no
            // selection changes.
            if(NumbericColumns != null && StringColumns != null)
            {
                // Example: with numeric columns LINK_ID, RoadCode, CODE2 and the trailing empty
                // string, roadcode is the first lowered name containing code, so
                // SelectedCodeColumn becomes RoadCode.
                if(NumbericColumns.Any(x => x.ToLower().Contains("code")))
                {
                    SelectedCodeColumn = NumbericColumns.First(x => x.ToLower().Contains("code"));
                }

                if(NumbericColumns.Any(x => x.ToLower().Contains("direction")))
                {
                    // Direction is looked for among numeric columns only. Once it is set, the
                    // direction grid becomes visible through DirectionMapperDatagridVisiblity.
                    SelectedDirectionColumn = NumbericColumns.First(x => x.ToLower().Contains("direction"));
                }

                if(NumbericColumns.Any(x => x.ToLower().Contains("car")))
                {
                    // Only the forward car speed is matched here; reverse and numbered car
                    // selections are left as they are.
                    SelectedCarSpeed = NumbericColumns.First(x => x.ToLower().Contains("car"));
                }

                if(NumbericColumns.Any(x => x.ToLower().Contains("cycle")))
                {
                    // Cycle and walk speeds are matched the same way, each against numeric
                    // columns.
                    SelectedCycleSpeed = NumbericColumns.First(x => x.ToLower().Contains("cycle"));
                }

                if(NumbericColumns.Any(x => x.ToLower().Contains("walk")))
                {
                    SelectedWalkSpeed = NumbericColumns.First(x => x.ToLower().Contains("walk"));
                }

                // Name and number are looked for only among string columns, which carry no empty
                // entry.
                if(StringColumns.Any(x => x.ToLower().Contains("name")))
                {
                    SelectedNameColumn = StringColumns.First(x => x.ToLower().Contains("name"));
                }

                if(StringColumns.Any(x => x.ToLower().Contains("number")))
                {
                    SelectedNumberColumn = StringColumns.First(x => x.ToLower().Contains("number"));
                }
            }
        }
    }
}
