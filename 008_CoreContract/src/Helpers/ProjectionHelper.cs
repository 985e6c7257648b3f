/*
 * Builds a ThinkGeo ProjectionConverter between the two projection ids held in ProjectionArgs, and
 * can map a projection id to a proj string.
 */
using ThinkGeo.Core;
using Core.Contract.Params;

namespace Core.Contract.Helpers
{
    public static class ProjectionHelper
    {
        public static ProjectionConverter GetProj4Projection(ProjectionArgs projectionArgs)
        {
            // DontNeedProjectionApply is true when the ids match or either is 0. So (27700, 4326)
            // gets a converter, while (4326, 4326) or (0, 4326) returns null, which callers must
            // handle.
            if (!projectionArgs.DontNeedProjectionApply())
            {
                return new ProjectionConverter(projectionArgs.InternalProjection, projectionArgs.ExternalProjection);
            }
            return null;
        }

        private static string GetEpsg(int projectionId)
        {
            switch (projectionId)
            {
                case 4326:
                    return Projection.GetWgs84ProjString();
                case 3857:
                    return "+proj=merc +a=6378137 +b=6378137 +lat_ts=0.0 +lon_0=0.0 +x_0=0.0 +y_0=0 +k=1.0 +units=m +nadgrids=@null +wktext  +no_defs";
                default:
                    return Projection.GetProjStringByEpsgSrid(projectionId);
            }
        }
    }
}
