using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Core.Contract.Interfaces.Spitfire;

namespace Core.Contract.Spitfire
{
    /// <summary>
    /// This is the contract for base spitfire database object
    /// </summary>
    [Serializable]
    public abstract class BaseSpitfireDatabaseContractObject : IBaseSpitfireDatabaseContractObject, INotifyPropertyChanged
    {
        private int _numberOfItems;
        private string _name;
        private string _description;
        private int _headerId;
        private DateTime _createdOn;
        private bool _isActive;
        private Guid _guid;
        private int _internalProjection;
        private int _externalProjection;

        /// <summary>
        /// Constructor.
        /// </summary>
        protected BaseSpitfireDatabaseContractObject()
        {
            // Every instance starts with a new Guid, including derived types that call this
            // constructor implicitly. Loading stored data replaces it through the setter.
            Guid = Guid.NewGuid();
        }

        /// <summary>
        /// This is the name of spitfire database object
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                // Ordinal comparison. Assigning an empty string over null counts as a change and
                // raises the event.
                if (string.Equals(_name, value))
                {
                    return;
                }

                _name = value;
                // CallerMemberName supplies "Name" here. Renaming the property renames the raised
                // name with it.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This is the description of spitfire database object
        /// </summary>
        public string Description
        {
            get { return _description; }
            set
            {
                if (string.Equals(_description, value))
                {
                    return;
                }

                _description = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This is the header id of spitfire database object
        /// </summary>
        public int HeaderId
        {
            get { return _headerId; }
            set
            {
                if (_headerId == value)
                {
                    return;
                }
                _headerId = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This is the date which the spitfire database object registered
        /// </summary>
        public DateTime CreatedOn
        {
            get
            {
                return _createdOn;
            }
            set
            {
                // DateTime.Equals compares ticks only, so a value that differs only in Kind is not
                // stored.
                if (DateTime.Equals(_createdOn, value))
                {
                    return;
                }

                _createdOn = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This is the number of items in spitfire database object
        /// </summary>
        public int NumberOfItems
        {
            get { return _numberOfItems; }
            set
            {
                if (_numberOfItems == value)
                {
                    return;
                }
                _numberOfItems = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This is a flag to specify whether spitfire database object is active or not
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                if (_isActive == value)
                {
                    return;
                }
                _isActive = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This is the Guid id of spifire database object
        /// </summary>
        public Guid Guid
        {
            get { return _guid; }
            set
            {
                if (_guid == value)
                {
                    return;
                }
                _guid = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This is the internal projection epsg number 
        /// </summary>
        public int InternalProjection
        {
            get { return _internalProjection; }
            set
            {
                if (_internalProjection == value)
                {
                    return;
                }
                _internalProjection = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This is the external projection epsg number
        /// </summary>
        public int ExternalProjection
        {
            get { return _externalProjection; }
            set
            {
                if (_externalProjection == value)
                {
                    return;
                }
                _externalProjection = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The PropertyChanged event handler
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The OnPropertyChanged event
        /// </summary>
        /// <param name="propertyName">This is the name of the property</param>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The delegate is read once before invoking. A handler removed between the check and
            // the call cannot cause a null reference here.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
