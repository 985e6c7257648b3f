/*
 * Holds the NorthingArrowPath string in a serializable object with its own change notification.
 * The setter compares ordinally and notifies only when the text differs. The event is kept out of
 * serialization so subscribers are not written out, and it is copied to a local before invoking so
 * a concurrent unsubscribe cannot cause a null call.
 */
using System;
using System.ComponentModel;

namespace Core.Contract {
    [Serializable]
    public class PublishingSettings : INotifyPropertyChanged {
        string _northingArrowPath;
        
        public string NorthingArrowPath {
            get { return _northingArrowPath; }
            set {
                if (string.Equals(_northingArrowPath, value, StringComparison.Ordinal)) {
                    return;
                }
                _northingArrowPath = value;
                OnPropertyChanged(nameof(NorthingArrowPath));
            }
        }

        #region INotifyPropertyChanged
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName) {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
