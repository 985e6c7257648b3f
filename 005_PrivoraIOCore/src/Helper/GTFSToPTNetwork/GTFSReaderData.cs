/*
 * Wraps a GTFS feed together with lookup tables built from it once, in the constructor, for the
 * GTFS reader classes to share. The constructor first sets empty defaults and then rewrites
 * extended route types to standard ones, logging a warning for each it cannot map. It then fills
 * the dictionaries, so converted types reach RotueTypes. Stops and distinct routes get 1-based
 * integer indexes in feed order, and RouteIds maps those indexes back to GTFS route ids. Validate
 * later gives stop ids that stop times use but the stop list lacks their own new indexes and logs
 * an error for each one.
 */
using Privora.IO.Contract.CIF.Lite;
using Privora.IO.Library;
using GTFS;
using GTFS.Entities;
using GTFS.Entities.Collections;
using GTFS.Entities.Enumerations;
using PointMap;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Calendar = GTFS.Entities.Calendar;

namespace Privora.IO.Core.Helper.GTFSToPTNetwork
{
    public class GTFSReaderData
    {
        #region Dictionaries

        /// <summary>
        /// GTFS stop id to 1-based position in the feed's stop list, with any ids added by Validate
        /// numbered after the highest.
        /// </summary>
        public Dictionary<string, int> StopIds;

        public Dictionary<int, string> RouteIds { get;  set; }
        /// <summary>
        /// Route id to 1-based position among distinct routes, e.g. routes A, B, A give A=1 and
        /// B=2.
        /// </summary>
        public Dictionary<string, int> GTFSRouteIdIndex;

        public Dictionary<string, int> ServiceIds;

        public Dictionary<string, string> AgencyNames;

        public Dictionary<string, string> RouteShortNames;
        /// <summary>
        /// Static, so it is shared by all instances and replaced whenever another GTFSReaderData is
        /// constructed.
        /// </summary>
        public static Dictionary<string, Trip> Trips;

        public Dictionary<string, int> GTFSTripIdTripPk;

        public Dictionary<string, RouteType> RotueTypes;
        /// <summary>
        /// Starts empty and is filled by GTFSRouteHeaderReader with (route id, direction) to route
        /// header id.
        /// </summary>
        public Dictionary<Tuple<string, DirectionType?>, int> RouteIdDirectionIdRouteIndex { get; set; }
        
        #endregion

        /// <summary>
        /// Per trip id, stop sequence number to stop time; filled from TripIdStops in
        /// FillDictionaries.
        /// </summary>
        public Dictionary<string, Dictionary<uint, StopTime>> StopTimesSequence { get; private set; } = new Dictionary<string, Dictionary<uint, StopTime>>();
        public IDictionary<string, Route> Routes;
        public List<KeyValuePair<int, IEnumerable<string>>> RouteHeaderIdPatternsList;

        public Dictionary<int, IList<string>> RouteHeaderIdTripCodes;

        public ILookup<string, string> RouteIdServiceIds;
        public ILookup<string, Trip> RouteIdTrips;
        
        public ILookup<string, CalendarDate> CalendarDatesGroupingByServiceId;

        public Dictionary<string, Calendar> ServiceCalendarsDictionary;
        /// <summary>
        /// Each trip's stop times in stop sequence order. The lookup is built on first read and
        /// reused; each read still hands out a new Lazy wrapping it.
        /// </summary>
        public Lazy<ILookup<string, StopTime>> TripIdStops
        {

            get
            {

                if (_tripIdStops == null)
                {

                    _tripIdStops = GTFSFeed.StopTimes.OrderBy(x => x.StopSequence).ToLookup(x => x.TripId, x => x);

                }

                return new Lazy<ILookup<string, StopTime>>(() => _tripIdStops);

            }
        }

        public GTFSFeed GTFSFeed { get; }
        public int InternalProjection { get; set; }

        public int ExternalProjection { get; set; }

        public IEnumerable<Tuple<string, VehicleType>> VehicleTypeMapper;

        public List<ImportException> ImportExceptions { get; private set; }
        private ILookup<string, StopTime> _tripIdStops;

        public GTFSReaderData(GTFSFeed gtfsFeed, IEnumerable<Tuple<string, VehicleType>> vehicleTypeMapper)
        {
            // Runs first because the route type conversion below adds to ImportExceptions.
            SetDefaultValues();

            GTFSFeed = gtfsFeed;

            VehicleTypeMapper = vehicleTypeMapper;

            // Changes the Type of the feed's own Route objects in place, before the dictionaries
            // copy those types.
            ConvertExtendedRouteTypesToStandard(GTFSFeed.Routes);

            FillDictionaries();
        }

        private void SetDefaultValues()
        {
            RouteHeaderIdPatternsList = new List<KeyValuePair<int, IEnumerable<string>>>();
            RouteHeaderIdTripCodes = new Dictionary<int, IList<string>>();
            StopIds = new Dictionary<string, int>();
            RouteIdDirectionIdRouteIndex = new Dictionary<Tuple<string, DirectionType?>, int>();
            ImportExceptions = new List<ImportException>();            
        }

