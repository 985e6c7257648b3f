/*
 * Abstract base for facility lists stored as strings per PTNetwork; the subclass below adds its
 * own key and a service id, and trip-header sets derive from the same base.
 */
namespace Core.Data.Contract.Entities
{
    public abstract class ServiceFacilitySet
    {
        public string CateringFacilityList { get; set; }
        public string FareClasses { get; set; }
        public string NuisanceFacilityList { get; set; }
        public string PassengerCommsFacilityList { get; set; }
        public string SanitaryFacilityList { get; set; }
        public string AccommodationFacilityList { get; set; }
        public string LuggageCarriageFacilityList { get; set; }
        public string ReservationFacilityList { get; set; }
        public int PTNetworkId { get; set; }
        public virtual PTNetwork PTNetwork { get; set; }
    }

    public class ServiceServiceFacilitySet : ServiceFacilitySet
    {
        public int ServiceServiceFacilitySetId { get; set; }
        public int ServiceId { get; set; }
    }
}
