/*
 * Contract for route stops, built on the base database service for RouteStop entities. It adds
 * network-scoped queries, adding a stop at the end of a route, reordering, saving, and deletes by
 * contract list, by stop id, or for a whole route header.
 */
using Core.Contract.Spitfire;
using Core.Data.Contract.Entities;
using System.Collections.Generic;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IRouteStopsService : IBaseDatabaseService<RouteStop>
    {
        void Delete(IEnumerable<RouteStopContract> routeStopContracts, int ptNetworkId);
        List<RouteStopContract> GetStopsByPTNetworkIdAndRouteHeaderId(int ptNetworkId, int routeHeaderId);
        /// <summary>
        /// Returns entities rather than contracts, unlike the route header query above it.
        /// </summary>
        List<RouteStop> GetStopsByPTNetworkIdAndStopId(int ptNetworkId, int stopId);
        void AddStopToBottom(int routeHeaderId, int ptNetworkId, int stopId);
        void MoveStops(IList<RouteStopContract> routeStopContracts, int routeHeaderId, int ptNetworkId);
        /// <summary>
        /// Takes network id then route header id, the reverse of MoveStops and
        /// IRouteStopDistanceService.Save, so positional arguments must follow this order.
        /// </summary>
        void Save(IList<RouteStopContract> routeStopContracts, int ptNetworkId, int routeHeaderId);
        void Delete(int stopId, int ptNetworkId);
        void DeleteRouteHeaderRouteStops(int routeHeaderId, int ptNetworkId);
    }
}