        private void FillDictionaries()
        {
            // Adding one makes the indexes 1-based, so the first stop gets 1; a repeated stop id
            // makes ToDictionary throw.
            StopIds = GTFSFeed.Stops.Select((stop, i) => new { stopId = stop.Id, index = i }).ToDictionary(x => x.stopId, x => x.index + 1);
            // DistinctBy keeps the first route of each id, so GTFSRouteIdIndex and RotueTypes have
            // one entry per id.
            var routeList = GTFSFeed.Routes.DistinctBy(x => x.Id).ToList();
            GTFSRouteIdIndex = routeList.Select((route, i) => new { routeId = route.Id, index = i }).ToDictionary(x => x.routeId, x => x.index + 1);
            Trips = GTFSFeed.Trips.ToDictionary(x=>x.Id, x=>x);
            Routes = GTFSFeed.Routes.ToDictionary(x=>x.Id, x=>x);
            RouteIds = GTFSRouteIdIndex.ToDictionary(x => x.Value, z => z.Key);
            RouteShortNames = GTFSFeed.Routes.ToDictionary(x => x.Id, x => x.ShortName);
            RotueTypes = routeList.Select((route, i) => new { routeId = route.Id, route_type = route.Type }).ToDictionary(x => x.routeId, x => x.route_type);
            CalendarDatesGroupingByServiceId = GTFSFeed.CalendarDates.ToLookup(x => x.ServiceId);
            ServiceCalendarsDictionary = GTFSFeed.Calendars.ToDictionary(x => x.ServiceId);
            // Keyed by trip id, each key giving that trip's service id.
            RouteIdServiceIds = GTFSFeed.Trips.ToLookup(trip => trip.Id, trip => trip.ServiceId);
            // Agencies without an id are left out, so routes pointing at them get an empty
            // operator name.
            AgencyNames = GTFSFeed.Agencies.Where(x => x.Id != null).ToDictionary(x => x.Id, x => x.Name);            

            foreach (var grouping in TripIdStops.Value)
            {
                // Stop times arrive ordered by sequence, and ToDictionary throws if one trip
                // repeats a sequence number.
                StopTimesSequence.Add(grouping.Key, grouping.ToDictionary(x => x.StopSequence, x => x));
            }
        }

        private void ConvertExtendedRouteTypesToStandard(IEnumerable<Route> routes)
        {
            // The lowest and highest defined RouteType values; any route type outside this range
            // is treated as extended.
            int routeTypeMin = Enum.GetValues(typeof(RouteType)).Cast<int>().Min();
            int routeTypeMax = Enum.GetValues(typeof(RouteType)).Cast<int>().Max();

            foreach (Route route in routes)
            {
                int extendedRouteType = (int)route.Type;

                if (extendedRouteType < routeTypeMin || extendedRouteType > routeTypeMax)
                {
                    RouteType routeType = default(RouteType);

                    if (RouteTypeExtendedExtensions.TryToRouteType((RouteTypeExtended)extendedRouteType, out routeType))
                    {
                        route.Type = routeType;
                    }
                    else
                    {
                        // Minus one lies outside the defined range and marks the route type as
                        // unsupported.
                        route.Type = (RouteType)(-1);

                        var exception = new RouteImportException(LogType.WARN, route.Id, string.Format("Unsupported RouteType ({0}) found", extendedRouteType));
                        
                        ImportExceptions.Add(exception);
                    }
                }
            }
        }

        public void Validate()
        {
            CheckMissingStops();
        }

        private void CheckMissingStops()
        {
            // After a missing id is added, later stop times with that id find it, so each missing
            // id is logged once.
            foreach (var stoptimes in GTFSFeed.StopTimes)
            {
                if (!StopIds.Keys.Contains(stoptimes.StopId))
                {
                    var exception = new StopImportException(LogType.ERROR, stoptimes.StopId, stoptimes.StopId ?? "");

                    ImportExceptions.Add(exception);

                    //adding dummy stop
                    AddMissingStop(stoptimes.StopId);
                }
            }
        }

        private int AddMissingStop(string stopID)
        {
            // Max throws InvalidOperationException when StopIds is empty; with a highest index of
            // 40 the new stop gets 41 and 40 is returned.
            var id = StopIds.Max(x => x.Value);

            StopIds.Add(stopID, id + 1);

            return id;
        }


        internal StopTime GetNextStopTime(string tripId, uint sequence)
        {

            // The stop time with the next higher sequence, or null at the trip's last stop. An
            // unknown trip id throws KeyNotFoundException.
            return StopTimesSequence[tripId].Values.Where(x => x.StopSequence > sequence).MinBy(x => x.StopSequence);

        }

    }

}
