/*
 * Holds fields shared by service rows: network and service ids, number, operator, notes, an int
 * vehicle type and a suspend flag.
 */
namespace Core.Data.Contract.Entities
{
    public class ServiceBase
    {
        public int PTNetworkId { get; set; }
        public int ServiceId { get; set; }
        public string Number { get; set; }
        public string OperatorId { get; set; }
        public string OperatorLegalName { get; set; } 
        public string Notes { get; set; }
        public int VehicleType { get; set; }
        public bool Suspend { get; set; }
        public virtual PTNetwork PTNetwork { get; set; }
    }
}
