/*
 * Names a route direction within a PTNetwork and collects its route headers; the list starts empty
 * for new instances.
 */
using System.Collections.Generic;

namespace Core.Data.Contract.Entities
{
    public class RouteDirection
    {
        public RouteDirection()
        {
            RouteHeaders = new List<RouteHeader>();
        }
        public int PTNetworkId { get; set; }
        public int RouteDirectionId { get; set; }
        public string Name { get; set; }
        public virtual PTNetwork PTNetwork { get; set; }
        public virtual ICollection<RouteHeader> RouteHeaders { get; set; }
    }
}
