/*
 * Base class for the GTFS writers. It exposes the shared GTFSWriterData and its network, and
 * reuses the reader's time parsing so both directions handle times the same way.
 */
using Privora.IO.Contract.CIF.Lite;
using Privora.IO.Core.Helper.GTFSToPTNetwork;
using GTFS.Entities;
using System.Globalization;
using System.Linq;

namespace Privora.IO.Core.Helper.PTNetworkToGTFS
{
    public class GTFSWriterBase
    {
        public GTFSWriterBase(GTFSWriterData gtfsWriterData)
        {
            GTFSWriterData = gtfsWriterData;
        }

        public GTFSWriterData GTFSWriterData { get; private set; }
        public PTNetwork SpitfirePTNetwork => GTFSWriterData.PTNetwork;

        /// <summary>
        /// Returns the key of the first route_id whose list holds the route header id. With {5:
        /// [10, 11]}, id 11 gives "5". First throws if no list contains the id.
        /// </summary>
        public string GetRouteId(int routeHeaderId) =>
            GTFSWriterData.RouteIdMatchedRotueIds.First(x => x.Value.Contains(routeHeaderId))
                .Key.ToString(CultureInfo.InvariantCulture);

        public static System.TimeSpan GetTimeSpanFromString(string stringTime) => GTFSReaderBase.GetTimeSpanFromString(stringTime);

        public static TimeOfDay FromPtTime(int stringTime) => GTFSReaderBase.FromPtTime(stringTime);
    }
}
