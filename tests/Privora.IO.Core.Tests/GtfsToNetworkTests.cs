/*
 * Builds small GTFS feeds in memory, runs them through the feed-to-network Converter for a
 * one-week window starting on a Monday, and checks the services, stops, route headers, trip
 * headers, trip times and logs it gives. Feed supplies the shared agency, routes, stops and
 * calendars, and AddTrip adds one trip with its calls numbered from 1; each test then adds the
 * trips or frequencies it needs. Times in the network are whole numbers of the form hhmm, so 08:05
 * becomes 805.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GTFS;
using GTFS.Entities;
using GTFS.Entities.Enumerations;
using Privora.IO.Contract.CIF.Lite;
using Privora.IO.Core.Helper.GTFSToPTNetwork;
using Xunit;
using Stop = GTFS.Entities.Stop;

namespace Privora.IO.Core.Tests
{
    /// <summary>
    /// The GTFS reader keeps trip header ids in static state, so these run in one class, one at a
    /// time.
    /// </summary>
    public class GtfsToNetworkTests
    {
        /// <summary>
        /// A Monday; with Monday.AddDays(6) as the end, the window covers one Monday-to-Sunday
        /// week.
        /// </summary>
        private static readonly DateTime Monday = new DateTime(2025, 3, 3);
        /// <summary>
        /// Vehicle type mapping given to the Converter, pairing the text Bus with VehicleType.Bus.
        /// </summary>
        private static readonly Tuple<string, VehicleType>[] Mapper = { Tuple.Create("Bus", VehicleType.Bus) };

        [Fact]
        public void ConvertBuildsServicesStopsRoutesAndTripsForTheWindow()
        {
            var feed = Feed();
            AddTrip(feed, "T1", "R1", "WK", DirectionType.OneDirection, ("S1", "08:00"), ("S2", "08:05"), ("S3", "08:10"));
            AddTrip(feed, "T1b", "R1", "SA", DirectionType.OneDirection, ("S1", "08:00"), ("S2", "08:05"), ("S3", "08:10"));
            AddTrip(feed, "T2", "R1", "WK", DirectionType.OppositeDirection, ("S3", "09:00"), ("S2", "09:05"), ("S1", "09:10"));
            // Zero minutes over about 10 km: logged and suspended by the validator.
            AddTrip(feed, "T3", "R2", "WK", DirectionType.OneDirection, ("S2", "10:00"), ("S4", "10:00"));
            // Runs only in 2024, outside the window.
            AddTrip(feed, "T4", "R3", "OLD", DirectionType.OneDirection, ("S1", "07:00"), ("S2", "07:05"));

            var network = new Converter(feed, Mapper).Convert(Monday, Monday.AddDays(6));

            // R3's only trip runs on the OLD calendar, which ends before the window, so no service
            // 3 comes out; the numbers match the routes' short names.
            Assert.Equal(new[] { "1", "2" }, network.Services.Select(x => x.Number));
            Assert.Equal("Alpha Buses", network.Services[0].OperatorLegalName);
            Assert.Equal(4, network.Stops.Count);
            // Three stop patterns: R1 out S1-S2-S3, R1 back S3-S2-S1 and R2 S2-S4; T1b shares T1's
            // pattern and T4 is dropped.
            Assert.Equal(3, network.RouteHeaders.Count);
            Assert.Equal(new[] { "T1", "T2", "T3" }, network.TripHeaders.Select(x => x.Code));
            // The Saturday copy of T1 is merged into it.
            Assert.Equal(("1", "1", "0"), (network.TripHeaders[0].Monday, network.TripHeaders[0].Saturday, network.TripHeaders[0].Sunday));
            // A trip with OppositeDirection is expected on a route header of the Inbound
            // direction.
            var inbound = network.RouteDirections.Single(x => x.Name == "Inbound").RouteDirectionId;
            Assert.Equal(inbound, network.RouteHeaders.Single(x => x.RouteHeaderId == network.TripHeaders[1].RouteHeaderId).RouteDirectionId);
            // T1, T2 and T3 give 3 + 3 + 2 = 8 calls; the merged Saturday copy adds none.
            Assert.Equal(8, network.TripTimes.Count);
            Assert.Equal(new[] { 800, 805, 810 }, network.TripTimes.Where(x => x.TripHeaderId == network.TripHeaders[0].TripHeaderId).Select(x => x.DepartureTime));
            // Route stops are likewise 3 + 3 + 2 across the three route headers.
            Assert.Equal(8, network.RouteStops.Count);
            Assert.Contains(network.Logs, x => x.Key == LogType.LongDistanceZeroTimeLinks);
            // TripHeaders[2] is T3, the trip with the zero-minute link.
            Assert.True(network.TripHeaders[2].Suspend);
        }

        [Fact]
        public void FrequencyRunsBecomeTripsOfTheirOwn()
        {
            var feed = Feed();
            AddTrip(feed, "F1", "R1", "WK", DirectionType.OneDirection, ("S1", "08:00"), ("S2", "08:05"), ("S3", "08:10"));
            // A one-hour window with a 1800-second headway gives runs at 800, 830 and 900, so the
            // end time itself counts as a run.
            feed.Frequencies.Add(new Frequency { TripId = "F1", StartTime = "08:00:00", EndTime = "09:00:00", HeadwaySecs = "1800" });
            // A window past midnight, with hours of 24 or more as feeds write them.
            feed.Frequencies.Add(new Frequency { TripId = "F1", StartTime = "24:30:00", EndTime = "24:30:00", HeadwaySecs = "1800" });

            var network = new Converter(feed, Mapper).Convert(Monday, Monday.AddDays(6));

            // Three runs from the first window and one from the second; no further header is left
            // for the template trip's own 08:00 run.
            Assert.Equal(4, network.TripHeaders.Select(x => x.TripHeaderId).Distinct().Count());
            var firstDepartures = network.TripHeaders.Select(h => network.TripTimes.Where(t => t.TripHeaderId == h.TripHeaderId).ToList()).ToList();
            // After sorting by first departure, the past-midnight run keeps hour 24 as 2430
            // instead of wrapping to 30.
            Assert.Equal(new[] { 800, 830, 900, 2430 }, firstDepartures.Select(x => x[0].DepartureTime).OrderBy(x => x));
            // Each run copies all three calls of the template trip.
            Assert.All(firstDepartures, x => Assert.Equal(3, x.Count));
            // The next stop's times move with the run, so no link runs backwards.
            Assert.Contains(network.TripTimes, x => x.DepartureTime == 830 && x.NextStopArrivalTime == 835);
            Assert.DoesNotContain(network.Logs, x => x.Key == LogType.BackwardTimingLinks);
        }

        [Fact]
        public void ExtraStopPatternGetsARouteHeaderOfItsOwnDirection()
        {
            var feed = Feed();
            AddTrip(feed, "P1", "R1", "WK", DirectionType.OneDirection, ("S1", "08:00"), ("S2", "08:05"), ("S3", "08:10"));
            // P2 skips S2 but runs the same way as P1.
            AddTrip(feed, "P2", "R1", "WK", DirectionType.OneDirection, ("S1", "09:00"), ("S3", "09:10"));
            AddTrip(feed, "P3", "R1", "WK", DirectionType.OppositeDirection, ("S3", "10:00"), ("S2", "10:05"), ("S1", "10:10"));

            var network = new Converter(feed, Mapper).Convert(Monday, Monday.AddDays(6));

            // P1, P2 and P3 each have a different stop pattern, so three route headers.
            Assert.Equal(3, network.RouteHeaders.Select(x => x.RouteHeaderId).Distinct().Count());
            var express = network.RouteHeaders.Single(x => x.RouteHeaderId == network.TripHeaders.Single(t => t.Code == "P2").RouteHeaderId);
            Assert.Equal(network.RouteDirections.Single(x => x.Name == "Outbound").RouteDirectionId, express.RouteDirectionId);
            // P2's route stops are S1 and S3, as stop ids 1 and 3, in that order.
            Assert.Equal(new[] { 1, 3 }, network.RouteStops.Where(x => x.RouteHeaderId == express.RouteHeaderId).Select(x => x.StopId));
        }

        [Fact]
        public void StopSequencesWithGapsAndRowsOutOfOrderKeepStopOrderAndNextStops()
        {
            var feed = Feed();
            // No calls are passed, so only the trip row is added; its stop times follow with
            // sequences 10, 20, 30 written in the order 30, 10, 20.
            AddTrip(feed, "G1", "R1", "WK", DirectionType.OneDirection);
            foreach (var (stop, minutes, sequence) in new[] { ("S3", 10, 30u), ("S1", 0, 10u), ("S2", 5, 20u) })
            {
                var time = new TimeOfDay { Hours = 8, Minutes = minutes };
                feed.StopTimes.Add(new StopTime { TripId = "G1", StopId = stop, StopSequence = sequence, ArrivalTime = time, DepartureTime = time });
            }

            var network = new Converter(feed, Mapper).Convert(Monday, Monday.AddDays(6));

            // Ordering route stops by sequence must give S1, S2, S3 whatever order the rows came
            // in.
            Assert.Equal(new[] { 1, 2, 3 }, network.RouteStops.OrderBy(x => x.StopSequence).Select(x => x.StopId));
            // Each trip time links to the next call by sequence; the last call has -1 for its next
            // stop and both its times.
            Assert.Equal(new[] { (1, 800, 2, 805, 805), (2, 805, 3, 810, 810), (3, 810, -1, -1, -1) },
                network.TripTimes.Select(x => (x.StopId, x.DepartureTime, x.NextStopId, x.NextStopArrivalTime, x.NextStopDepartureTime)));
        }

        [Fact]
        public void StopsMissingFromTheFeedBecomeSuspendedStops()
        {
            var feed = Feed();
            // SX and SY are not among the feed's stops.
            AddTrip(feed, "M1", "R1", "WK", DirectionType.OneDirection, ("S1", "08:00"), ("SX", "08:05"), ("SY", "08:10"));

            var network = new Converter(feed, Mapper).Convert(Monday, Monday.AddDays(6));

            var times = network.TripTimes.Where(x => x.TripHeaderId == network.TripHeaders.Single().TripHeaderId).ToList();
            foreach (var code in new[] { "SX", "SY" })
            {
                var stop = network.Stops.Single(x => x.Code == code);
                // A missing stop is still made into a network stop, marked Suspend, and the trip
                // keeps its calls there.
                Assert.True(stop.Suspend);
                Assert.Contains(times, x => x.StopId == stop.StopId);
            }
            // Two ERROR entries, as many as the missing codes.
            Assert.Equal(2, network.Logs.Count(x => x.Key == LogType.ERROR));
        }

        /// <summary>
        /// One agency, routes R1 and R2 (an extended bus code) and R3, stops S1-S3 about 550 m
        /// apart and S4 10 km north; calendars WK (Mon-Fri), SA (Sat) and OLD (2024).
        /// </summary>
        private static GTFSFeed Feed()
        {
            var feed = new GTFSFeed();
            feed.Agencies.Add(new Agency { Id = "A1", Name = "Alpha Buses" });
            feed.Routes.Add(new Route { Id = "R1", AgencyId = "A1", ShortName = "1", LongName = "Town - Park", Type = RouteType.Bus });
            feed.Routes.Add(new Route { Id = "R2", AgencyId = "A1", ShortName = "2", Type = (RouteType)702 });
            feed.Routes.Add(new Route { Id = "R3", AgencyId = "A1", ShortName = "3", Type = RouteType.Bus });
            feed.Stops.Add(new Stop { Id = "S1", Name = "Town", Latitude = 51.500, Longitude = -0.1 });
            feed.Stops.Add(new Stop { Id = "S2", Name = "Mill", Latitude = 51.505, Longitude = -0.1 });
            feed.Stops.Add(new Stop { Id = "S3", Name = "Park", Latitude = 51.510, Longitude = -0.1 });
            feed.Stops.Add(new Stop { Id = "S4", Name = "Farm", Latitude = 51.600, Longitude = -0.1 });
            // Each calendar runs a full year from its start; WK and SA start in the same year as
            // the window.
            feed.Calendars.Add(Calendar("WK", new DateTime(2025, 1, 1), true, false));
            feed.Calendars.Add(Calendar("SA", new DateTime(2025, 1, 1), false, true));
            feed.Calendars.Add(Calendar("OLD", new DateTime(2024, 1, 1), true, true));
            return feed;
        }

        /// <summary>
        /// Sunday is never set, so it stays false on every calendar; EndDate is one day short of a
        /// year after the start, so each calendar covers exactly one year.
        /// </summary>
        private static Calendar Calendar(string id, DateTime start, bool weekdays, bool saturday)
        {
            return new Calendar
            {
                ServiceId = id, StartDate = start, EndDate = start.AddYears(1).AddDays(-1),
                Monday = weekdays, Tuesday = weekdays, Wednesday = weekdays, Thursday = weekdays, Friday = weekdays, Saturday = saturday
            };
        }

        private static void AddTrip(GTFSFeed feed, string id, string routeId, string serviceId, DirectionType direction, params (string stop, string time)[] calls)
        {
            feed.Trips.Add(new Trip { Id = id, RouteId = routeId, ServiceId = serviceId, Direction = direction });
            // Sequences start at 1 and rise by one per call, in the order the calls are given.
            uint sequence = 0;
            foreach (var call in calls)
            {
                // TimeSpan.Parse reads 08:00 as hours and minutes; arrival and departure get the
                // same time.
                var time = TimeSpan.Parse(call.time);
                var timeOfDay = new TimeOfDay { Hours = time.Hours, Minutes = time.Minutes };
                feed.StopTimes.Add(new StopTime { TripId = id, StopId = call.stop, StopSequence = ++sequence, ArrivalTime = timeOfDay, DepartureTime = timeOfDay });
            }
        }
    }
}
