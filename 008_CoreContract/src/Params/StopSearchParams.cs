/*
 * Observable search criteria for stops in a PT network: code, name, town and optional coordinates.
 * Each setter returns early when the value is unchanged. Otherwise it raises PropertyChanged
 * through MvvmLight's ObservableObject, so bound views refresh only on real changes.
 */
using GalaSoft.MvvmLight;

namespace Core.Contract.Params
{
    public class StopSearchParams : ObservableObject
    {
        public StopSearchParams()
        {
            // The text fields start as empty strings, not null, and these assignments already
            // raise PropertyChanged before any subscriber can exist. PTNetworkId starts at 0 and
            // the coordinates at null.
            Code = string.Empty;
            Name = string.Empty;
            Town = string.Empty;
        }

        private int _ptNetworkId;
        public int PTNetworkId
        {
            get { return _ptNetworkId; }
            set
            {
                if (_ptNetworkId == value) return;
                _ptNetworkId = value;
                RaisePropertyChanged(() => PTNetworkId);
            }
        }

        private string _code;
        public string Code
        {
            get { return _code; }
            set
            {
                // The comparison is ordinal and case-sensitive, so changing "abc" to "ABC"
                // notifies.
                if (string.Equals(_code, value, System.StringComparison.Ordinal)) return;
                _code = value;
                RaisePropertyChanged(() => Code);
            }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                if (string.Equals(_name, value, System.StringComparison.Ordinal)) return;
                _name = value;
                RaisePropertyChanged(() => Name);
            }
        }

        private string _town;
        public string Town
        {
            get { return _town; }
            set
            {
                if (string.Equals(_town, value, System.StringComparison.Ordinal)) return;
                _town = value;
                RaisePropertyChanged(() => Town);
            }
        }

        private double? _xCoord;
        public double? XCoord
        {
            get { return _xCoord; }
            set
            {
                // Nullable Equals treats two nulls as equal, so clearing an already empty
                // coordinate raises nothing.
                if (XCoord.Equals(value)) return;
                _xCoord = value;
                RaisePropertyChanged(() => XCoord);
            }
        }

        private double? _yCoord;
        public double? YCoord
        {
            get { return _yCoord; }
            set
            {
                if (YCoord.Equals(value)) return;
                _yCoord = value;
                RaisePropertyChanged(() => YCoord);
            }
        }
    }
}
