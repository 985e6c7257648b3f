namespace Core.Data.Contract.Entities
{
    /// <summary>
    /// One row per network with the largest id in each table, so new rows can be numbered above
    /// them.
    /// </summary>
    public class vwPTNetworkSummary
    {
        /// <summary>
        /// Unique key
        /// </summary>
        public int PTNetworkId { get; set; }

        /// <summary>
        /// The Greatest Service Id in the PTNetwork
        /// </summary>
        public int MaxServiceId { get; set; }

        /// <summary>
        /// The Greatest RouteHeaderId in the PTNetwork
        /// </summary>
        public int MaxRouteHeaderId { get; set; }

        /// <summary>
        /// The Greatest RouteStopId in the PTNetwork
        /// </summary>
        public int MaxRouteStopId { get; set; }

        /// <summary>
        /// The Greatest TripTimeId in the PTNetwork
        /// </summary>
        public int MaxTripTimeId { get; set; }

        /// <summary>
        /// The Greatest TripHeaderId in the PTNetwork
        /// </summary>
        public int MaxTripHeaderId { get; set; }

        /// <summary>
        /// The Greatest StopId in the PTNetwork
        /// </summary>
        public int MaxStopId { get; set; }
        /// <summary>
        /// Greatest RouteDirectionId in the PTNetwork.
        /// </summary>
        public int MaxRouteDirectionId { get; set; }
    }
}
