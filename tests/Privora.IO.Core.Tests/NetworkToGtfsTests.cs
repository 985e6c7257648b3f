/*
 * Converts the shared sample network to a GTFS feed with the network-to-feed Converter and checks
 * the calendars, routes, trips, stops, stop times and agencies it writes, the route type for each
 * vehicle, and that a service running another's stops in reverse keeps its own route.
 */
using System.Linq;
using GTFS.Entities.Enumerations;
using Privora.IO.Core.Helper.PTNetworkToGTFS;
using Xunit;

namespace Privora.IO.Core.Tests
{
    public class NetworkToGtfsTests
    {
        [Fact]
        public void ConvertWritesCalendarsRoutesTripsStopsStopTimesAndAgencies()
        {
            var feed = new Converter(SampleNetwork.Create()).Convert();

            var calendars = feed.Calendars.ToList();
            Assert.Equal(new[] { "1", "2" }, calendars.Select(x => x.ServiceId));
            Assert.True(calendars[0].Monday && !calendars[0].Sunday && calendars[1].Sunday);
            Assert.Equal(SampleNetwork.Start, calendars[0].StartDate);
            var routes = feed.Routes.ToList();
            // Routes take their ids and short names from the services' ids and numbers, and their
            // agency from the operator id.
            Assert.Equal(new[] { ("1", "10", "OP1"), ("2", "20", "OP2") }, routes.Select(x => (x.Id, x.ShortName, x.AgencyId)));
            var trip = feed.Trips.First();
            Assert.Equal(("1", "1", "1", DirectionType.OneDirection), (trip.Id, trip.RouteId, trip.ServiceId, trip.Direction.Value));
            Assert.Equal(new[] { "S1", "S2", "S3" }, feed.Stops.Select(x => x.Id));
            var stopTimes = feed.StopTimes.Where(x => x.TripId == "1").ToList();
            Assert.Equal(new[] { "S1", "S2", "S3" }, stopTimes.Select(x => x.StopId));
            // Network time 805 is written back as 8 hours 5 minutes.
            Assert.Equal((8, 5), (stopTimes[1].ArrivalTime.Value.Hours, stopTimes[1].ArrivalTime.Value.Minutes));
            // Agency names come from the operators' legal names.
            Assert.Equal(new[] { ("OP1", "Op One Ltd"), ("OP2", "Op Two") }, feed.Agencies.Select(x => (x.Id, x.Name)));
        }

        [Fact]
        public void RoutesGetTheGtfsTypeOfTheirVehicles()
        {
            var feed = new Converter(SampleNetwork.Create()).Convert();

            // A coach is a bus (3) and a train is rail (2) in GTFS.
            Assert.Equal(new[] { RouteType.Bus, RouteType.Rail }, feed.Routes.Select(x => x.Type));
        }

        [Fact]
        public void ReversedRouteOfAnotherServiceKeepsItsOwnRoute()
        {
            var feed = new Converter(SampleNetwork.Create()).Convert();

            // Service 2 runs service 1's stops in reverse; its trip stays on its own route.
            Assert.Equal(new[] { "1", "2" }, feed.Trips.Select(x => x.RouteId));
        }
    }
}
