/*
 * Lists, as enum members, the tables that data is read from and written to: origin, destination
 * and result data, routes and trips, accessibility and vehicle equipment, networks, census data
 * and journey breakdowns.
 */
namespace Core.Data
{
    /// <summary>
    /// No member has an explicit value, so each member's number is its position counting from zero.
    /// Inserting or reordering members changes the numbers of all later ones.
    /// </summary>
    public enum DBTables
    {
        Origin,
        Destination,
        Result,
        Service,
        Stop,
        RouteDirection,
        RouteHeader,
        RouteStop,
        TripHeader,
        TripTime,
        ServiceAssistanceService,
        TripHeaderAssistanceService,
        ServiceServiceFacilitySet,
        TripHeaderServiceFacilitySet,
        AccessibilityBooking,
        StopAccessibility,
        AccessVehicleEquipment,
        VehiclePassengerInfoEquipment,
        WheelchairVehicleEquipment,
        RoadNetworkFeatureRestriction,
        RoadNetworkFeature,
        RoadNetwork,
        OriginHeader,
        DestinationHeader,
        ResultHeader,
        PTNetwork,
        Census,
        CensusHeaders,
        DRTRoute,
        JourneyBreakDowns
    }
}
