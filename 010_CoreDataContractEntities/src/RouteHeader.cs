/*
 * Describes one route in a PTNetwork: optional service and direction ids, a code, a stop count and
 * a suspend flag, plus its route stops and stop-to-stop distances.
 */
using System.Collections.Generic;

namespace Core.Data.Contract.Entities
{
    public class RouteHeader
    {
        /// <summary>
        /// Both collections start empty, so stops and distances can be added to a new header
        /// directly.
        /// </summary>
        public RouteHeader()
        {
            RouteStops = new List<RouteStop>();
            RouteStopDistances = new List<RouteStopDistance>();
        }
        public int PTNetworkId { get; set; }
        public int RouteHeaderId { get; set; }
        public int? ServiceId { get; set; }
        public int? RouteDirectionId { get; set; }
        public string Code { get; set; }
        public int? NumberOfStops { get; set; }
        public string Description { get; set; }
        public bool Suspend { get; set; }
        public virtual RouteDirection RouteDirection { get; set; }
        public virtual ICollection<RouteStop> RouteStops { get; set; }
        public virtual ICollection<RouteStopDistance> RouteStopDistances { get; set; }
        public virtual PTNetwork PTNetwork { get; set; }
    }
}
