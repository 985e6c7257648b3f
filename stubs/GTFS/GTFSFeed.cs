// Stands in for GTFSFeed of the GTFS package (itinero/GTFS, not served here): an in-memory feed
// whose tables are list-backed collections; nothing here reads or writes feed files.
using System.Collections.Generic;
using GTFS.Entities;
using GTFS.Entities.Collections;

namespace GTFS
{
    /// <summary>
    /// Class representing a collection of GTFS entities.
    /// </summary>
    public class GTFSFeed
    {
        /// <summary>
        /// Creates a new GTFS feed with empty tables.
        /// </summary>
        public GTFSFeed()
        {
            this.Agencies = new UniqueEntityListCollection<Agency>(new List<Agency>(), (e, id) => e.Id == id);
            this.Calendars = new EntityListCollection<Calendar>(new List<Calendar>(), (e, id) => e.ServiceId == id);
            this.CalendarDates = new EntityListCollection<CalendarDate>(new List<CalendarDate>(), (e, id) => e.ServiceId == id);
            this.Routes = new UniqueEntityListCollection<Route>(new List<Route>(), (e, id) => e.Id == id);
            this.Trips = new UniqueEntityListCollection<Trip>(new List<Trip>(), (e, id) => e.Id == id);
            this.Stops = new UniqueEntityListCollection<Stop>(new List<Stop>(), (e, id) => e.Id == id);
            this.StopTimes = new EntityListCollection<StopTime>(new List<StopTime>(), (e, id) => e.TripId == id);
            this.Frequencies = new EntityListCollection<Frequency>(new List<Frequency>(), (e, id) => e.TripId == id);
        }

        /// <summary>
        /// Gets the set of agency.txt entities.
        /// </summary>
        public IUniqueEntityCollection<Agency> Agencies { get; private set; }

        /// <summary>
        /// Gets the set of calendar.txt entities.
        /// </summary>
        public IEntityCollection<Calendar> Calendars { get; private set; }

        /// <summary>
        /// Gets the set of calendar_dates.txt entities.
        /// </summary>
        public IEntityCollection<CalendarDate> CalendarDates { get; private set; }

        /// <summary>
        /// Gets the set of routes.txt entities.
        /// </summary>
        public IUniqueEntityCollection<Route> Routes { get; private set; }

        /// <summary>
        /// Gets the set of trips.txt entities.
        /// </summary>
        public IUniqueEntityCollection<Trip> Trips { get; private set; }

        /// <summary>
        /// Gets the set of stops.txt entities.
        /// </summary>
        public IUniqueEntityCollection<Stop> Stops { get; private set; }

        /// <summary>
        /// Gets the set of stop_times.txt entities.
        /// </summary>
        public IEntityCollection<StopTime> StopTimes { get; private set; }

        /// <summary>
        /// Gets the set of frequencies.txt entities.
        /// </summary>
        public IEntityCollection<Frequency> Frequencies { get; private set; }
    }
}
