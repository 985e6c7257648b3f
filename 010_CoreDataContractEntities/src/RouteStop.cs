/*
 * Places a stop on a route header at the position given by StopSequence; all three of these ids
 * are nullable, so a row may lack any of those links.
 */
namespace Core.Data.Contract.Entities
{
    public class RouteStop
    {
        public int PTNetworkId { get; set; }
        public int RouteStopId { get; set; }
        public int? RouteHeaderId { get; set; }
        public int? StopId { get; set; }
        public int? StopSequence { get; set; }

        public virtual PTNetwork PTNetwork { get; set; }
        public virtual RouteHeader RouteHeader { get; set; }
        public virtual Stop Stop { get; set; }
    }
}
