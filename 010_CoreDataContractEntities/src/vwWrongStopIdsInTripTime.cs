/*
 * Has the same columns as TripTime but no navigation properties, and VehicleType here is a string
 * rather than an int.
 */
namespace Core.Data.Contract.Entities
{
    public class vwWrongStopIdsInTripTime
    {
        public int PTNetworkId { get; set; }
        public int TripTimeId { get; set; }
        public int? StopId { get; set; }
        public int? TripHeaderId { get; set; }
        public short? DepartureTime { get; set; }
        public short? ArrivalTime { get; set; }
        public string VehicleType { get; set; }
    }
}
