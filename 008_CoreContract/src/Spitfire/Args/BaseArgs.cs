using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Core.Contract.Spitfire.Args
{
    /// <summary>
    /// Base of the wizard arguments and service contracts: change notification and the two
    /// projection codes (internal SRID of the project, external SRID of the source).
    /// </summary>
    [Serializable]
    public class BaseArgs : INotifyPropertyChanged
    {
        private int _internalProjection;
        private int _externalProjection;

        /// <summary>
        /// Kept out of binary serialization so that subscribers are not serialized with the args.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public int InternalProjection
        {
            get { return _internalProjection; }
            set
            {
                if (_internalProjection == value) return;
                _internalProjection = value;
                OnPropertyChanged(nameof(InternalProjection));
            }
        }

        public int ExternalProjection
        {
            get { return _externalProjection; }
            set
            {
                if (_externalProjection == value) return;
                _externalProjection = value;
                OnPropertyChanged(nameof(ExternalProjection));
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }

        /// <summary>
        /// Raises PropertyChanged for the property the lambda reads, e.g. <c>() => EndDate</c>.
        /// </summary>
        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            OnPropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);
        }
    }
}
