/*
 * Gives one stop's arrival and departure times on a trip header.
 */
namespace Core.Data.Contract.Entities
{
    public class TripTime
    {
        public int PTNetworkId { get; set; }
        public int TripTimeId { get; set; }
        public int? StopId { get; set; } 
        public int? TripHeaderId { get; set; }
        /// <summary>
        /// Times are nullable shorts, so a stored value cannot exceed 32767 and a missing time
        /// stays null.
        /// </summary>
        public short? DepartureTime { get; set; }
        public short? ArrivalTime { get; set; }
        public int VehicleType { get; set; }
        public virtual PTNetwork PTNetwork { get; set; }
        public virtual Stop Stop { get; set; }
        public virtual TripHeader TripHeader { get; set; }
        public int? StopAccessibilityId { get; set; }
    }
}
