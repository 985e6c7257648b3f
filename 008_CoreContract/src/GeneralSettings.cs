/*
 * Holds application-wide preferences (culture name, theme, two network styling toggles and a run
 * flag) in a serializable object with its own INotifyPropertyChanged implementation. Every setter
 * compares against the stored value and returns early when nothing changed, so listeners see only
 * real changes.
 */
using System;
using System.ComponentModel; 
using Core.Themes;

namespace Core.Contract {
    [Serializable]
    public class GeneralSettings : INotifyPropertyChanged {
        string _cultureInfo;
        bool _isV2RunBefore;
        bool _newPTNetworkStylingEnabled;
        bool _newRoadNetworkStylingEnabled;
        ThemeEnum _theme;

        public GeneralSettings() {
            // The one non-default start value. Road styling starts false, the culture null, and
            // the theme at the enum's zero value.
            NewPTNetworkStylingEnabled = true;
        }

        public string CultureInfo {
            get { return _cultureInfo; }
            set {
                // The ordinal comparison is case-sensitive, so changing "en-us" to "en-US" counts
                // as a change and notifies.
                if (string.Equals(_cultureInfo, value, StringComparison.Ordinal)) {
                    return;
                }
                _cultureInfo = value;
                OnPropertyChanged(nameof(CultureInfo));
            }
        }

        public bool IsV2RunBefore {
            get { return _isV2RunBefore; }
            set {
                if (_isV2RunBefore == value) {
                    return;
                }
                _isV2RunBefore = value;
                OnPropertyChanged(nameof(IsV2RunBefore));
            }
        }

        public bool NewPTNetworkStylingEnabled {
            get { return _newPTNetworkStylingEnabled; }
            set {
                if (_newPTNetworkStylingEnabled == value) {
                    return;
                }
                _newPTNetworkStylingEnabled = value;
                OnPropertyChanged(nameof(NewPTNetworkStylingEnabled));
            }
        }

        public bool NewRoadNetworkStylingEnabled {
            get { return _newRoadNetworkStylingEnabled; }
            set {
                if (_newRoadNetworkStylingEnabled == value) {
                    return;
                }
                _newRoadNetworkStylingEnabled = value;
                OnPropertyChanged(nameof(NewRoadNetworkStylingEnabled));
            }
        }
        
        public ThemeEnum Theme {
            get { return _theme; }
            set {
                if (_theme == value) {
                    return;
                }
                _theme = value;
                OnPropertyChanged(nameof(Theme));
            }
        }

        #region INotifyPropertyChanged
        /// <summary>
        /// Kept out of serialization so that subscribers are not written with the settings. After
        /// deserialization, the event starts with no handlers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName) {
            // Copying to a local first means a handler removed on another thread between the check
            // and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
