// Stands in for ThinkGeo.UI.Wpf's web map overlays (GoogleMapsOverlay, BingMapsOverlay,
// OpenStreetMapOverlay, WmsOverlay), in namespace ThinkGeo.Core as the map code names them. They keep
// their settings; no tile server is called.
using System;
using System.Collections.Generic;
using System.Net;

namespace ThinkGeo.Core
{
    public enum TileSizeMode
    {
        Small
    }

    public abstract class WebTileOverlay : TileOverlay
    {
        public WebProxy WebProxy { get; set; }

        /// <summary>
        /// Raised before a tile request; this stand-in sends none.
        /// </summary>
        public event EventHandler<SendingWebRequestEventArgs> SendingWebRequest
        {
            add { }
            remove { }
        }
    }

    public class GoogleMapsOverlay : WebTileOverlay
    {
        public GoogleMapsMapType MapType { get; set; }

        public string ClientId { get; set; }

        public string PrivateKey { get; set; }
    }

    public class BingMapsOverlay : WebTileOverlay
    {
        public BingMapsOverlay(string applicationId)
        {
        }

        public BingMapsMapType MapType { get; set; }

        public TileSizeMode TileSizeMode { get; set; }

        public GeoImage Logo { get; } = new GeoImage();
    }

    public class OpenStreetMapOverlay : WebTileOverlay
    {
        public string UserAgent { get; set; }
    }

    public class WmsOverlay : WebTileOverlay
    {
        public Uri ServerUri { get; set; }

        public Dictionary<string, string> Parameters { get; } = new Dictionary<string, string>();
    }
}
