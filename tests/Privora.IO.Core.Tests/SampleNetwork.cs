/*
 * Builds the in-memory network that the network-to-GTFS and network-to-TransXChange tests convert,
 * and lets a test add more trips to it. Create fills services, stops, directions, two route
 * headers and two trips; AddTrip writes one trip header and one trip time per call, each time
 * pointing at the call after it. Times are hhmm numbers such as 805.
 */
using System;
using System.Collections.Generic;
using Privora.IO.Contract.CIF.Lite;

namespace Privora.IO.Core.Tests
{
    /// <summary>
    /// A small network as the GTFS reader makes one: services 1 (coach, Mon-Fri) and 2 (train,
    /// weekends) over stops S1-S3, the second in reverse; the last time of a trip has next stop -1.
    /// </summary>
    internal static class SampleNetwork
    {
        /// <summary>
        /// A Monday; trip headers run from it for seven days.
        /// </summary>
        public static readonly DateTime Start = new DateTime(2025, 3, 3);

        public static PTNetwork Create()
        {
            var network = new PTNetwork();
            network.Services.Add(new Service { ServiceId = 1, Number = "10", OperatorId = "OP1", OperatorLegalName = "Op One Ltd", Notes = "Town - Park", VehicleType = VehicleType.Coach });
            network.Services.Add(new Service { ServiceId = 2, Number = "20", OperatorId = "OP2", OperatorLegalName = "Op Two", VehicleType = VehicleType.Train });
            for (int i = 1; i <= 3; i++)
            {
                // Stops lie on one meridian, 0.005 degrees of latitude apart: S1 at 51.505, S2 at
                // 51.51, S3 at 51.515.
                network.Stops.Add(new Stop { StopId = i, Code = "S" + i, Name = "Stop " + i, XCoord = -0.1, YCoord = 51.5 + i / 200.0 });
            }
            network.RouteDirections.Add(new RouteDirection { RouteDirectionId = 1, Name = "Outbound" });
            network.RouteDirections.Add(new RouteDirection { RouteDirectionId = 2, Name = "Inbound" });
            AddRoute(network, 1, 1, new[] { 1, 2, 3 });
            // Route 2 belongs to service 2 and visits the stops in reverse.
            AddRoute(network, 2, 2, new[] { 3, 2, 1 });
            // T1's calls are five minutes apart, T2's ten.
            AddTrip(network, 1, 1, "T1", true, false, (1, 800), (2, 805), (3, 810));
            AddTrip(network, 2, 2, "T2", false, true, (3, 900), (2, 910), (1, 920));
            return network;
        }

        public static void AddTrip(PTNetwork network, int tripHeaderId, int routeHeaderId, string code, bool weekdays, bool weekends, params (int stop, int time)[] calls)
        {
            // Day flags are the strings 1 and 0, not booleans.
            var day = weekdays ? "1" : "0";
            var weekend = weekends ? "1" : "0";
            network.TripHeaders.Add(new TripHeader
            {
                TripHeaderId = tripHeaderId, RouteHeaderId = routeHeaderId, Code = code, StartDate = Start, EndDate = Start.AddDays(6),
                Monday = day, Tuesday = day, Wednesday = day, Thursday = day, Friday = day, Saturday = weekend, Sunday = weekend
            });
            for (int i = 0; i < calls.Length; i++)
            {
                // The last call has no next stop, so the next stop and its times are -1.
                var last = i == calls.Length - 1;
                network.TripTimes.Add(new TripTime
                {
                    TripHeaderId = tripHeaderId, StopId = calls[i].stop, ArrivalTime = calls[i].time, DepartureTime = calls[i].time,
                    NextStopId = last ? -1 : calls[i + 1].stop,
                    NextStopArrivalTime = last ? -1 : calls[i + 1].time,
                    NextStopDepartureTime = last ? -1 : calls[i + 1].time
                });
            }
        }

        private static void AddRoute(PTNetwork network, int routeHeaderId, int serviceId, IEnumerable<int> stops)
        {
            // Every route header gets direction 1, Outbound, whatever its stop order.
            network.RouteHeaders.Add(new RouteHeader { RouteHeaderId = routeHeaderId, ServiceId = serviceId, RouteDirectionId = 1, Code = "R" + routeHeaderId });
            var sequence = 0;
            foreach (var stop in stops)
            {
                // RouteStopId counts across the whole network, so ids stay unique over both
                // routes; StopSequence restarts at 1 for each route.
                network.RouteStops.Add(new RouteStop { RouteStopId = network.RouteStops.Count + 1, RouteHeaderId = routeHeaderId, StopId = stop, StopSequence = ++sequence });
            }
        }
    }
}
