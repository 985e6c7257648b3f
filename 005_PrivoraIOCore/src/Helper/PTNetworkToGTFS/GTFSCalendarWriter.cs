/*
 * Turns trip headers into GTFS calendars, one for each distinct combination of the seven weekday
 * flags plus start and end date. It also stores in the shared GTFSWriterData which trip header ids
 * fall under each numeric service id, and the trip writer reads this map later. So WriteCalendars
 * must run before GTFSTripWriter.WriteTrips. Calendar service ids and map keys come from two
 * counters that walk the same group order, so they line up.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Privora.IO.Contract.CIF.Lite;
using GTFS.Entities;
using Calendar = GTFS.Entities.Calendar;

namespace Privora.IO.Core.Helper.PTNetworkToGTFS
{
    public class GTFSCalendarWriter : GTFSWriterBase
    {
        public GTFSCalendarWriter(GTFSWriterData gtfsWriterData) : base(gtfsWriterData)
        {
        }

        public IEnumerable<Calendar> WriteCalendars()
        {
            // Anonymous-type keys compare all nine members by value, so headers with the same days
            // but a different EndDate land in separate groups. ToList fixes the group order so
            // both later passes see it.
            var calendarGroups = SpitfirePTNetwork.TripHeaders.GroupBy(tripHeader => new {
                                                                          Saturday = tripHeader.Saturday,
                                                                          Sunday = tripHeader.Sunday,
                                                                          Monday = tripHeader.Monday,
                                                                          Tuesday = tripHeader.Tuesday,
                                                                          Wednesday = tripHeader.Wednesday,
                                                                          Thursday = tripHeader.Thursday,
                                                                          Friday = tripHeader.Friday,
                                                                          StartDate = tripHeader.StartDate,
                                                                          EndDate = tripHeader.EndDate
                                                                      }).ToList();
            var serviceId = 0;
            // The pre-increment gives keys 1..n in group order. For example, three groups give
            // keys 1, 2 and 3, each holding that group's trip header ids. This replaces any map
            // already in the shared data.
            GTFSWriterData.ServiceIdTripHeaderIds = calendarGroups.ToDictionary(grouping => ++serviceId, grouping => grouping.Select(x => x.TripHeaderId).ToList());
            // Day flags are strings, and only exactly "1" means the service runs; "0", "Y" or null
            // all become false.
            var calendars = calendarGroups.Select(tripHeaders => new Calendar {
                                                      EndDate = tripHeaders.Key.EndDate,
                                                      StartDate = tripHeaders.Key.StartDate,
                                                      Saturday = tripHeaders.Key.Saturday == "1",
                                                      Sunday = tripHeaders.Key.Sunday == "1",
                                                      Monday = tripHeaders.Key.Monday == "1",
                                                      Tuesday = tripHeaders.Key.Tuesday == "1",
                                                      Thursday = tripHeaders.Key.Thursday == "1",
                                                      Friday = tripHeaders.Key.Friday == "1",
                                                      Wednesday = tripHeaders.Key.Wednesday == "1"
                                                  }).ToList();
            // This counter restarts at 0 and follows the same order as serviceId above, so the
            // calendar with ServiceId "2" describes the trips under key 2 of
            // ServiceIdTripHeaderIds.
            var id = 0;
            foreach (var calendar in calendars)
            {
                calendar.ServiceId = (++id).ToString(CultureInfo.InvariantCulture);
            }
            return calendars;
        }
    }
}
