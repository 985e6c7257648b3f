/*
 * Contract behind a route's timetable: it reads the stops, trip headers and header-with-service
 * for a route header, saves trip headers together with their times, and deletes a stop's trip
 * times within a network.
 */
using Core.Contract.Spitfire;
using System.Collections.Generic;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface ITimeTableService
    {
        List<StopContract> GetStopContracts(RouteHeaderContract routeHeaderContract);
        List<TripHeaderModel> GetTripHeaderModels(RouteHeaderContract routeHeaderContract);
        RouteHeaderWithServiceContract GetTimeTableRouteHeaderContract(RouteHeaderContract routeHeaderContract);
        void UpdateTripHeadersAndTripTimes(List<TripHeaderModel> tripHeaderModels);
        void DeleteStopTripTimes(int stopId, int ptNetworkId);
    }
}
