/*
 * Facility lists from ServiceFacilitySet attached to one trip header by id.
 */
namespace Core.Data.Contract.Entities
{
    public class TripHeaderServiceFacilitySet : ServiceFacilitySet
    {
        public int TripHeaderServiceFacilitySetId { get; set; }
        public int TripHeaderId { get; set; }
    }
}
