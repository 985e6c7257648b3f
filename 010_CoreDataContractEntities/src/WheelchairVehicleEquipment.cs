namespace Core.Data.Contract.Entities
{
    /// <summary>
    /// Wheelchair equipment of a vehicle, keyed by Id within its network. Sizes and counts are
    /// held as text, as in the exchange file.
    /// </summary>
    public class WheelchairVehicleEquipment
    {
        public int Id { get; set; }
        public string SuitableFor { get; set; }
        public string BookingRequired { get; set; }
        public string Name { get; set; }
        public string NumberOfWheelChairAreas { get; set; }
        public string WidthOfAccessArea { get; set; }
        public string HeightOfAccessArea { get; set; }
        public string WheelchairTurningCircle { get; set; }
        public string BookingNumber { get; set; }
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
        public int PTNetworkId { get; set; }
        public virtual PTNetwork PTNetwork { get; set; }
    }
}
