using Privora.IO.Contract.CIF.Lite;
using System.Collections.Generic;

namespace Privora.IO.Core.Helper.PTNetworkToGTFS
{
    /// <summary>
    /// Shared state for one conversion; the id maps are filled while writing and read by later
    /// writers.
    /// </summary>
    public class GTFSWriterData
    {
        public GTFSWriterData(PTNetwork ptNetwork)
        {
            PTNetwork = ptNetwork;
            RouteIdMatchedRotueIds = new Dictionary<int, List<int>>();
            ServiceIdTripHeaderIds = new Dictionary<int, List<int>>();
            // 27700 is the EPSG code for British National Grid.
            InternalProjection = 27700;
        }

        /// <summary>
        /// ExternalProjection and the trip and stop maps are not set here; they stay 0 or null
        /// until assigned.
        /// </summary>
        public PTNetwork PTNetwork { get; set; }
        
        /// <summary>
        /// service_id : trips headers id, calendar id
        /// </summary>
        public Dictionary<int, List<int>> ServiceIdTripHeaderIds { get; set; }
        /// <summary>
        /// route_id : route header ids which formed off routeId
        /// </summary>
        public Dictionary<int, List<int>> RouteIdMatchedRotueIds { get; set; }

        /// <summary>
        /// trip_id : TripHeaderCode
        /// </summary>
        public Dictionary<int, string> TripIdTripCode { get; set; }

        /// <summary>
        /// stop_id : stop_code
        /// </summary>
        public Dictionary<int, string> StopIdStopCode { get; set; }

        /// <summary>
        /// Internal projection for BNG to LatLon coordinate conversion
        /// </summary>
        public int InternalProjection { get; set; }

        /// <summary>
        /// External projection for BNG to LatLon coordinate conversion
        /// </summary>
        public int ExternalProjection { get; set; }

        /// <summary>
        /// TripHeaderCode : TripId - Shapefile can't handle string Id, so that we use an index
        /// </summary>
        public Dictionary<string, int> TripHeaderCodeTripId { get; set; }
    }
}
