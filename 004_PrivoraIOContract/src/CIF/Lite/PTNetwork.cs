using System;
using System.Collections.Generic;

namespace Privora.IO.Contract.CIF.Lite
{
    /// <summary>
    /// A public-transport network as related lists of rows, the exchange form of the stored network.
    /// All lists start empty.
    /// </summary>
    [Serializable]
    public class PTNetwork
    {
        public PTNetwork()
        {
            Services = new List<BaseService>();
            Stops = new List<Stop>();
            RouteHeaders = new List<RouteHeader>();
            RouteStops = new List<RouteStop>();
            RouteDirections = new List<RouteDirection>();
            TripHeaders = new List<TripHeader>();
            TripTimes = new List<TripTime>();
            Logs = new List<KeyValuePair<LogType, string>>();
        }

        public int PTNetworkId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Extent { get; set; }

        public List<BaseService> Services { get; set; }
        public List<Stop> Stops { get; set; }
        public List<RouteHeader> RouteHeaders { get; set; }
        public List<RouteStop> RouteStops { get; set; }
        public List<RouteDirection> RouteDirections { get; set; }
        public List<TripHeader> TripHeaders { get; set; }
        public List<TripTime> TripTimes { get; set; }

        /// <summary>
        /// Messages logged while the network was built, in the order they were added.
        /// </summary>
        public List<KeyValuePair<LogType, string>> Logs { get; set; }

        public void AddLog(LogType logType, string message)
        {
            Logs.Add(new KeyValuePair<LogType, string>(logType, message));
        }
    }
}
