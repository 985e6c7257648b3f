/*
 * Reduced stop row carrying only network id, stop id and code.
 */
namespace Core.Data.Contract.Entities
{
    public class vwLimitedStopInfo
    {
        public int PTNetworkId { get; set; }
        public int StopId { get; set; }
        public string Code { get; set; }
    }
}
