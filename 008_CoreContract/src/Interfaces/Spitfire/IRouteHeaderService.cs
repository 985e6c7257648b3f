/*
 * Contract for route headers: listing them by service id within a network, add-or-update, delete,
 * copy, and reading or updating suspended items by header id.
 */
using Core.Contract.Spitfire;
using System.Collections.Generic;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IRouteHeaderService
    {
        IEnumerable<RouteHeaderContract> GetRoutesByServiceId(int serviceId, int ptNetworkId);
        /// <summary>
        /// Returns a contract, so callers should continue with the returned object rather than the
        /// one they passed in.
        /// </summary>
        RouteHeaderContract AddOrUpdate(RouteHeaderContract routeHeaderContract);
        void Delete(RouteHeaderContract routeHeaderContract);
        void CopyRoute(RouteHeaderContract selectedRouteHeaderContract);
        IEnumerable<RouteHeaderWithServiceContract> GetSuspendedItems(int headerId);
        void Update(RouteHeaderWithServiceContract routeHeaderWithServiceContract);
    }
}
