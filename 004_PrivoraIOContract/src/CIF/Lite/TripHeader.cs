using System;

namespace Privora.IO.Contract.CIF.Lite
{
    /// <summary>
    /// One journey on a route header. The day columns hold "1" when it runs on that day, else "0".
    /// </summary>
    [Serializable]
    public class TripHeader
    {
        public int PTNetworkId { get; set; }
        public int TripHeaderId { get; set; }
        public int RouteHeaderId { get; set; }
        public string Code { get; set; }
        public string Monday { get; set; }
        public string Tuesday { get; set; }
        public string Wednesday { get; set; }
        public string Thursday { get; set; }
        public string Friday { get; set; }
        public string Saturday { get; set; }
        public string Sunday { get; set; }
        public string BankHoliday { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public VehicleType VehicleType { get; set; }
        public bool Suspend { get; set; }
        public int? TripHeaderAssistanceServiceId { get; set; }
        public int? TripHeaderServiceFacilitySetId { get; set; }
    }

    /// <summary>
    /// A journey's call at a stop and its link to the next stop; times are HHMM numbers (1745 is
    /// 17:45), and NextStopId is negative where no stop follows.
    /// </summary>
    [Serializable]
    public class TripTime
    {
        public int PTNetworkId { get; set; }
        public int TripTimeId { get; set; }
        public int TripHeaderId { get; set; }
        public int StopId { get; set; }
        public int NextStopId { get; set; }
        public int ArrivalTime { get; set; }
        public int DepartureTime { get; set; }
        public int NextStopArrivalTime { get; set; }
        public int NextStopDepartureTime { get; set; }
        public VehicleType VehicleType { get; set; }
        public int? StopAccessibilityId { get; set; }
    }
}
