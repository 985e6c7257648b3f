/*
 * Contract for the stop distances of one route header; both reading and saving take the route
 * header id followed by the network id.
 */
using Core.Contract.Spitfire;
using System.Collections.Generic;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IRouteStopDistanceService
    {
        List<RouteStopDistanceContract> GetRouteStopDistancesByRouteHeaderId(int routeHeaderId, int ptNetworkId);
        void Save(IList<RouteStopDistanceContract> routeStopDistances, int routeHeaderId, int ptNetworkId);
    }
}
