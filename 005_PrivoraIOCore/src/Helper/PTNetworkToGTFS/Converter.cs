/*
 * Turns a PTNetwork into a GTFSFeed. The constructor gives untitled trip headers a code, then
 * builds six writers over one shared GTFSWriterData. Convert runs the writers in a fixed order and
 * copies each one's output into the matching feed collection.
 */
using Privora.IO.Contract.CIF.Lite;
using GTFS;
using GTFS.Entities;
using System.Linq;

namespace Privora.IO.Core.Helper.PTNetworkToGTFS
{
    public class Converter
    {
        private readonly GTFSAgencyWriter _agencyWriter;
        private readonly GTFSCalendarWriter _calendarWriter;
        private readonly GTFSRouteWriter _routeWriter;
        private readonly GTFSStopTimeWriter _stopTimeWriter;
        private readonly GTFSStopWriter _stopWriter;
        private readonly GTFSTripWriter _tripWriter;

        public Converter(PTNetwork ptNetwork)
        {
            // All writers get this one instance, so any map one writer fills is visible to writers
            // that run after it in Convert.
            var writerData = new GTFSWriterData(ptNetwork);
            var index = 0;
            // Headers with a null or empty Code are numbered in list order. With codes "A", "",
            // null, the second becomes "Code1" and the third "Code2".
            ptNetwork.TripHeaders.Where(x => string.IsNullOrEmpty(x.Code)).ToList().ForEach(x => x.Code = $"Code{++index}");
            _stopTimeWriter = new GTFSStopTimeWriter(writerData);
            _routeWriter = new GTFSRouteWriter(writerData);
            _stopWriter = new GTFSStopWriter(writerData);
            _tripWriter = new GTFSTripWriter(writerData);
            _calendarWriter = new GTFSCalendarWriter(writerData);
            _agencyWriter = new GTFSAgencyWriter(writerData);
        }

        public GTFSFeed Convert()
        {
            var feed = new GTFSFeed();
            // ToList materialises each writer's sequence before adding it. Calendars, routes,
            // trips, stops, stop times and agencies are produced in that order.
            _calendarWriter.WriteCalendars().ToList().ForEach(x => feed.Calendars.Add(x));
            _routeWriter.WriteRoutes().ToList().ForEach(x => feed.Routes.Add(x));
            _tripWriter.WriteTrips().ToList().ForEach(x => feed.Trips.Add(x));
            _stopWriter.WriteStops().ToList().ForEach(x => feed.Stops.Add(x));
            _stopTimeWriter.WriteStopTimes().ToList().ForEach(x => feed.StopTimes.Add(x));
            _agencyWriter.WriteAgencies().ToList().ForEach(x => feed.Agencies.Add(x));
            return feed;
        }
    }
}
