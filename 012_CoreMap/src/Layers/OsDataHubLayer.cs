/*
 * Fetches XYZ raster tiles from a map tile endpoint and writes a text message on any tile it can't
 * show. GetImageUriCore builds each tile URL from LayerType, the zoom, x, y and MapKey. It throws
 * ArgumentException for zoom levels it rejects. DrawCore catches that exception and draws its
 * message on the tile; other failures show a generic message or, for an HTTP response, its status.
 */
using System;
using System.Collections.ObjectModel;
using System.Net;
using Core.Map.Extensions;
using ThinkGeo.Core;

namespace Core.Map.Layers
{
    internal class OsDataHubLayer : XyzTileLayer
    {
        private bool _isNotPremiumAccount;
        public Contract.Setting.WMSMapSetting.OsDataHubMapType MapType { get; set; } = Contract.Setting.WMSMapSetting.OsDataHubMapType.Road;
        /// <summary>
        /// URL path segment, e.g. MapType Road with projection 3857 gives "Road_3857".
        /// </summary>
        public string LayerType => $"{MapType}_{MapTypeProjection}";

        public int MapTypeProjection { get; set; } = 3857;

        public string MapKey { get; set; }

        /// <summary>
        /// Defaults to 256-pixel tiles in meters over the BingMaps maximum extent.
        /// </summary>
        public OsDataHubLayer() : this(256, GeographyUnit.Meter, MaxExtents.BingMaps)
        {
        }

        public OsDataHubLayer(int tileSize, GeographyUnit mapUnit, RectangleShape maxExtent) : base(tileSize, mapUnit, maxExtent)
        {
        }

        protected override Uri GetImageUriCore(int zoomLevel, long x, long y, float resolutionFactor)
        {
            // The exception message is the text DrawCore puts on the tile, so it should stay short
            // enough to read there.
            if (zoomLevel < 7)
            {
                throw new ArgumentException("Min Level is 7");
            }

            if (zoomLevel > 16 && _isNotPremiumAccount)
            {
                throw new ArgumentException("Premium Data");
            }

            return new Uri($@"https://api.os.uk/maps/raster/v1/zxy/{LayerType}/{zoomLevel}/{x}/{y}.jpg?key={MapKey}");
        }

        protected override void DrawCore(GeoCanvas canvas, Collection<SimpleCandidate> labelsInAllLayers)
        {
            try
            {
                base.DrawCore(canvas, labelsInAllLayers);
            }
            catch (ArgumentException exception)
            {
                canvas.DrawTextOnTile(exception.Message);
            }
            catch (Exception exception)
            {
                var messsage = "    Image    " + Environment.NewLine + "Not Available";
                if (exception is WebException webException)
                {
                    if (webException.Response is HttpWebResponse response)
                    {
                        // A 403 Forbidden is shown as "Premium Data"; any other status shows its
                        // enum name, e.g. "NotFound".
                        messsage = response.StatusCode == HttpStatusCode.Forbidden ? "Premium Data" : response.StatusCode.ToString();
                    }
                }

                canvas.DrawTextOnTile(messsage);
            }
        }
    }
}
