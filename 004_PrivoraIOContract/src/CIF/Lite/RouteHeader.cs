using System;

namespace Privora.IO.Contract.CIF.Lite
{
    /// <summary>
    /// One stop pattern of a service in one direction.
    /// </summary>
    [Serializable]
    public class RouteHeader
    {
        public int PTNetworkId { get; set; }
        public int RouteHeaderId { get; set; }
        public int ServiceId { get; set; }
        public int RouteDirectionId { get; set; }
        public string Code { get; set; }
        public int? NumberOfStops { get; set; }
        public string Description { get; set; }
        public bool Suspend { get; set; }
    }

    /// <summary>
    /// A stop of a route header at its 1-based position.
    /// </summary>
    [Serializable]
    public class RouteStop
    {
        public int PTNetworkId { get; set; }
        public int RouteStopId { get; set; }
        public int RouteHeaderId { get; set; }
        public int StopId { get; set; }
        public int StopSequence { get; set; }
    }

    /// <summary>
    /// A named direction (Outbound, Inbound, Other) that route headers refer to.
    /// </summary>
    [Serializable]
    public class RouteDirection
    {
        public int PTNetworkId { get; set; }
        public int RouteDirectionId { get; set; }
        public string Name { get; set; }
    }
}
