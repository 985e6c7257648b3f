/*
 * Holds one network's vehicle passenger-information equipment as text fields, with a column per
 * weekday and a start, end and day-offset window, tied to its network through PTNetworkId.
 */
namespace Core.Data.Contract.Entities
{
    /// <summary>
    /// Passenger information equipment of a vehicle, keyed by Id within its network.
    /// </summary>
    public class VehiclePassengerInfoEquipment
    {
        public int Id { get; set; }
        public string PassengerInfo { get; set; }
        public string AccessibilityInfo { get; set; }
        public string Name { get; set; }
        public string Monday { get; set; }
        public string Tuesday { get; set; }
        public string Wednesday { get; set; }
        public string Thursday { get; set; }
        public string Friday { get; set; }
        public string Saturday { get; set; }
        public string Sunday { get; set; }
        /// <summary>
        /// StartTime, EndTime and DayOffset are plain strings; nothing in this class parses or
        /// checks them.
        /// </summary>
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string DayOffset { get; set; }
        /// <summary>
        /// PTNetworkId is the key value behind the PTNetwork navigation below.
        /// </summary>
        public int PTNetworkId { get; set; }
        public virtual PTNetwork PTNetwork { get; set; }
    }
}
