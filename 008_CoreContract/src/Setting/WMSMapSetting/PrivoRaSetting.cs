/*
 * Abstract base for map settings that holds a map key plus web proxy details (enabled flag, host,
 * port, user name, password) and reports changes through INotifyPropertyChanged. Each setter
 * compares the new value with the stored one and returns early when they match, so PropertyChanged
 * is raised only on a real change. Derived classes supply validation and the zoom level set.
 */
using System;
using System.ComponentModel;
using ThinkGeo.Core;

namespace Core.Contract.Setting.WMSMapSetting
{
    [Serializable]
    public abstract class PrivoRaSetting : INotifyPropertyChanged
    {
        #region Constructors

        protected PrivoRaSetting()
        {
        }

        #endregion Constructors

        #region Properties

        public string MapKey
        {
            get => mMapKey;
            set
            {
                // Ordinal comparison is case-sensitive, so "Key" replacing "key" raises a
                // notification, while null replacing null raises none.
                if (string.Equals(mMapKey, value, StringComparison.Ordinal)) return;
                mMapKey = value;
                this.NotifyOfPropertyChange(nameof(MapKey));
            }
        }
        public bool WebProxyEnabled
        {
            get => mWebProxyEnabled;
            set
            {
                if (mWebProxyEnabled == value) return;
                mWebProxyEnabled = value;
                this.NotifyOfPropertyChange(nameof(WebProxyEnabled));
            }
        }
        public string WebProxy
        {
            get => mWebProxy;
            set
            {
                if (string.Equals(mWebProxy, value, StringComparison.Ordinal)) return;
                mWebProxy = value;
                this.NotifyOfPropertyChange(nameof(WebProxy));
            }
        }
        public int Port
        {
            get => mPort;
            set
            {
                // Assigning the same port, such as 8080 over 8080, returns here and notifies no
                // listener.
                if (mPort == value) return;
                mPort = value;
                this.NotifyOfPropertyChange(nameof(Port));
            }
        }
        public string Username
        {
            get => mUsername;
            set
            {
                if (string.Equals(mUsername, value, StringComparison.Ordinal)) return;
                mUsername = value;
                this.NotifyOfPropertyChange(nameof(Username));
            }
        }
        public string Password
        {
            get => mPassword;
            set
            {
                if (string.Equals(mPassword, value, StringComparison.Ordinal)) return;
                mPassword = value;
                this.NotifyOfPropertyChange(nameof(Password));
            }
        }

        #endregion Properties

        #region Fields

        private string mMapKey;
        private bool mWebProxyEnabled;
        private string mWebProxy;
        private int mPort;
        private string mUsername;
        private string mPassword;
        #endregion Fields

        #region Abstract Methods

        /// <summary>
        /// Derived classes report through the return value whether their settings are usable, with
        /// the reason in validationMessage.
        /// </summary>
        public abstract bool IsValid(out string validationMessage);

        public abstract ZoomLevelSet ZoomLevelSet { get; }

        #endregion Abstract Methods

        #region Public Events

        /// <summary>
        /// The field target applies NonSerialized to the event's backing delegate, so binary
        /// serialization skips subscribers that may not be serializable themselves.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion Public Events

        #region Protected Methods

        protected void NotifyOfPropertyChange(string propertyName)
        {
            // The null-conditional call does nothing when no handler is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Protected Methods
    }
}
