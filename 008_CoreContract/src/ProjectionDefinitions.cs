/*
 * Spatial reference IDs for the map, with the WMS projection chosen from the current background
 * map setting.
 */
using WMSMapSetting = Core.Contract.Setting.WMSMapSetting;
using ThinkGeo.Core;

namespace Core.Contract
{
    public static class ProjectionDefinitions
    {
        public static int WmsProjectionId
        {
            get
            {
                // Reads the shared settings on each call: a CustomMap background gives 4326, and
                // any other map type gives 3857.
                return DefaultSettings.Settings.MapTypeSettings.BackgroundMapType == WMSMapSetting.MapType.CustomMap ? Wgs84 : GoogleBingProjectionId;
            }
        }

        public const int Wgs84 = 4326;

        public const int GoogleBingProjectionId = 3857;

        public const string GoogleBingProjectionString = "+proj=merc +a=6378137 +b=6378137 +lat_ts=0.0 +lon_0=0.0 +x_0=0.0 +y_0=0 +k=1.0 +units=m +nadgrids=@null +wktext  +no_defs";

        public static string GetEpsgString(int srid)
        {
            return Projection.GetProjStringByEpsgSrid(srid);
        }
    }
}
