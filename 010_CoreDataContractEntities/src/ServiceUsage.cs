/*
 * Counts how often one trip header is used in one result header; neither navigation property is
 * virtual.
 */
namespace Core.Data.Contract.Entities
{
    public class ServiceUsage
    {
        public int ServiceUsageId { get; set; }
        public int ResultHeaderId { get; set; }
        public ResultHeaderEntity ResultHeader { get; set; }
        public int TripHeaderId { get; set; }
        public TripHeader TripHeader { get; set; }
        public int Frequency { get; set; }
    }
}
