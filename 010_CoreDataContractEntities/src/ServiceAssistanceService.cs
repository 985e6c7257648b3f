/*
 * Links an AccessibilityService entry to a service through ServiceId, with its own id.
 */
namespace Core.Data.Contract.Entities
{
    public class ServiceAssistanceService : AssistanceService
    {
        public int ServiceAssistanceServiceId { get; set; }

        public int ServiceId { get; set; }
    }
}
