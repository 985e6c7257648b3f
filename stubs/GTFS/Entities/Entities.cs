// Stands in for the entity classes of the GTFS package (itinero/GTFS, not served here): one plain
// class per feed table row, with the fields the callers set and read.
using System;
using GTFS.Entities.Enumerations;

namespace GTFS.Entities
{
    /// <summary>
    /// Base class of every feed row.
    /// </summary>
    public abstract class GTFSEntity
    {
    }

    /// <summary>
    /// A row of agency.txt.
    /// </summary>
    public class Agency : GTFSEntity
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// A row of routes.txt.
    /// </summary>
    public class Route : GTFSEntity
    {
        public string Id { get; set; }
        public string AgencyId { get; set; }
        public string ShortName { get; set; }
        public string LongName { get; set; }
        public string Description { get; set; }
        public RouteType Type { get; set; }
    }

    /// <summary>
    /// A row of trips.txt.
    /// </summary>
    public class Trip : GTFSEntity
    {
        public string Id { get; set; }
        public string RouteId { get; set; }
        public string ServiceId { get; set; }
        public DirectionType? Direction { get; set; }
    }

    /// <summary>
    /// A row of stops.txt; coordinates are WGS84 degrees.
    /// </summary>
    public class Stop : GTFSEntity
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    /// <summary>
    /// A row of stop_times.txt; a time is null where the feed leaves it blank.
    /// </summary>
    public class StopTime : GTFSEntity
    {
        public string TripId { get; set; }
        public string StopId { get; set; }
        public uint StopSequence { get; set; }
        public TimeOfDay? ArrivalTime { get; set; }
        public TimeOfDay? DepartureTime { get; set; }
    }

    /// <summary>
    /// A row of calendar.txt: the weekdays a service runs between two dates.
    /// </summary>
    public class Calendar : GTFSEntity
    {
        public string ServiceId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool Monday { get; set; }
        public bool Tuesday { get; set; }
        public bool Wednesday { get; set; }
        public bool Thursday { get; set; }
        public bool Friday { get; set; }
        public bool Saturday { get; set; }
        public bool Sunday { get; set; }
    }

    /// <summary>
    /// A row of calendar_dates.txt: a date added to or removed from a service.
    /// </summary>
    public class CalendarDate : GTFSEntity
    {
        public string ServiceId { get; set; }
        public DateTime Date { get; set; }
        public ExceptionType ExceptionType { get; set; }
    }

    /// <summary>
    /// A row of frequencies.txt, with its fields as the feed text ("06:00:00", "600").
    /// </summary>
    public class Frequency : GTFSEntity
    {
        public string TripId { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string HeadwaySecs { get; set; }
    }

    /// <summary>
    /// A row of fare_attributes.txt.
    /// </summary>
    public class FareAttribute : GTFSEntity
    {
        public string FareId { get; set; }
    }

    /// <summary>
    /// A row of fare_rules.txt.
    /// </summary>
    public class FareRule : GTFSEntity
    {
        public string FareId { get; set; }
    }

    /// <summary>
    /// A time of day as in stop_times.txt; Hours may pass 23 for trips running after midnight.
    /// </summary>
    public struct TimeOfDay
    {
        public int Hours { get; set; }
        public int Minutes { get; set; }
    }
}
