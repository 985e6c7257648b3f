/*
 * Builds one GTFS trip per trip header, using TripHeaderId as the trip id. The direction comes
 * from the first letter of the route direction name, and the service id from the calendar writer's
 * map, so WriteCalendars must run first. Both trip code maps are stored in the shared data.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Privora.IO.Contract.CIF.Lite;
using GTFS.Entities;
using GTFS.Entities.Enumerations;
using PointMap;

namespace Privora.IO.Core.Helper.PTNetworkToGTFS
{
    public class GTFSTripWriter : GTFSWriterBase
    {
        private readonly Dictionary<int, string> _routeDirectionName;
        private readonly Dictionary<int, int> _routeHeaderIdDirection;

        public GTFSTripWriter(GTFSWriterData gtfsWriterData) : base(gtfsWriterData)
        {
            // Both lookups are built at construction, so the network must already be loaded at
            // that point. Both throw on duplicate ids.
            _routeHeaderIdDirection = SpitfirePTNetwork.RouteHeaders.ToDictionary(x => x.RouteHeaderId, x => x.RouteDirectionId);
            // Only the lower-cased first character is kept. An empty name throws
            // IndexOutOfRangeException.
            _routeDirectionName = SpitfirePTNetwork.RouteDirections.ToDictionary(x => x.RouteDirectionId, x => x.Name.ToLower()[0].ToString(CultureInfo.InvariantCulture));
        }

        public IEnumerable<Trip> WriteTrips()
        {
            var tripHeaders = SpitfirePTNetwork.TripHeaders;
            var index = 0;
            // Only the first header for each code is kept. Codes X, Y, X give X=1 and Y=2.
            GTFSWriterData.TripHeaderCodeTripId = tripHeaders.DistinctBy(x => x.Code).ToDictionary(x => x.Code, x => ++index);
            var trips = tripHeaders
                .Select(tripHeader => new Trip
                {
                    Direction = GetDirectionId(tripHeader.RouteHeaderId),
                    Id = tripHeader.TripHeaderId.ToString(CultureInfo.InvariantCulture),
                    ServiceId = GetServiceId(tripHeader.TripHeaderId),
                    RouteId = GetRouteId(tripHeader.RouteHeaderId)
                }).ToList();
            // This throws if two trip headers share a TripHeaderId.
            GTFSWriterData.TripIdTripCode = tripHeaders.ToDictionary(tripHeader => tripHeader.TripHeaderId, tripHeader => tripHeader.Code);
            return trips;
        }

        private DirectionType? GetDirectionId(int routeHeaderId)
        {
            // This throws if the trip names a route header that is not in RouteHeaders.
            var directionId = _routeHeaderIdDirection[routeHeaderId];
            if (!_routeDirectionName.ContainsKey(directionId))
            {
                return null;
            }
            var name = _routeDirectionName[directionId];
            // Direction names starting with "i" map to OppositeDirection, and those starting with
            // "o" map to OneDirection. Any other letter leaves the direction unset.
            if (name == "i")
            {
                return DirectionType.OppositeDirection;
            }
            if(name == "o")
            {
                return DirectionType.OneDirection;
            }
            return null;
        }

        private string GetServiceId(int tripHeaderId)
        {
            // This is a linear scan per trip, and First throws if no calendar group holds the
            // header. Each header sits in exactly one group, so at most one key matches.
            return GTFSWriterData.ServiceIdTripHeaderIds.First(x => x.Value.Contains(tripHeaderId)).Key.ToString(CultureInfo.InvariantCulture);
        }
    }
}
