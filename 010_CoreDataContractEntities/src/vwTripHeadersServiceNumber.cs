/*
 * Pairs a trip header of a network with a service Number string.
 */
namespace Core.Data.Contract.Entities
{
    public class vwTripHeadersServiceNumber
    {
        public int PTNetworkId { get; set; }
        public int TripHeaderId { get; set; }
        public string Number { get; set; }
    }
}
