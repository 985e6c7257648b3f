// Stands in for GTFS.Entities.Enumerations of the GTFS package (itinero/GTFS, not served here),
// with the GTFS codes as values.
namespace GTFS.Entities.Enumerations
{
    /// <summary>
    /// The basic route_type codes of the GTFS reference.
    /// </summary>
    public enum RouteType
    {
        Tram = 0,
        SubwayMetro = 1,
        Rail = 2,
        Bus = 3,
        Ferry = 4,
        CableCar = 5,
        Gondola = 6,
        Funicular = 7
    }

    /// <summary>
    /// The category codes of the extended GTFS route types; each category spans the next 99 codes.
    /// </summary>
    public enum RouteTypeExtended
    {
        RailwayService = 100,
        CoachService = 200,
        SuburbanRailwayService = 300,
        UrbanRailwayService = 400,
        MetroService = 500,
        UndergroundService = 600,
        BusService = 700,
        TrolleybusService = 800,
        TramService = 900,
        WaterTransportService = 1000,
        AirService = 1100,
        FerryService = 1200,
        AerialLiftService = 1300,
        FunicularService = 1400,
        TaxiService = 1500,
        MiscellaneousService = 1700
    }

    /// <summary>
    /// direction_id of trips.txt.
    /// </summary>
    public enum DirectionType
    {
        OneDirection = 0,
        OppositeDirection = 1
    }

    /// <summary>
    /// exception_type of calendar_dates.txt.
    /// </summary>
    public enum ExceptionType
    {
        Added = 1,
        Removed = 2
    }
}
