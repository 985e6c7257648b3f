namespace Core.Data.Contract.Entities
{
    /// <summary>
    /// Accessibility of a stop, keyed by Id within its network; TripTime points to it by
    /// StopAccessibilityId. All values are held as text, as in the exchange file.
    /// </summary>
    public class StopAccessibility
    {
        public int Id { get; set; }
        public string MobilityImpairedAccess { get; set; }
        public string ServicesAtStopAreNormallyAccessible { get; set; }
        public string Note { get; set; }
        public string WheelchairAccess { get; set; }
        public string StepFreeAccess { get; set; }
        public string EscalatorFreeAccess { get; set; }
        public string LiftFreeAccess { get; set; }
        public string AudibleSignalsAvailable { get; set; }
        public string VisualSignsAvailable { get; set; }
        public string OperatorRef { get; set; }
        public string InfoUrl { get; set; }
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
