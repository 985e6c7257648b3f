using System.Windows.Media;
using Core.Contract.Params;
using PointMap.Geometry;
using ThinkGeo.Core;

namespace Core.Contract.Extensions
{
    /// <summary>
    /// Extensions the map control uses for points, colours and layers.
    /// </summary>
    public static class MapExtensions
    {
        /// <summary>
        /// Named after the DotSpatial library, which no registry here serves; the point goes
        /// through the same ProjNET converter as Project.
        /// </summary>
        public static PrivoraPoint ProjectUsingDotSpatial(this PrivoraPoint point, ProjectionArgs projectionArgs)
        {
            return point.Project(projectionArgs);
        }

        public static GeoColor ToGeoColor(this Color color)
        {
            return new GeoColor(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// Closes the layer and the projection converter its source was given (for the web
        /// background), so a later Open starts from a closed converter.
        /// </summary>
        public static void CloseWms(this FeatureLayer featureLayer)
        {
            featureLayer.Close();
            if (featureLayer.FeatureSource?.ProjectionConverter != null && featureLayer.FeatureSource.ProjectionConverter.IsOpen)
                featureLayer.FeatureSource.ProjectionConverter.Close();
        }
    }
}
