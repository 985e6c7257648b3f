/*
 * An entity row for one vehicle access equipment record. It describes boarding aids such as a low
 * floor, hoist, ramp and steps, the size of the access area, who it suits and whether staff help
 * is needed. Availability is a weekly pattern made of day values plus a start time, end time and
 * day offset. Each row belongs to one PTNetwork.
 */
namespace Core.Data.Contract.Entities
{
    /// <summary>
    /// Access equipment of a vehicle, keyed by Id within its network. All values are held as
    /// text, as in the exchange file.
    /// </summary>
    public class AccessVehicleEquipment
    {
        public int Id { get; set; }
        public string LowFloor { get; set; }
        public string Hoist { get; set; }
        public string HoistOperatingRadius { get; set; }
        public string Ramp { get; set; }
        public string RampBearingCapacity { get; set; }
        public string NumberOfSteps { get; set; }
        public string BoardingHeight { get; set; }
        public string GapToPlatform { get; set; }
        public string WidthOfAccessArea { get; set; }
        public string HeightOfAccessArea { get; set; }
        public string AutomaticDoors { get; set; }
        public string SuitableFor { get; set; }
        public string AssistanceNeeded { get; set; }
        public string AssistedBoardingLocation { get; set; }
        public string GuideDogsAllowed { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// The day values are strings, not the bool day flags of TripHeaderModel, so readers must
        /// interpret their content.
        /// </summary>
        public string Monday { get; set; }
        public string Tuesday { get; set; }
        public string Wednesday { get; set; }
        public string Thursday { get; set; }
        public string Friday { get; set; }
        public string Saturday { get; set; }
        public string Sunday { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string DayOffset { get; set; }
        /// <summary>
        /// This is the foreign key for PTNetwork. The virtual navigation property lets Entity
        /// Framework load it lazily when proxies are enabled.
        /// </summary>
        public int PTNetworkId { get; set; }
        public virtual PTNetwork PTNetwork { get; set; }
    }
}
