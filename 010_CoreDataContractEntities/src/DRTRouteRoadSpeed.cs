/*
 * Holds a car speed and a reverse car speed for one road type on one demand-responsive route. The
 * row is found by network, route and speed ids and points to both RoadType and DRTRoute.
 */
using System.ComponentModel.DataAnnotations;

namespace Core.Data.Contract.Entities
{
    public class DRTRouteRoadSpeed
    {
        public int PTNetworkId { get; set; }

        public int DRTRouteId { get; set; }

        public int DRTRouteSpeedId { get; set; }

        public int RoadTypeId { get; set; }

        public int RoadTypeCode { get; set; }

        public double CarSpeed { get; set; }

        public double ReverseCarSpeed { get; set; }

        public virtual RoadType RoadType { get; set; }
        public virtual DRTRoute DRTRoute { get; set; }
    }
}
