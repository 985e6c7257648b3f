using System;

namespace Privora.IO.Contract.CIF.Lite
{
    /// <summary>
    /// Vehicle types of services and trips; stored as their int values and seeded by name. BUS and
    /// BusOnly are other names for Bus.
    /// </summary>
    public enum VehicleType
    {
        NotGiven = 0,
        Bus = 1,
        CBLink = 2,
        SchoolBus = 3,
        SpecialBus = 4,
        Cableway = 5,
        BarnesdaleExpress = 6,
        LightRail = 7,
        Tram = 8,
        Ferry = 9,
        Gondola = 10,
        Coach = 11,
        Train = 12,
        BUS = Bus,
        BusOnly = Bus
    }

    /// <summary>
    /// Route directions; the GTFS reader writes the raw values 6, 7 and 8 into
    /// RouteHeader.RouteDirectionId before they are mapped to RouteDirection rows.
    /// </summary>
    public enum Direction
    {
        Outbound = 6,
        Inbound = 7,
        Other = 8
    }

    /// <summary>
    /// Kinds of message logged on a network while it is imported or validated.
    /// </summary>
    public enum LogType
    {
        WARN,
        ERROR,
        BackwardTimingLinks,
        LongDistanceZeroTimeLinks,
        FastTimingLinks
    }

    /// <summary>
    /// Operating days as flags, one bit per System.DayOfWeek: (DaysOfWeek)(1 &lt;&lt; (int)day).
    /// </summary>
    [Flags]
    public enum DaysOfWeek
    {
        Nowhere = 0,
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64,
        Weekdays = Monday | Tuesday | Wednesday | Thursday | Friday,
        MondayToSaturday = Weekdays | Saturday,
        Weekends = Saturday | Sunday,
        Everyday = Weekdays | Weekends
    }
}
