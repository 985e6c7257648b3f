/*
 * Makes one route header for each distinct trip direction of each service's route. Header ids come
 * from a counter that starts at zero and goes on across calls on the same instance. Each header id
 * is also recorded in the shared GTFSReaderData under its route id and direction.
 */
using Privora.IO.Contract.CIF.Lite;
using GTFS.Entities.Enumerations;
using PointMap;
using PointMap.Service.PatternFinder;
using System.Collections.Generic;
using System.Linq;

namespace Privora.IO.Core.Helper.GTFSToPTNetwork
{
    public class GTFSRouteHeaderReader : GTFSReaderBase
    {
        /// <summary>
        /// Route id to the direction of each of its trips, a null direction included.
        /// </summary>
        private readonly ILookup<string, DirectionType?> _routeIdDirections;

        /// <summary>
        /// Last header id handed out; each new header gets the next number.
        /// </summary>
        private int _routeHeaderIndex = 0;


        public GTFSRouteHeaderReader(GTFSReaderData gtfsReaderData) :base(gtfsReaderData)
        {
            _routeIdDirections = GtfsFeed.Trips.ToLookup(x => x.RouteId, z => z.Direction);
        }
        

        public List<RouteHeader> ReadRouteHeaders(List<Service> services)
        {
            var routeHeaders = new List<RouteHeader>();

            foreach (var service in services)
            {
                // ServiceId holds the 1-based route index set by GTFSServiceReader, so RouteIds
                // turns it back into the GTFS route id.
                string routeId = GTFSReaderData.RouteIds[service.ServiceId];

                IEnumerable<DirectionType?> directions = GetAvailableDirections(routeId);
                var routeHeaderForSerive = GetRouteHeaders(service.ServiceId, directions);

                routeHeaders.AddRange(routeHeaderForSerive);
            }

            return routeHeaders;
        }

        private IEnumerable<RouteHeader> GetRouteHeaders(int serviceId, IEnumerable<DirectionType?> dicrections)
        {
            var routeHeaders = new List<RouteHeader>();

            var code = GTFSReaderData.RouteIds[serviceId];

            foreach (DirectionType? direction in dicrections)
            {
                int drirectionId = GetRouteDirectionId(direction);
                    
                routeHeaders.Add(new RouteHeader
                    {
                        ServiceId = serviceId,
                        RouteHeaderId = ++_routeHeaderIndex,
                        Code = code,
                        RouteDirectionId = drirectionId
                    }
                );

                // The raw direction, null included, is part of the key, and Add throws if the same
                // service is read twice.
                GTFSReaderData.RouteIdDirectionIdRouteIndex.Add(new System.Tuple<string, DirectionType?>(code, direction), _routeHeaderIndex);
            }

            return routeHeaders;
        }

        /// <summary>
        /// Null gives 8, OneDirection gives 6, OppositeDirection gives 7, and any other value gives
        /// 8.
        /// </summary>
        private static int GetRouteDirectionId(DirectionType? tripDirectionId)
        {
            if (tripDirectionId == null)
            {
                return 8;
            }
            else if (tripDirectionId == DirectionType.OneDirection)
            {
                return 6;
            }
            else if (tripDirectionId == DirectionType.OppositeDirection)
            {
                return 7;
            }
            else
            {
                return 8;
            }
        }


        private IEnumerable<DirectionType?> GetAvailableDirections(string routeId)
        {
            // Distinct keeps the first-seen order, and a route with no trips gives no directions
            // and so no headers.
            return _routeIdDirections[routeId].Distinct();
        }        
    }
}
