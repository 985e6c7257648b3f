/*
 * Manages the web background map behind a MapControl and keeps vector data and user graphics in
 * the projection that matches it. AddMapBackground first points every vector source at the right
 * projection, then AddBackground inserts an overlay built from the global map type settings at
 * index 0, swaps in that map type's zoom level set and keeps the old one in a static field.
 * RemoveBackground takes the overlay out, resets the unit to meters and restores the saved zoom
 * set. A factory switch builds Google, Bing, OpenStreetMap, OS Data Hub or custom WMS overlays and
 * layers, with tile caches keyed by type, optional proxies and request handlers that clamp the
 * BBOX parameter. ProjectSelectionAndHighlight reprojects selected, highlighted and drawn features
 * and markers with one ProjectionArgs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using Core.Contract;
using Core.Contract.Extensions;
using Core.Contract.Helpers;
using Core.Contract.Interfaces;
using Core.Contract.Params;
using Core.Contract.Sector;
using Core.Contract.Setting.WMSMapSetting;
using Core.Contract.Sources;
using Core.Map.Resources;
using PointMap;
using PointMap.Geometry;
using ThinkGeo.Core;

namespace Core.Map
{
    public class MapControlWmsHelper
    {
        /// <summary>
        /// Key under which the background overlay is stored in MapControl.Overlays. AddBackground,
        /// MoveWMSToBottom and RemoveBackground all find it by this name.
        /// </summary>
        public const string WMSMapsOverlay = "WMSMapsOverlay";

        /// <summary>
        /// Read again on each access, so changing the global settings between calls changes which
        /// provider the next factory call uses.
        /// </summary>
        static MapTypeSettings Settings => Contract.DefaultSettings.Settings.MapTypeSettings;
        private readonly MapControl _mapControl;
        private readonly int _projectProjection;

        /// <summary>
        /// Static, so every helper instance shares it. It holds the zoom level set saved by the
        /// latest AddBackground, and RemoveBackground restores that set on whichever control it is
        /// given.
        /// </summary>
        private static ZoomLevelSet _mapZoomLevelSet;

        public MapControlWmsHelper(MapControl mapControl, int projectProjection)
        {
            _mapControl = mapControl;
            _projectProjection = projectProjection;
        }

        public void ApplyProjectionToVectorSources()
        {
            ApplyProjectionToVectorSources(_mapControl, _projectProjection);
        }

        /// <summary>
        /// Handles each VectorSource layer that has an overlay with the same Id, where that overlay
        /// is a LayerOverlay with a non-empty Name. It takes the layer whose Id equals that Name,
        /// builds ProjectionArgs from that layer's internal projection, gives a converter to every
        /// sector feature source and to the source's own feature source, and then refreshes the
        /// overlay. First throws if no layer Id matches the overlay name. Vector sources without a
        /// matching overlay are skipped.
        /// </summary>
        public static void ApplyProjectionToVectorSources(MapControl mapControl, int projectProjection)
        {
            foreach (var vectorSource in mapControl.Layers.Where(x => x is VectorSource).Cast<VectorSource>())
            {
                if (vectorSource != null && mapControl.Overlays.Contains(vectorSource.Id))
                {
                    if (mapControl.Overlays[vectorSource.Id] is LayerOverlay layerOverlay && !string.IsNullOrEmpty(layerOverlay.Name))
                    {
                        var layer = mapControl.Layers.First(x => x.Id == layerOverlay.Name);
                        if (layerOverlay != null)
                        {
                            // The target projection comes from the static BackgroundEnabled flag:
                            // the WMS projection while a background is on, otherwise the project
                            // projection passed in.
                            var projArgs = new ProjectionArgs((layer as IProjectable).ProjectionArgs.InternalProjection, ProjectionArgs.BackgroundEnabled ? ProjectionDefinitions.WmsProjectionId : projectProjection);
                            if (vectorSource is IFilterable filterable && filterable.HasSectors)
                            {
                                foreach (var featureSource in filterable.Sectors.Where(s=>s?.FeatureLayer?.FeatureSource!=null).Select(s => s.FeatureLayer.FeatureSource))
                                {
                                    ApplyProjectionOnFeatureSource(projArgs, featureSource);
                                }
                            }

                            if (vectorSource?.FeatureLayer?.FeatureSource != null)
                            {
                                ApplyProjectionOnFeatureSource(projArgs, vectorSource.FeatureLayer.FeatureSource);
                            }
                            mapControl.Refresh(layerOverlay);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Always replaces the converter on the feature source. If GetProj4Projection returns null,
        /// the source ends up with no converter. A non-null converter is opened before it is
        /// assigned.
        /// </summary>
        private static void ApplyProjectionOnFeatureSource(ProjectionArgs projectionArgs, FeatureSource featureSource)
        {
            ProjectionConverter proj4 = null;

            proj4 = ProjectionHelper.GetProj4Projection(projectionArgs);

            if (proj4 != null)
                proj4.Open();

            featureSource.ProjectionConverter = proj4;
        }

        /// <summary>
        /// Selection and highlight are projected into locals first, then drawn features and markers
        /// are projected in place, and only after that is each collection written back and
        /// refreshed.
        /// </summary>
        public void ProjectSelectionAndHighlight(ProjectionArgs args)
        {
            var autohighlightFeatures = _mapControl.SelectedFeatures.Project(args);

            var autoHighlightedFeatures = _mapControl.HighlightedFeatures.Project(args);

            ProjectDrawnFeatures(args);
            ProjectMarkers(args);

            _mapControl.SelectedFeatures = autohighlightFeatures;
            _mapControl.RefreshSelection();

            _mapControl.HighlightedFeatures = autoHighlightedFeatures;
            _mapControl.RefreshHighlight();

            _mapControl.UpdateDrawnFeatures();
        }

        /// <summary>
        /// Returns early when the key already exists, so repeated calls neither stack backgrounds
        /// nor overwrite the saved zoom set. Index 0 places the background beneath the other
        /// overlays. With MapType.None, GetWMSOverlay returns null and null is passed to Insert.
        /// </summary>
        public void AddBackground()
        {
            if (_mapControl.Overlays.Contains(WMSMapsOverlay))
                return;

            var overlay = GetWMSOverlay();

            _mapControl.Overlays.Insert(0, WMSMapsOverlay, overlay);

            // The clone is taken before the set is replaced, so RemoveBackground can put the
            // control's own zoom levels back.
            _mapZoomLevelSet = _mapControl.ZoomLevelSet.Clone();
            _mapControl.ZoomLevelSet = Contract.DefaultSettings.Settings.MapTypeSettings.SelectedMapType.ZoomLevelSet;

            // Only a custom map changes the map unit. For every other type the current unit is
            // kept.
            if (Contract.DefaultSettings.Settings.MapTypeSettings.BackgroundMapType == MapType.CustomMap)
                _mapControl.MapUnit = Contract.DefaultSettings.Settings.MapTypeSettings.CustomMapSetting.GeographyUnit;
        }

        /// <summary>
        /// Chooses a factory by BackgroundMapType. None returns null, and any value not listed
        /// throws.
        /// </summary>
        public static Overlay GetWMSOverlay()
        {
            switch (Contract.DefaultSettings.Settings.MapTypeSettings.BackgroundMapType)
            {
                case MapType.None:
                    return null;
                case MapType.GoogleMap:
                    return GetGoogleMapsOverlay();
                case MapType.BingMap:
                    return GetBingMapsOverlay();
                case MapType.OpenStreetMap:
                    return GetOpenStreetMapOverlay();
                case MapType.CustomMap:
                    return GetCustomMapsOverlay();
                case MapType.OsDataHub:
                    return GetOsDataHubMapOverlay();
                default:
                    throw new Exception(string.Format("Create a map overlay for {0}", Contract.DefaultSettings.Settings.MapTypeSettings.BackgroundMapType));
            }
        }

        /// <summary>
        /// Layer variant of GetWMSOverlay. CustomMap has no case here, so it reaches the default
        /// and throws. The proxy is decided by the selected map type's flag, while the overlay
        /// factories check each provider's own setting.
        /// </summary>
        public static WebBasedLayer GetWMSLayer()
        {
            WebBasedLayer layer;

            switch (Contract.DefaultSettings.Settings.MapTypeSettings.BackgroundMapType)
            {
                case MapType.None:
                    return null;
                case MapType.GoogleMap:
                    layer = GetGoogleMapsLayer();
                    break;
                case MapType.BingMap:
                    layer = GetBingMapsLayer();
                    break;
                case MapType.OpenStreetMap:
                    layer = GetOpenStreetMapLayer();
                    break;
                case MapType.OsDataHub:
                    layer = GetOsDataHubMapLayer();
                    break;
                default:
                    throw new Exception(string.Format("Create a map overlay for {0}", Contract.DefaultSettings.Settings.MapTypeSettings.BackgroundMapType));
            }

            if (Settings.SelectedMapType.WebProxyEnabled)
            {
                // The existing proxy stays when CreateWebProxy yields null.
                layer.WebProxy = CreateWebProxy() ?? layer.WebProxy;
            }

            return layer;
        }

        private static Overlay GetGoogleMapsOverlay()
        {
            var googleMapsOverlay = new GoogleMapsOverlay
            {
                MapType = Settings.GoogleMapSetting.MapType,
                ClientId = Settings.GoogleMapSetting.ClientId,
                PrivateKey = Settings.GoogleMapSetting.MapKey
            };

            // The cache id is the type name plus the map type, so tiles of different Google map
            // types get separate cache ids.
            googleMapsOverlay.TileCache = MapCache.CacheInitiate(WMSOverlayCacheId(googleMapsOverlay));

            if (Settings.GoogleMapSetting.WebProxyEnabled)
                googleMapsOverlay.WebProxy = CreateWebProxy() ?? googleMapsOverlay.WebProxy;
            // The handler applies default credentials when a proxy is set and clamps the BBOX
            // before the request is sent.
            googleMapsOverlay.SendingWebRequest += LayerSendingWebRequest;
            return googleMapsOverlay;
        }

        private static GoogleMapsLayer GetGoogleMapsLayer()
        {
            var googleMapsLayer = new GoogleMapsLayer
            {
                MapType = Settings.GoogleMapSetting.MapType,
                ClientId = Settings.GoogleMapSetting.ClientId,
                PrivateKey = Settings.GoogleMapSetting.MapKey
            };
            googleMapsLayer.SendingWebRequest += LayerSendingWebRequest;
            return googleMapsLayer;
        }

        private static Overlay GetBingMapsOverlay()
        {
            // Small tiles are requested, and setting the logo opacity to 0 makes the logo
            // invisible.
            var bingMapsOverlay = new BingMapsOverlay(Settings.BingMapSetting.MapKey)
            {
                MapType = Settings.BingMapSetting.MapType,
                TileSizeMode = TileSizeMode.Small,
                Logo = {Opacity = 0}
            };
            bingMapsOverlay.TileCache = MapCache.CacheInitiate(WMSOverlayCacheId(bingMapsOverlay));
            if (Settings.BingMapSetting.WebProxyEnabled)
                bingMapsOverlay.WebProxy = CreateWebProxy() ?? bingMapsOverlay.WebProxy;
            bingMapsOverlay.SendingWebRequest += LayerSendingWebRequest;
            return bingMapsOverlay;
        }

        /// <summary>
        /// Unlike the overlay, this layer gets no cache, no proxy and no request handler.
        /// </summary>
        private static BingMapsLayer GetBingMapsLayer()
        {
            return new BingMapsLayer(Settings.BingMapSetting.MapKey)
            {
                MapType = Settings.BingMapSetting.MapType,
                Logo = { Opacity = 0 }
            };
        }

        private static Overlay GetCustomMapsOverlay()
        {
            // The Uri constructor throws if CustomUri is empty or malformed. Each key/value pair
            // from the settings becomes a WMS request parameter.
            var wmsOverlay = new WmsOverlay { ServerUri = new Uri(Settings.CustomMapSetting.CustomUri) };

            foreach (var parameter in Settings.CustomMapSetting.GetParameters())
                wmsOverlay.Parameters.Add(parameter.Key, parameter.Value);

            // Both handlers run in subscription order. The second one sees the request already
            // rebuilt by the first, so its clamp finds values in range, and it adds default
            // credentials when a proxy is present.
            wmsOverlay.SendingWebRequest += Backlayer_SendingWebRequest;
            wmsOverlay.SendingWebRequest += LayerSendingWebRequest;

            if (Settings.CustomMapSetting.WebProxyEnabled)
                wmsOverlay.WebProxy = CreateWebProxy() ?? wmsOverlay.WebProxy;

            return wmsOverlay;
        }

        private static WmsRasterLayer GetCustomMapsLayer()
        {
            return new WmsRasterLayer();
        }

        private static Overlay GetOpenStreetMapOverlay()
        {
            // Uses the fixed cache id "OpenStreetMap", the same id that GetOpenStreetMapLayer
            // uses.
            var mapOverlay = new OpenStreetMapOverlay
            {
                Name = "OpenStreetMap",
                TileCache = MapCache.CacheInitiate("OpenStreetMap"),
                DrawingExceptionMode = DrawingExceptionMode.DrawException,
                UserAgent = Settings.OpenStreetMapSetting.UserAgent
            };

            if (Settings.OpenStreetMapSetting.WebProxyEnabled)
                mapOverlay.WebProxy = CreateWebProxy() ?? mapOverlay.WebProxy;
            return mapOverlay;
        }

        private static OpenStreetMapLayer GetOpenStreetMapLayer()
        {
            var layer = new OpenStreetMapLayer(Settings.OpenStreetMapSetting.UserAgent);
            layer.TileCache = MapCache.CacheInitiate("OpenStreetMap");
            layer.Open();
            return layer;
        }

        private static Overlay GetOsDataHubMapOverlay()
        {
            // The layer is already opened by GetOsDataHubMapLayer. The proxy is set afterwards,
            // and the layer is wrapped in a LayerOverlay of its own.
            var wmtsLayer = GetOsDataHubMapLayer();

            if (Settings.OsDataHubMapSetting.WebProxyEnabled)
                wmtsLayer.WebProxy = CreateWebProxy() ?? wmtsLayer.WebProxy;

            var layerOverlay = new LayerOverlay(new List<Layer>() { wmtsLayer });
            return layerOverlay;
        }

        private static Layers.OsDataHubLayer GetOsDataHubMapLayer()
        {
            var osDataHubMapLayer = new Layers.OsDataHubLayer
            {
                MapType = Settings.OsDataHubMapSetting.MapType,
                MapTypeProjection = Settings.OsDataHubMapSetting.Projection,
                MapKey = Settings.OsDataHubMapSetting.MapKey
            };
            // The cache id includes the map type, so each OS Data Hub map type has its own id.
            osDataHubMapLayer.TileCache = MapCache.CacheInitiate("OsDataHub_" + Settings.OsDataHubMapSetting.MapType);
            osDataHubMapLayer.Open();
            return osDataHubMapLayer;
        }

        /// <summary>
        /// Builds the id from the runtime type name, with the MapType appended only for Google and
        /// Bing overlays. Any other overlay gets just its type name.
        /// </summary>
        private static string WMSOverlayCacheId(TileOverlay tileOverlay)
        {
            var id = tileOverlay.GetType().Name;

            if (tileOverlay is GoogleMapsOverlay googleOverlay)
                id += googleOverlay.MapType;

            if (tileOverlay is BingMapsOverlay bingOverlay)
                id += bingOverlay.MapType;

            return id;
        }

        /// <summary>
        /// Rebuilds the request URL. It strips the leading "?", appends the map key, and shifts
        /// TileMatrix by 7, so "EPSG:3857:3" becomes "EPSG:3857:10". The Replace only matches when
        /// TileMatrix has "&amp;" on both sides, so a TileMatrix that is the first parameter stays
        /// unshifted. int.Parse throws on a non-numeric level. The new request is created from the
        /// URI alone.
        /// </summary>
        private static void WmtsLayer_SendingWebRequest(object sender, SendingWebRequestEventArgs e)
        {
            var uriBuilder = new UriBuilder(e.WebRequest.RequestUri.AbsoluteUri);
            var query = uriBuilder.Query.Replace("?", "") + "&key=" + Settings.OsDataHubMapSetting.MapKey;

            //We add the custom zoom level because the tile matrix always start from 7 for each zoom level in BNG projection (every matrix is 2^zoom times of top matrix) .
            var tileMatrix = System.Web.HttpUtility.ParseQueryString(query).Get("TileMatrix");
            if (tileMatrix != null)
            {
                const int tileMatrixOffset = 7;
                int tileMatrixIndex = int.Parse(tileMatrix.Replace("EPSG:3857:", "")) + tileMatrixOffset;
                query = query.Replace("&TileMatrix=" + tileMatrix + "&", string.Format("&TileMatrix=EPSG:3857:{0}&", tileMatrixIndex));
            }

            uriBuilder.Query = query;
            e.WebRequest = WebRequest.Create(uriBuilder.Uri);
        }

        public void MoveWMSToBottom()
        {
            MoveWMSToBottom(_mapControl);
        }

        /// <summary>
        /// Does nothing when there is no background overlay.
        /// </summary>
        public static void MoveWMSToBottom(MapControl mapControl)
        {
            if (mapControl.Overlays.Contains(WMSMapsOverlay))
                mapControl.Overlays.MoveToBottom(WMSMapsOverlay);
        }

        public void RemoveBackground()
        {
            RemoveBackground(_mapControl);
        }

        /// <summary>
        /// Resets the unit to Meter even when there was no background. The zoom set is restored
        /// only if some AddBackground saved one. The field is not cleared here, so a later call
        /// restores that same set again.
        /// </summary>
        public static void RemoveBackground(MapControl mapControl)
        {
            if (mapControl.Overlays.Contains(WMSMapsOverlay))
                mapControl.Overlays.Remove(WMSMapsOverlay);

            if (mapControl.MapUnit != GeographyUnit.Meter)
                mapControl.MapUnit = GeographyUnit.Meter;

            if (_mapZoomLevelSet != null)
                mapControl.ZoomLevelSet = _mapZoomLevelSet;
        }

        /// <summary>
        /// Does nothing on a control with no overlays at all. Projection is applied before the
        /// background is added, so vector data already matches the background's projection.
        /// </summary>
        public void AddMapBackground()
        {
            if (!_mapControl.Overlays.Any())
                return;

            ApplyProjectionToVectorSources();
            AddBackground();
        }

        /// <summary>
        /// Reads the selected map type's proxy settings, not the provider-specific ones. Port 0
        /// uses the WebProxy(string, bool) constructor with local bypass on. Any other port uses
        /// host plus port. Explicit credentials are set only when both username and password are
        /// non-empty; otherwise default credentials are used. Every path that does not throw
        /// returns a new proxy.
        /// </summary>
        private static WebProxy CreateWebProxy()
        {
            var settings = Contract.DefaultSettings.Settings.MapTypeSettings.SelectedMapType;
            var uri = settings.WebProxy;
            var port = settings.Port;

            #region check parameters

            WebProxy retVal = null;

            if (!string.IsNullOrEmpty(settings.Username) && !string.IsNullOrEmpty(settings.Password))
            {
                retVal = port == 0 ?
                    new WebProxy(uri, true)
                    {
                        Credentials = new NetworkCredential(settings.Username, settings.Password),
                        UseDefaultCredentials = false
                    }
                    :
                    new WebProxy(uri, port)
                    {
                        Credentials = new NetworkCredential(settings.Username, settings.Password),
                        UseDefaultCredentials = false
                    };
            }
            else
            {
                retVal = port == 0 ?
                    new WebProxy(uri, true)
                    {
                        UseDefaultCredentials = true
                    }
                    :
                    new WebProxy(uri, port) { UseDefaultCredentials = true };
            }

            return retVal;

            #endregion
        }

        /// <summary>
        /// Finds the BBOX value from "BBOX=" up to the next "&amp;" or the end of the URL and
        /// clamps it to the allowed ranges. Only the maxima are capped and only the minima are
        /// raised. With BBOX=-200,-90,10,50 the result is -180,-85.0511287798,10,50. Values that
        /// are not numbers make double.Parse throw. A list without exactly four parts leaves the
        /// request unchanged.
        /// </summary>
        private static void LayerSendingWebRequest(object sender, SendingWebRequestEventArgs e)
        {
            if (e.WebRequest.Proxy != null)
            {
                e.WebRequest.Credentials = CredentialCache.DefaultCredentials;
            }
            var requestUri = e.WebRequest.RequestUri.ToString();
            if (requestUri.Contains("BBOX"))
            {
                int startIndex = requestUri.IndexOf("BBOX=") + 5;
                int endIndex = requestUri.IndexOf("&", startIndex);
                if (endIndex < 0)
                    endIndex = requestUri.Length;

                const double maxLon = 180;
                const double minLon = -180;
                const double maxLat = 85.0511287798;
                const double minLat = -85.0511287798;

                var bboxText = requestUri.Substring(startIndex, endIndex - startIndex);
                var bboxes = bboxText.Split(',');

                if (bboxes.Length == 4)
                {
                    var maxx = double.Parse(bboxes[2], CultureInfo.InvariantCulture);
                    var minx = double.Parse(bboxes[0], CultureInfo.InvariantCulture);
                    var maxy = double.Parse(bboxes[3], CultureInfo.InvariantCulture);
                    var miny = double.Parse(bboxes[1], CultureInfo.InvariantCulture);

                    maxx = maxx > maxLon ? maxLon : maxx;
                    minx = minx < minLon ? minLon : minx;
                    maxy = maxy > maxLat ? maxLat : maxy;
                    miny = miny < minLat ? minLat : miny;

                    // Doubles are written with the invariant culture, so the list keeps its
                    // comma separators.
                    var newBBoxText = minx.ToString(CultureInfo.InvariantCulture) + "," + miny.ToString(CultureInfo.InvariantCulture) + "," + maxx.ToString(CultureInfo.InvariantCulture) + "," + maxy.ToString(CultureInfo.InvariantCulture);

                    // Replace acts on the whole URL string, so every occurrence of the old BBOX
                    // text is rewritten.
                    var newRequestUri = requestUri.Replace(bboxText, newBBoxText);

                    // A new request is needed to change the URI. Proxy and credentials are copied
                    // over so the earlier credential setting is kept.
                    var newRequest = WebRequest.Create(newRequestUri);
                    newRequest.Proxy = e.WebRequest.Proxy;
                    newRequest.Credentials = e.WebRequest.Credentials;
                    e.WebRequest = newRequest;
                }
            }
        }

        /// <summary>
        /// Applies the same BBOX clamping as LayerSendingWebRequest but leaves credentials alone.
        /// </summary>
        private static void Backlayer_SendingWebRequest(object sender, SendingWebRequestEventArgs e)
        {
            var requestUri = e.WebRequest.RequestUri.ToString();
            if (requestUri.Contains("BBOX"))
            {
                int startIndex = requestUri.IndexOf("BBOX=") + 5;
                int endIndex = requestUri.IndexOf("&", startIndex);
                if (endIndex < 0)
                    endIndex = requestUri.Length;

                const double maxLon = 180;
                const double minLon = -180;
                const double maxLat = 85.0511287798;
                const double minLat = -85.0511287798;

                var bboxText = requestUri.Substring(startIndex, endIndex - startIndex);
                var bboxes = bboxText.Split(',');

                if (bboxes.Length == 4)
                {
                    var maxx = double.Parse(bboxes[2], CultureInfo.InvariantCulture);
                    var minx = double.Parse(bboxes[0], CultureInfo.InvariantCulture);
                    var maxy = double.Parse(bboxes[3], CultureInfo.InvariantCulture);
                    var miny = double.Parse(bboxes[1], CultureInfo.InvariantCulture);

                    maxx = maxx > maxLon ? maxLon : maxx;
                    minx = minx < minLon ? minLon : minx;
                    maxy = maxy > maxLat ? maxLat : maxy;
                    miny = miny < minLat ? minLat : miny;

                    var newBBoxText = minx.ToString(CultureInfo.InvariantCulture) + "," + miny.ToString(CultureInfo.InvariantCulture) + "," + maxx.ToString(CultureInfo.InvariantCulture) + "," + maxy.ToString(CultureInfo.InvariantCulture);

                    var newRequestUri = requestUri.Replace(bboxText, newBBoxText);

                    var newRequest = WebRequest.Create(newRequestUri);
                    newRequest.Proxy = e.WebRequest.Proxy;
                    newRequest.Credentials = e.WebRequest.Credentials;
                    e.WebRequest = newRequest;
                }
            }
        }

        /// <summary>
        /// Empties the edit layer and refills it with the projected drawn features, in the order
        /// the projection returns them.
        /// </summary>
        private void ProjectDrawnFeatures(ProjectionArgs args)
        {
            _mapControl.EditOverlay.EditShapesLayer.InternalFeatures.Clear();
            var drawnFeaturesProjected = _mapControl.DrawnFeatures.Project(args);
            foreach (Feature feature in drawnFeaturesProjected)
            {
                _mapControl.EditOverlay.EditShapesLayer.InternalFeatures.Add(feature);
            }
        }

        /// <summary>
        /// Projects each marker position and builds a marker from it. The new positions are then
        /// written back by index into the existing markers, so the projected list must keep the
        /// marker order. The marker objects themselves stay in place.
        /// </summary>
        private void ProjectMarkers(ProjectionArgs args)
        {
            if (_mapControl.SimpleMarkerOverlay != null)
            {
                var list = _mapControl.SimpleMarkerOverlay.Markers
                    .Select(marker => new PrivoraPoint(marker.Position.X, marker.Position.Y).ProjectUsingDotSpatial(args))
                    .Select(point => MapControl.GetMarker(point.XCoord, point.YCoord))
                    .ToList();

                var count = 0;
                foreach (var marker in list)
                {
                    _mapControl.SimpleMarkerOverlay.Markers[count++].Position = new System.Windows.Point(marker.Position.X, marker.Position.Y);
                }
            }
        }
    }
}
