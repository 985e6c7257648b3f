// Stands in for ThinkGeo.Core's web map layers (WebBasedLayer, XyzTileLayer, GoogleMapsLayer,
// BingMapsLayer, OpenStreetMapLayer, WmsRasterLayer) and their tile cache (RasterTileCache,
// FileRasterTileCache: a folder per cache id). No tile server is called and nothing is drawn: an XYZ
// layer works out the tile addresses of the canvas and stops there.
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Net;

namespace ThinkGeo.Core
{
    public enum GoogleMapsMapType
    {
        RoadMap,
        Satellite,
        Hybrid,
        Terrain
    }

    public enum BingMapsMapType
    {
        Road,
        Aerial,
        AerialWithLabels
    }

    public class SendingWebRequestEventArgs : EventArgs
    {
        public SendingWebRequestEventArgs(WebRequest webRequest)
        {
            WebRequest = webRequest;
        }

        public WebRequest WebRequest { get; set; }
    }

    public class RasterTileCache
    {
    }

    /// <summary>
    /// Tiles kept in the folder CacheDirectory/CacheId.
    /// </summary>
    public class FileRasterTileCache : RasterTileCache
    {
        public FileRasterTileCache(string cacheDirectory, string cacheId)
        {
            CacheDirectory = cacheDirectory;
            CacheId = cacheId;
        }

        public string CacheDirectory { get; }

        public string CacheId { get; }

        public void ClearCache()
        {
            var folder = Path.Combine(CacheDirectory, CacheId);
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }
    }

    public static class MaxExtents
    {
        /// <summary>
        /// The spherical Mercator world square, in metres.
        /// </summary>
        public static RectangleShape BingMaps
        {
            get { return new RectangleShape(-20037508.3427892, 20037508.3427892, 20037508.3427892, -20037508.3427892); }
        }
    }

    public abstract class WebBasedLayer : Layer
    {
        public WebProxy WebProxy { get; set; }
    }

    public class XyzTileLayer : WebBasedLayer
    {
        private readonly int _tileSize;
        private readonly RectangleShape _maxExtent;

        public XyzTileLayer(int tileSize, GeographyUnit mapUnit, RectangleShape maxExtent)
        {
            _tileSize = tileSize;
            _maxExtent = maxExtent;
        }

        public RasterTileCache TileCache { get; set; }

        protected virtual Uri GetImageUriCore(int zoomLevel, long x, long y, float resolutionFactor)
        {
            return null;
        }

        /// <summary>
        /// Picks the zoom level whose tiles best match the canvas resolution and asks for the
        /// address of every tile the canvas covers; the tiles are not fetched.
        /// </summary>
        protected override void DrawCore(GeoCanvas canvas, Collection<SimpleCandidate> labelsInAllLayers)
        {
            var extent = canvas.CurrentWorldExtent;
            var zoomLevel = Math.Max(0, (int)Math.Round(Math.Log(_maxExtent.Width * canvas.Width / (extent.Width * _tileSize), 2)));
            var tileWorldSize = _maxExtent.Width / Math.Pow(2, zoomLevel);
            var minX = (long)Math.Floor((extent.LowerLeftPoint.X - _maxExtent.LowerLeftPoint.X) / tileWorldSize);
            var maxX = (long)Math.Floor((extent.UpperRightPoint.X - _maxExtent.LowerLeftPoint.X) / tileWorldSize);
            var minY = (long)Math.Floor((_maxExtent.UpperRightPoint.Y - extent.UpperRightPoint.Y) / tileWorldSize);
            var maxY = (long)Math.Floor((_maxExtent.UpperRightPoint.Y - extent.LowerLeftPoint.Y) / tileWorldSize);
            for (var x = minX; x <= maxX; x++)
                for (var y = minY; y <= maxY; y++)
                    GetImageUriCore(zoomLevel, x, y, 1);
        }
    }

    public class GoogleMapsLayer : WebBasedLayer
    {
        public GoogleMapsMapType MapType { get; set; }

        public string ClientId { get; set; }

        public string PrivateKey { get; set; }

        /// <summary>
        /// Raised before a tile request; this stand-in sends none.
        /// </summary>
        public event EventHandler<SendingWebRequestEventArgs> SendingWebRequest
        {
            add { }
            remove { }
        }
    }

    public class BingMapsLayer : WebBasedLayer
    {
        public BingMapsLayer(string applicationId)
        {
        }

        public BingMapsMapType MapType { get; set; }

        public GeoImage Logo { get; } = new GeoImage();
    }

    public class OpenStreetMapLayer : WebBasedLayer
    {
        public OpenStreetMapLayer(string userAgent)
        {
        }

        public RasterTileCache TileCache { get; set; }
    }

    public class WmsRasterLayer : WebBasedLayer
    {
    }
}
