using System.Collections.Generic;

namespace Core.Contract.Spitfire
{
    /// <summary>
    /// This is the census header contract
    /// </summary>
    [System.Serializable]
    public class CensusHeaderContract : BaseSpitfireDatabaseContractObject
    {
        private IList<CensusContract> _censusContracts;
        private string _extent;

        /// <summary>
        /// Constructor.
        /// </summary>
        public CensusHeaderContract() : base()
        {
            // Only this constructor creates the list.
            CensusContracts = new List<CensusContract>();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public CensusHeaderContract(string headerName, string headerDescription) : this()
        {
            // This constructor chains to the parameterless one, which creates CensusContracts. The
            // Guid is still set by the base constructor call.
            Name = headerName;
            Description = headerDescription;
        }

        /// <summary>
        /// This is the CensusContracts list of census header contract
        /// </summary>
        public IList<CensusContract> CensusContracts
        {
            get { return _censusContracts; }
            set
            {
                // Reference comparison, so reassigning the same list instance after changing its
                // contents raises nothing.
                if (Equals(CensusContracts, value))
                {
                    return;
                }

                _censusContracts = value;
                OnPropertyChanged("CensusContracts");
            }
        }

        /// <summary>
        /// This is the extent of census header contract
        /// </summary>
        public string Extent
        {
            get { return _extent; }
            set
            {
                // Ordinal, case-sensitive comparison. Null equals null, but null and an empty
                // string differ.
                if (string.Equals(_extent, value))
                {
                    return;
                }

                _extent = value;
                OnPropertyChanged("Extent");
            }
        }
    }
}
