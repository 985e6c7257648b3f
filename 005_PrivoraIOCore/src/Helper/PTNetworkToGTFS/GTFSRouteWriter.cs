/*
 * Builds one GTFS route per route header, taking the route type, names and agency from the
 * header's service record. Route ids are a counter, 1..n in route header order. For each route id,
 * it also stores in the shared GTFSWriterData a list of route header ids. The list holds the
 * headers of the same service whose stop list runs in reverse of this header's, plus the header
 * itself. GetSameDirections finds those reversed partners by comparing stop sequences within each
 * service.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Privora.IO.Contract.CIF.Lite;
using GTFS.Entities;
using GTFS.Entities.Enumerations;

namespace Privora.IO.Core.Helper.PTNetworkToGTFS
{
    public class GTFSRouteWriter : GTFSWriterBase
    {
        public GTFSRouteWriter(GTFSWriterData gtfsWriterData) : base(gtfsWriterData)
        {
        }

        public IEnumerable<Route> WriteRoutes()
        {
            var routeHeaders = SpitfirePTNetwork.RouteHeaders;
            // ToDictionary throws if two services share a ServiceId. The indexer below throws if a
            // route header names a service that is not present.
            var serviceIdService = SpitfirePTNetwork.Services.ToDictionary(x => x.ServiceId, x => x);
            var sameDirections = GetSameDirections(routeHeaders);
            var id = 0;
            var routes = new List<Route>();
            foreach (var routeHeader in routeHeaders)
            {
                var service = serviceIdService[routeHeader.ServiceId] as Service;
                routes.Add(new Route
                   {
                       Type = GetRouteType(service.VehicleType),
                       LongName = service.Notes,
                       ShortName = service.Number,
                       Description = routeHeader.Code,
                       Id = (++id).ToString(CultureInfo.InvariantCulture),
                       AgencyId = service.OperatorId,
                   });
                // The list comes from sameDirections and is stored by reference, so the next Add
                // also changes the object held there. Add throws if this id is already a key, for
                // example when routes are written twice into the same data.
                var opposingDirectionsRouteHourIds = sameDirections[routeHeader.RouteHeaderId];
                GTFSWriterData.RouteIdMatchedRotueIds.Add(id, opposingDirectionsRouteHourIds);
                // Header 7 with reversed partner 8 gives [8, 7]. A header with no partner already
                // holds itself, so it ends up as [7, 7]; a palindromic stop list gives the same
                // result.
                GTFSWriterData.RouteIdMatchedRotueIds[id].Add(routeHeader.RouteHeaderId);
            }
            return routes;
        }

        private static RouteType GetRouteType(VehicleType vehicleType)
        {
            return ConvertVehicleTypeToRouteType(vehicleType);
        }

        private static RouteType ConvertVehicleTypeToRouteType(VehicleType vehicleType)
        {
            // GTFS route_type codes: a coach runs as a bus, light rail as a tram, and a cableway
            // is cable-hauled (5).
            switch (vehicleType)
            {
                case VehicleType.Bus:
                case VehicleType.CBLink:
                case VehicleType.SchoolBus:
                case VehicleType.SpecialBus:
                    return RouteType.Bus; // 3
                case VehicleType.Cableway:
                    return RouteType.CableCar;  // 5
                case VehicleType.BarnesdaleExpress:
                    return RouteType.Rail;  // 2
                case VehicleType.LightRail:
                    return RouteType.Tram; // 0
                case VehicleType.Tram:
                    return RouteType.Tram;  // 0
                case VehicleType.Ferry:
                    return RouteType.Ferry;  // 4
                case VehicleType.Gondola:
                    return RouteType.Gondola;  // 6
                case VehicleType.Coach:
                    return RouteType.Bus;    // 3
                case VehicleType.Train:
                    return RouteType.Rail;    // 2
                default:
                    // Any vehicle type not listed above throws here, which aborts the whole
                    // WriteRoutes call.
                    throw new ArgumentException($"Unknown VehicleType {vehicleType} encountered.");
            }
        }

        /// <summary>
        /// Maps each route header id to the ids of the same service's headers whose stop list is the
        /// exact reverse of its own. A header with no reversed partner maps to itself.
        /// </summary>
        private Dictionary<int, List<int>> GetSameDirections(IEnumerable<RouteHeader> routeHeaders)
        {
            // Within each header, stop ids keep the order of RouteStops. A header with no stops
            // gets an empty sequence instead of throwing.
            var routeStops = SpitfirePTNetwork.RouteStops.ToLookup(x => x.RouteHeaderId, x => x.StopId);
            var sameDirections = new Dictionary<int, List<int>>();
            var sameRouteHeaderIds = routeHeaders.ToLookup(x => x.ServiceId, x => x);
            
            foreach (var group in sameRouteHeaderIds)
            {
                // This indexes the lookup with the group's own key, so it walks the same headers
                // as the group itself.
                foreach (var routeHeader in sameRouteHeaderIds[group.Key])
                {
                    var stops = routeStops[routeHeader.RouteHeaderId];
                    // Only stop lists of headers in this service are compared. Add throws if a
                    // RouteHeaderId occurs twice. Two headers in the same service with no stops
                    // both match each other, because two empty lists are reverse-equal.
                    sameDirections.Add(routeHeader.RouteHeaderId, GetOppositeDirections(stops, routeStops.Where(x => group.Any(h => h.RouteHeaderId == x.Key))).ToList());
                }
            }

            // Only the list contents change here, not the dictionary, so modifying while
            // enumerating the Where is allowed.
            foreach (var sameDirection in sameDirections.Where(sameDirection => !sameDirection.Value.Any()))
            {
                sameDirection.Value.Add(sameDirection.Key);
            }
            return sameDirections;
        }

        private static IEnumerable<int> GetOppositeDirections(IEnumerable<int> stops, IEnumerable<IGrouping<int, int>> routeHeaderStops)
        {
            // The stops are copied to a list and reversed in place, so the lookup's own sequence
            // stays in its original order for the other comparisons.
            var reverse = stops.ToList();
            reverse.Reverse();
            // Only the route headers of the same service are passed in. Stop order follows the
            // order of RouteStops, and a palindromic stop list matches its own header.
            return routeHeaderStops.Where(routeHeaderStop => routeHeaderStop.ToList().SequenceEqual(reverse)).Select(routeHeaderStop => routeHeaderStop.Key).ToList();
        }
    }
}
