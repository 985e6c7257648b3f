/*
 * A flat, read-only shape that joins a result's ids and total journey time with the origin's name
 * and coordinates and the destination's name, description and coordinates. Every origin and
 * destination field is nullable, so a row can leave either end out.
 */
namespace Core.Contract.Entities
{
    public class vwResultReport
    {
        public int ResultHeaderId { get; set; }
        public int ResultId { get; set; }
        public int? OriginId { get; set; }
        public string OriginName { get; set; }
        public double? OriginXCoord { get; set; }
        public double? OriginYCoord { get; set; }
        public int? DestinationId { get; set; }
        public string DestinationName { get; set; }
        public string DestinationDescription { get; set; }
        public double? DestinationXCoord { get; set; }
        public double? DestinationYCoord { get; set; }
        public double? TotalJourneyTime { get; set; }
    }
}
