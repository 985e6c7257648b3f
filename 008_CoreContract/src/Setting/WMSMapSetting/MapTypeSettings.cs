/*
 * Keeps which background map is chosen and one settings object per kind, each created by the
 * constructor so none starts null. SelectedMapType turns the chosen BackgroundMapType into one of
 * those objects, and the BackgroundMapType setter raises change notices for both properties. Each
 * kind of setting checks itself through IsValid, which sets a message and returns true only when
 * that message is empty, and each returns a new, empty ZoomLevelSet. CustomMapSetting also splits
 * its parameter string into name/value pairs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using ThinkGeo.Core;

namespace Core.Contract.Setting.WMSMapSetting
{
    /// <summary>
    /// The background map choice and the settings of each kind of background map.
    /// </summary>
    [Serializable]
    public class MapTypeSettings : INotifyPropertyChanged
    {
        private MapType _backgroundMapType;

        public MapTypeSettings()
        {
            GoogleMapSetting = new GoogleMapSetting();
            BingMapSetting = new BingMapSetting();
            CustomMapSetting = new CustomMapSetting();
            OpenStreetMapSetting = new OpenStreetMapSetting();
            OsDataHubMapSetting = new OsDataHubMapSetting();
        }

        /// <summary>
        /// Kept out of binary serialization so that subscribers are not serialized with the
        /// settings.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public MapType BackgroundMapType
        {
            get => _backgroundMapType;
            set
            {
                if (_backgroundMapType == value) return;
                _backgroundMapType = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(BackgroundMapType)));
                // SelectedMapType has no setter and is worked out from BackgroundMapType, so its
                // notice is raised here; without it, a binding to SelectedMapType would keep
                // showing the previous map's settings.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedMapType)));
            }
        }

        public GoogleMapSetting GoogleMapSetting { get; set; }
        public BingMapSetting BingMapSetting { get; set; }
        public CustomMapSetting CustomMapSetting { get; set; }
        public OpenStreetMapSetting OpenStreetMapSetting { get; set; }
        public OsDataHubMapSetting OsDataHubMapSetting { get; set; }

        /// <summary>
        /// The settings of the background map in use; null for none.
        /// </summary>
        [XmlIgnore]
        public PrivoRaSetting SelectedMapType
        {
            get
            {
                // Any MapType without a case here gives null, so callers must allow for there
                // being no selected settings.
                switch (BackgroundMapType)
                {
                    case MapType.GoogleMap: return GoogleMapSetting;
                    case MapType.BingMap: return BingMapSetting;
                    case MapType.CustomMap: return CustomMapSetting;
                    case MapType.OpenStreetMap: return OpenStreetMapSetting;
                    case MapType.OsDataHub: return OsDataHubMapSetting;
                    default: return null;
                }
            }
        }
    }

    /// <summary>
    /// Google Maps: MapKey is the private key that signs requests for ClientId.
    /// </summary>
    [Serializable]
    public class GoogleMapSetting : PrivoRaSetting
    {
        public GoogleMapsMapType MapType { get; set; }
        public string ClientId { get; set; }

        /// <summary>
        /// A new empty set is built on every read, so changes made to the returned set are not
        /// kept.
        /// </summary>
        public override ZoomLevelSet ZoomLevelSet => new ZoomLevelSet();

        public override bool IsValid(out string validationMessage)
        {
            // Whitespace-only values count as missing: a ClientId of "  " gives the message, and
            // IsValid returns false.
            validationMessage = string.IsNullOrWhiteSpace(ClientId) || string.IsNullOrWhiteSpace(MapKey) ? "Google Maps needs a client id and a key." : string.Empty;
            // Validity is taken from the message alone: an empty message means valid.
            return validationMessage.Length == 0;
        }
    }

    /// <summary>
    /// Bing Maps: MapKey is the Bing Maps key.
    /// </summary>
    [Serializable]
    public class BingMapSetting : PrivoRaSetting
    {
        public BingMapsMapType MapType { get; set; }

        public override ZoomLevelSet ZoomLevelSet => new ZoomLevelSet();

        public override bool IsValid(out string validationMessage)
        {
            validationMessage = string.IsNullOrWhiteSpace(MapKey) ? "Bing Maps needs a key." : string.Empty;
            return validationMessage.Length == 0;
        }
    }

    /// <summary>
    /// A WMS server of the user's: its address, extra request parameters ("NAME=value" pairs
    /// joined by '&amp;') and the unit of its coordinates.
    /// </summary>
    [Serializable]
    public class CustomMapSetting : PrivoRaSetting
    {
        public string CustomUri { get; set; }
        public string Parameters { get; set; }
        public GeographyUnit GeographyUnit { get; set; }

        public override ZoomLevelSet ZoomLevelSet => new ZoomLevelSet();

        public IEnumerable<KeyValuePair<string, string>> GetParameters()
        {
            // Null Parameters gives no pairs, and empty segments are dropped. Each segment is
            // split at its first '=' only, so "LAYERS=roads&&CQL=a=b" gives ("LAYERS","roads") and
            // ("CQL","a=b"), and a segment with no '=' gets an empty value. The query is deferred,
            // so Parameters is read again each time the result is enumerated.
            return (Parameters ?? string.Empty)
                .Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split(new[] { '=' }, 2))
                .Select(p => new KeyValuePair<string, string>(p[0].Trim(), p.Length > 1 ? p[1].Trim() : string.Empty));
        }

        public override bool IsValid(out string validationMessage)
        {
            // A null, empty or relative address fails because an absolute URI is required; for
            // example "localhost/wms" is rejected.
            validationMessage = Uri.IsWellFormedUriString(CustomUri, UriKind.Absolute) ? string.Empty : "The WMS address is not a valid address.";
            return validationMessage.Length == 0;
        }
    }

    /// <summary>
    /// OpenStreetMap tiles, fetched under the program's UserAgent as the tile policy asks.
    /// </summary>
    [Serializable]
    public class OpenStreetMapSetting : PrivoRaSetting
    {
        public string UserAgent { get; set; }

        public override ZoomLevelSet ZoomLevelSet => new ZoomLevelSet();

        public override bool IsValid(out string validationMessage)
        {
            // OpenStreetMap's check looks only at UserAgent, so no MapKey is needed for it.
            validationMessage = string.IsNullOrWhiteSpace(UserAgent) ? "OpenStreetMap needs a user agent." : string.Empty;
            return validationMessage.Length == 0;
        }
    }

    /// <summary>
    /// Ordnance Survey Data Hub tiles: MapKey is the API key, Projection the SRID of the tiles.
    /// </summary>
    [Serializable]
    public class OsDataHubMapSetting : PrivoRaSetting
    {
        public OsDataHubMapType MapType { get; set; } = OsDataHubMapType.Road;
        /// <summary>
        /// These initialisers run on construction, so a new object, or a deserialized one that does
        /// not set these values, gets Road and 3857.
        /// </summary>
        public int Projection { get; set; } = 3857;

        public override ZoomLevelSet ZoomLevelSet => new ZoomLevelSet();

        public override bool IsValid(out string validationMessage)
        {
            // OS Data Hub's check looks only at MapKey; MapType and Projection are not checked.
            validationMessage = string.IsNullOrWhiteSpace(MapKey) ? "OS Data Hub needs an API key." : string.Empty;
            return validationMessage.Length == 0;
        }
    }
}
