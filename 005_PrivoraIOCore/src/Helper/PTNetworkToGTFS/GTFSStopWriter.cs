/*
 * Converts each network stop into a GTFS stop, using its Code as the GTFS id, XCoord as longitude
 * and YCoord as latitude. It also stores the StopId-to-Code map that the stop-time writer needs.
 */
using System.Collections.Generic;
using System.Linq;
using GTFS.Entities;

namespace Privora.IO.Core.Helper.PTNetworkToGTFS
{
    public class GTFSStopWriter : GTFSWriterBase
    {
        public GTFSStopWriter(GTFSWriterData gtfsWriterData) : base(gtfsWriterData)
        {
        }

        public IEnumerable<Stop> WriteStops()
        {
            var stops = SpitfirePTNetwork.Stops;
            // ToDictionary throws on a duplicate StopId; duplicate codes are not checked.
            GTFSWriterData.StopIdStopCode = stops.ToDictionary(x => x.StopId, z => z.Code);
            return stops.Select((value, index) => new
                {
                    value,
                    index
                })
                .Select(x => new Stop
                {
                    Name = x.value.Name,
                    Longitude = x.value.XCoord,
                    Latitude = x.value.YCoord,
                    Id = x.value.Code
                })
                .ToList();
        }
    }
}
