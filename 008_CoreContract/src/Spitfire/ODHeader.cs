/*
 * A serializable, change-notifying header for a set of points of element type T, holding their
 * source, an extent string and the point list. Both constructors stamp CreatedOn with local time
 * and start with an empty list.
 */
using System;
using System.Collections.Generic;
using Core.Common.Enumerations;

namespace Core.Contract.Spitfire
{
    [Serializable]
    public class ODHeader<T> : BaseSpitfireDatabaseContractObject
    {
        #region Constructor
        public ODHeader()
        {
            CreatedOn = DateTime.Now;
            Points = new List<T>();
        }

        /// <summary>
        /// Same as the default constructor, but also records the internal and external projection
        /// values given.
        /// </summary>
        public ODHeader(int internalProjection, int externalProjection)
        {
            CreatedOn = DateTime.Now;
            Points = new List<T>();

            InternalProjection = internalProjection;
            ExternalProjection = externalProjection;
        }
        #endregion

        #region Fields
        private ODSource _source;
        private string _extent;
        private List<T> _points;
        #endregion

        #region Properties
        public ODSource Source
        {
            get { return _source; }
            set
            {
                if (_source == value) return;
                _source = value;
                OnPropertyChanged("Source");
            }
        }

        public List<T> Points
        {
            get { return _points; }
            set
            {
                // Equals on a List compares references, so assigning a different list with the
                // same contents still replaces it and notifies.
                if (Equals(Points, value)) return;
                _points = value;
                OnPropertyChanged("Points");
            }
        }

        public string Extent
        {
            get { return _extent; }
            set
            {
                if (string.Equals(_extent, value, StringComparison.Ordinal)) return;
                _extent = value;
                OnPropertyChanged("Extent");
            }
        }
        #endregion
    }
}
