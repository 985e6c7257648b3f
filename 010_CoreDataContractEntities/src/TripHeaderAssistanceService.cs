/*
 * Ties an AssistanceService to one trip header through its own key.
 */
namespace Core.Data.Contract.Entities
{
    public class TripHeaderAssistanceService : AssistanceService
    {
        public int TripHeaderAssistanceServiceId { get; set; }
        public int TripHeaderId { get; set; }
    }
}
