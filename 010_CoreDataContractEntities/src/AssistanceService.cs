namespace Core.Data.Contract.Entities
{
    /// <summary>
    /// Abstract base so service-level and trip-level assistance services share one column layout,
    /// each subclass adding its own key and owner id. All values are held as text, as in the
    /// exchange file.
    /// </summary>
    public abstract class AssistanceService
    {
        public string AssistanceServiceType { get; set; }
        public string AssistanceAvailability { get; set; }
        public string AccessibilityTrainedStaff { get; set; }
        public string Name { get; set; }
        public string Staffing { get; set; }
        public string AccessibilityTools { get; set; }
        public string Languages { get; set; }
        public string EmergencyServices { get; set; }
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
