/*
 * Records a cost and a DbGeometry shape between two route stops of one route header, identified by
 * their RouteStop ids.
 */
using Microsoft.SqlServer.Types;
using System.Data.Entity.Spatial;

namespace Core.Data.Contract.Entities
{
    public class RouteStopDistance
    {
        public int RouteStopDistanceId { get; set; }
        public int OriginRouteStopId { get; set; }
        public int DestinationRouteStopId { get; set; }
        public int PTNetworkId { get; set; }
        public int RouteHeaderId { get; set; }
        public virtual RouteHeader RouteHeader { get; set; }
        public double Cost { get; set; }
        public virtual DbGeometry Shape { get; set; }
    }
}
