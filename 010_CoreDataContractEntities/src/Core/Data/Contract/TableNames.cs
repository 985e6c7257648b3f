/*
 * Values are numbered from 0 in declaration order, so Origin is 0 and Result is 10.
 */
namespace Core.Data.Contract
{
    public enum TableNames
    {
        Origin,
        Destination,
        Service,
        Stop,
        Route,
        RouteDirection,
        RouteHeader,
        RouteStop,
        TripHeader,
        TripTime,
        Result
    }
}
