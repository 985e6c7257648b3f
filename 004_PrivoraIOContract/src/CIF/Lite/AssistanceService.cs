/*
 * Flattens a Contract.AssistanceService into a serializable string record. It copies the
 * descriptive fields, turns each weekday flag of operatingDays into "1" or "0", and lifts the
 * availability timeband into StartTime, EndTime and DayOffset.
 */
using System;

namespace Privora.IO.Contract.CIF.Lite
{
    [Serializable]
    public class AssistanceService
    {
        /// <summary>
        /// Lets serializers create an empty instance and fill the properties afterwards.
        /// </summary>
        public AssistanceService()
        {

        }
        public string AssistanceServiceType { get; set; }
        public string AssistanceAvailability { get; set; }
        public string AccessibilityTrainedStaff { get; set; }
        /// <summary>
        /// A string here, unlike the integer Id of the vehicle equipment record; the copying
        /// constructor does not assign it, so it stays null unless set afterwards.
        /// </summary>
        public string Id { get; set; }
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

        public AssistanceService(Contract.AssistanceService assistanceService, DaysOfWeek operatingDays)
        {
            AssistanceServiceType = assistanceService.AssistanceServiceType;
            AssistanceAvailability = assistanceService.AssistanceAvailability;
            AccessibilityTrainedStaff = assistanceService.AccessibilityTrainedStaff;
            Name = assistanceService.Name;
            Staffing = assistanceService.Staffing;
            AccessibilityTools = assistanceService.AccessibilityTools;
            Languages = assistanceService.Languages;
            EmergencyServices = assistanceService.EmergencyServices;

            // Example: operatingDays of Saturday | Sunday yields "0" for Monday to Friday and "1"
            // for Saturday and Sunday.
            Monday = operatingDays.HasFlag(DaysOfWeek.Monday) ? "1" : "0";
            Tuesday = operatingDays.HasFlag(DaysOfWeek.Tuesday) ? "1" : "0";
            Wednesday = operatingDays.HasFlag(DaysOfWeek.Wednesday) ? "1" : "0";
            Thursday = operatingDays.HasFlag(DaysOfWeek.Thursday) ? "1" : "0";
            Friday = operatingDays.HasFlag(DaysOfWeek.Friday) ? "1" : "0";
            Saturday = operatingDays.HasFlag(DaysOfWeek.Saturday) ? "1" : "0";
            Sunday = operatingDays.HasFlag(DaysOfWeek.Sunday) ? "1" : "0";
            // If Availability or Timeband is missing, the three time fields remain null.
            StartTime = assistanceService.Availability?.Timeband?.StartTime;
            EndTime = assistanceService.Availability?.Timeband?.EndTime;
            DayOffset = assistanceService.Availability?.Timeband?.DayOffset;
        }
    }
}
