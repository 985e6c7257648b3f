/*
 * Route contracts are listed and deleted in bulk by network id and service id together. Single
 * routes are added or updated through an args object, copied, deleted, or queried for road speeds.
 */
using Core.Contract.Spitfire;
using Core.Contract.Spitfire.Args;
using System.Collections.Generic;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IDRTRouteService
    {
        DRTRouteContract AddOrUpdate(DRTRouteAddOrUpdateArgs addOrUpdateArgs);

        IEnumerable<DRTRouteContract> GetAllContracts(int ptNetworkId, int serviceId);

        void Delete(DRTRouteContract selectedRoute);

        IEnumerable<Privora.IO.Contract.CIF.Lite.RoadSpeed> GetRoadSpeeds(DRTRouteContract drtRouteContract);

        DRTRouteContract CopyRoute(DRTRouteContract selectedRouteHeaderContract);

        void DeleteRoutesOfService(int ptNetworkId, int serviceId);
    }
}
