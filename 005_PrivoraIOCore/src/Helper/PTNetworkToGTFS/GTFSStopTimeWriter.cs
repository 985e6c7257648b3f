/*
 * Produces GTFS stop times by walking each trip header's route stops in order and filling in times
 * from that trip's timing records. Stop ids are translated through StopIdStopCode, which
 * GTFSStopWriter.WriteStops fills, so that must run first. Only stops that received a timing
 * record end up in the output.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Privora.IO.Contract.CIF.Lite;
using GTFS.Entities;

namespace Privora.IO.Core.Helper.PTNetworkToGTFS
{
    public class GTFSStopTimeWriter : GTFSWriterBase
    {
        public GTFSStopTimeWriter(GTFSWriterData gtfsWriterData) : base(gtfsWriterData)
        {
        }

        public IEnumerable<StopTime> WriteStopTimes()
        {
            var tripTimes = SpitfirePTNetwork.TripTimes.ToLookup(tripTime => tripTime.TripHeaderId, tripTime => tripTime);
            var routeStops = SpitfirePTNetwork.RouteStops.ToLookup(routeStop => routeStop.RouteHeaderId, routeStop => routeStop);
            var tripHeaders = SpitfirePTNetwork.TripHeaders;
            var stopTimes = new List<StopTime>();
            foreach (TripHeader tripHeader in tripHeaders)
            {
                // Route stops are taken in RouteStops order, not sorted by StopSequence, and
                // matching below depends on that order.
                var routeStopsOnTrip = routeStops[tripHeader.RouteHeaderId].ToList();
                var tripHeaderStopTimes = tripTimes[tripHeader.TripHeaderId].ToList();
                // The indexer throws if a route stop names a stop id absent from Stops. TripId
                // uses the same text as Trip.Id in the trip writer.
                var tripTimeStops = routeStopsOnTrip.Select(x => new StopTime
                {
                    StopId = GTFSWriterData.StopIdStopCode[x.StopId],
                    StopSequence = (uint)x.StopSequence,
                    TripId = tripHeader.TripHeaderId.ToString(CultureInfo.InvariantCulture)
                }).ToList();
                // "where" only moves forward, so each timed stop is searched for from just after
                // the last matched position onward. If stops are A,B,A and the times are for A then
                // A, the second A matches index 2, because the search starts after the last match.
                var where = 0;
                for (var i = 0; i < tripHeaderStopTimes.Count(); i++)
                {
                    var tripTime = tripHeaderStopTimes[i];
                    // FindIndex counts from the skipped position, so adding it to "where" gives
                    // the absolute index. If the stops are A, B, C and the times come for C and
                    // then B, C matches at index 2, "where" becomes 3, and B is never found.
                    var offset = routeStopsOnTrip.Skip(where).ToList().FindIndex(x => x.StopId == tripTime.StopId);
                    // A timing record whose stop is not found after the last match is dropped
                    // silently.
                    if (offset <= -1) continue;
                    where += offset;
                    var stopTime = tripTimeStops[where++];
                    stopTime.DepartureTime = FromPtTime(tripTime.DepartureTime);
                    stopTime.ArrivalTime = FromPtTime(tripTime.ArrivalTime);
                }
                // Stops that no timing record reached keep null times and are filtered out here.
                stopTimes.AddRange(tripTimeStops.Where(x=>x.ArrivalTime.HasValue).Where(x => x.DepartureTime.HasValue));
            }
            return stopTimes;
        }
    }
}
