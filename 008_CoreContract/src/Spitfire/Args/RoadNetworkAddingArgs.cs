/*
 * A bindable argument object for adding a road network. It holds name, description, source path
 * and blank flag. It also holds maps from source values to road types and directions, a map from
 * RoadNetworkColumns members to source column names, and eight per-column direction flags. Setters
 * return early on an unchanged value and otherwise notify. The mapping constructor adds
 * single-letter "T"/"F" aliases when the road type map holds exactly two entries keyed "True" and
 * "False". The parameterless constructor starts with an empty column map and leaves the road type
 * and direction maps null.
 */
using Privora.IO.Contract.GMLRoad;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Linq;

namespace Core.Contract.Spitfire.Args
{
    public class RoadNetworkAddingArgs : BaseArgs
    {
        /// <summary>
        /// The values run from 0 to 26. The reverse members 19 to 26 repeat the forward members 11
        /// to 18 in the same order, eight positions later; for example, CarSpeed 11 matches
        /// ReverseCarSpeed 19.
        /// </summary>
        public enum RoadNetworkColumns
        {
            RoadLinkId = 0,
            Name = 1,
            Number = 2,
            Code = 3,
            Nature = 4,
            Direction = 5,
            Type = 6,
            AGradeSeparation = 7,
            BGradeSeparation = 8,
            Length = 9,
            Location = 10,
            CarSpeed = 11,
            Car2 = 12,
            Car3 = 13,
            Car4 = 14,
            Car5 = 15,
            Car6 = 16,
            CycleSpeed = 17,
            WalkSpeed = 18,
            ReverseCarSpeed = 19,
            RevCar2 = 20,
            RevCar3 = 21,
            RevCar4 = 22,
            RevCar5 = 23,
            RevCar6 = 24,
            ReverseCycleSpeed = 25,
            ReverseWalkSpeed = 26
        }
        private string _description;
        private bool _makeActive;
        private string _name;
        private string _path;
        private bool _isBlank;
        private Dictionary<string, RoadTypeContract> _roadTypeMapper;
        private Dictionary<string, RoadDirection> _directionMapper;
        /// <summary>
        /// Maps each logical column to the source's column name. A member that is missing has no
        /// mapping.
        /// </summary>
        private Dictionary<RoadNetworkColumns, string> _columnMapper;
        /// <summary>
        /// One flag for each of the eight forward members, CarSpeed (11) through WalkSpeed (18).
        /// </summary>
        private bool _carSpeedBothDirectionChecked;
        private bool _car2BothDirectionChecked;
        private bool _car3BothDirectionChecked;
        private bool _car4BothDirectionChecked;
        private bool _car5BothDirectionChecked;
        private bool _car6BothDirectionChecked;
        private bool _cycleSpeedBothDirectionChecked;
        private bool _walkSpeedBothDirectionChecked;

        public string Description { get { return _description; } set { if (string.Equals(_description, value, System.StringComparison.Ordinal)) return; _description = value; OnPropertyChanged(Property.Description); } }

        public bool MakeActive { get { return _makeActive; } set { if (_makeActive == value) return; _makeActive = value; OnPropertyChanged(Property.MakeActive); } }

        public string Name { get { return _name; } set { if (string.Equals(_name, value, System.StringComparison.Ordinal)) return; _name = value; OnPropertyChanged(Property.Name); } }

        public string Path { get { return _path; } set { if (string.Equals(_path, value, System.StringComparison.Ordinal)) return; _path = value; OnPropertyChanged(Property.Path); } }

        public bool IsBlank { get { return _isBlank; } set { if (_isBlank == value) return; _isBlank = value; OnPropertyChanged(Property.IsBlank); } }

        /// <summary>
        /// The setter compares references only. Entries added to the current dictionary raise no
        /// notification, as with the aliases the constructor adds.
        /// </summary>
        public Dictionary<string, RoadTypeContract> RoadTypeMapper { get { return _roadTypeMapper; } set { if (Equals(RoadTypeMapper, value)) return; _roadTypeMapper = value; OnPropertyChanged(Property.RoadTypeMapper); } }

        public Dictionary<string, RoadDirection> DirectionMapper { get { return _directionMapper; } set { if (Equals(DirectionMapper, value)) return; _directionMapper = value; OnPropertyChanged(Property.DirectionMapper); } }

        public Dictionary<RoadNetworkColumns, string> ColumnMapper { get { return _columnMapper; } set { if (Equals(ColumnMapper, value)) return; _columnMapper = value; OnPropertyChanged(Property.ColumnMapper); } }

