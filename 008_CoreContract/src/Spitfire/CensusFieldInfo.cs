using Core.Common.Enumerations;
using PointMap.Wpf;

namespace Core.Contract.Spitfire
{
    /// <summary>
    /// This is the object contract for the census field info
    /// </summary>
    public class CensusFieldInfo : ObservableObject
    {
        private int _censusHeaderId;
        private string _fieldName;
        private string _censusName;

        /// <summary>
        /// This is the census header id
        /// </summary>
        public int CensusHeaderId
        {
            get { return _censusHeaderId; }
            set
            {
                if (_censusHeaderId == value)
                    return;

                _censusHeaderId = value;
                // The raised name comes from SpitfirePropertyName. Bindings refresh only if that
                // constant matches the property name.
                OnPropertyChanged(SpitfirePropertyName.CensusHeaderId);
            }
        }

        /// <summary>
        /// This is the field name
        /// </summary>
        public string FieldName
        {
            get { return _fieldName; }
            set
            {
                // Case-sensitive comparison, so a change in letter case alone is stored and
                // raised.
                if (string.Equals(_fieldName, value))
                    return;

                _fieldName = value;
                OnPropertyChanged(SpitfirePropertyName.FieldName); 
            }
        }

        /// <summary>
        /// This is the census name
        /// </summary>
        public string CensusName
        {
            get { return _censusName; }
            set
            {
                if (string.Equals(_censusName, value))
                    return;

                _censusName = value;
                OnPropertyChanged(SpitfirePropertyName.CensusName);
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CensusFieldInfo(string censusname, string censusFieldName, int censusHeaderId)
        {
            // Setters raise change events here, but nothing can be subscribed yet, so nothing is
            // notified.
            CensusName = censusname;
            FieldName = censusFieldName;
            CensusHeaderId = censusHeaderId;
        }
    }
}
