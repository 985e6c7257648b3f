/*
 * Holds the internal and external projection ids used to decide whether coordinates need
 * reprojecting.
 */
using System;

namespace Core.Contract.Params
{
    [Serializable]
    public class ProjectionArgs
    {
        /// <summary>
        /// Static, so one value is shared by every instance.
        /// </summary>
        public static bool BackgroundEnabled { get; set; }
        public int InternalProjection { get; set; }
        public int ExternalProjection { get; set; }
        public bool IgnoreBackGround { get; set; }

        public ProjectionArgs(int internalProjeciton, int externalProjection)
        {
            InternalProjection = internalProjeciton;
            ExternalProjection = externalProjection;
            IgnoreBackGround = false;
        }

        public bool DontNeedProjectionApply()
        {
            // Example: (4326, 4326) and (27700, 0) both return true and need no projection.
            // (27700, 4326) returns false.
            var overall = InternalProjection == ExternalProjection || InternalProjection == 0 || ExternalProjection == 0;
            return overall;
        }
    }
}