        public bool CarSpeedBothDirectionChecked { get { return _carSpeedBothDirectionChecked; } set { if (_carSpeedBothDirectionChecked == value) return; _carSpeedBothDirectionChecked = value; OnPropertyChanged(Property.CarSpeedBothDirectionChecked); } }

        public bool Car2BothDirectionChecked { get { return _car2BothDirectionChecked; } set { if (_car2BothDirectionChecked == value) return; _car2BothDirectionChecked = value; OnPropertyChanged(Property.Car2BothDirectionChecked); } }

        public bool Car3BothDirectionChecked { get { return _car3BothDirectionChecked; } set { if (_car3BothDirectionChecked == value) return; _car3BothDirectionChecked = value; OnPropertyChanged(Property.Car3BothDirectionChecked); } }

        public bool Car4BothDirectionChecked { get { return _car4BothDirectionChecked; } set { if (_car4BothDirectionChecked == value) return; _car4BothDirectionChecked = value; OnPropertyChanged(Property.Car4BothDirectionChecked); } }

        public bool Car5BothDirectionChecked { get { return _car5BothDirectionChecked; } set { if (_car5BothDirectionChecked == value) return; _car5BothDirectionChecked = value; OnPropertyChanged(Property.Car5BothDirectionChecked); } }

        public bool Car6BothDirectionChecked { get { return _car6BothDirectionChecked; } set { if (_car6BothDirectionChecked == value) return; _car6BothDirectionChecked = value; OnPropertyChanged(Property.Car6BothDirectionChecked); } }

        public bool CycleSpeedBothDirectionChecked { get { return _cycleSpeedBothDirectionChecked; } set { if (_cycleSpeedBothDirectionChecked == value) return; _cycleSpeedBothDirectionChecked = value; OnPropertyChanged(Property.CycleSpeedBothDirectionChecked); } }

        public bool WalkSpeedBothDirectionChecked { get { return _walkSpeedBothDirectionChecked; } set { if (_walkSpeedBothDirectionChecked == value) return; _walkSpeedBothDirectionChecked = value; OnPropertyChanged(Property.WalkSpeedBothDirectionChecked); } }

        /// <summary>
        /// The chained constructor runs first, so the projections are set after the maps and the
        /// alias step.
        /// </summary>
        public RoadNetworkAddingArgs(Dictionary<RoadNetworkColumns, string> columnMapper, Dictionary<string, RoadTypeContract> roadTypeMapper, Dictionary<string, RoadDirection> directionMapper, int internalProjection, int externalProjection)
            : this(columnMapper, roadTypeMapper, directionMapper)
        {
            InternalProjection = internalProjection;
            ExternalProjection = externalProjection;
        }
        public RoadNetworkAddingArgs(Dictionary<RoadNetworkColumns, string> columnMapper, Dictionary<string, RoadTypeContract> roadTypeMapper, Dictionary<string, RoadDirection> directionMapper)
        {
            // The dictionaries are stored by reference, so the alias entries added below also
            // appear in the caller's dictionaries.
            ColumnMapper = columnMapper;
            RoadTypeMapper = roadTypeMapper;
            DirectionMapper = directionMapper;
            // roadTypeMapper must not be null, because Count is read directly. Count is checked
            // once before any alias is added, so adding "T" (which makes it 3) does not stop "F"
            // from being added.
            if (RoadTypeMapper.Count == 2)
            {
                // Keys are compared case-sensitively, so "TRUE" does not match. For example,
                // {"True": A, "False": B} becomes four entries, with "T" mapped to A and "F"
                // mapped to B. The ContainsKey check keeps Add from throwing on an existing key.
                if (RoadTypeMapper.Any(c => c.Key.Length == 4 && c.Key == "True") && !RoadTypeMapper.ContainsKey("T"))
                    RoadTypeMapper.Add("T", RoadTypeMapper.First(c => c.Key.Length == 4 && c.Key == "True").Value);
                if (RoadTypeMapper.Any(c => c.Key.Length == 5 && c.Key == "False") && !RoadTypeMapper.ContainsKey("F"))
                    RoadTypeMapper.Add("F", RoadTypeMapper.First(c => c.Key.Length == 5 && c.Key == "False").Value);
            }
        }

        public RoadNetworkAddingArgs()
        {
            // The road type and direction maps stay null here and must be assigned before use.
            ColumnMapper = new Dictionary<RoadNetworkColumns, string>();
        }
    }
}
