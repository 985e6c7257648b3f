/*
 * Turns the GTFS feed into trip headers and per-stop trip times for a set of services within a
 * date window. Trips whose calendar shares a day with the window each get a header flagged with
 * those weekdays, plus their stop times and any runs the frequency reader derives. All trip times
 * are then numbered from 1, and headers of one route header whose stop-time hashes match are
 * merged. Date ranges, calendar intersections and trip header ids sit in static members shared by
 * every instance; each call resets the date caches but not the ids.
 */
using Privora.IO.Contract.CIF.Lite;
using Privora.IO.Core.Extensions;
using Privora.IO.Core.Importers;
using GTFS.Entities;
using GTFS.Entities.Enumerations;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;

namespace Privora.IO.Core.Helper.GTFSToPTNetwork
{
    public class GTFSTripReader : GTFSReaderBase
    {
        /// <summary>
        /// Maps a midnight-normalised start and end pair to its expanded dates; the dictionary is
        /// null until Reset runs, so GetDatesRange fails before that.
        /// </summary>
        private class DateTimeDictionaryCache
        {
            public static void Reset()
            {
                DatesRangeKeyValuePairs = new Dictionary<Tuple<DateTime, DateTime>, IEnumerable<DateTime>>();
            }

            public static Dictionary<Tuple<DateTime, DateTime>, IEnumerable<DateTime>> DatesRangeKeyValuePairs { get; set; }
        }

        /// <summary>
        /// Each construction replaces the static CalendarDatesCache, discarding intersections
        /// cached through any other instance.
        /// </summary>
        public GTFSTripReader(GTFSReaderData gtfsReaderData) : base(gtfsReaderData)
        {
            CalendarDatesCache = new Dictionary<string, IEnumerable<DateTime>>();
        }

        /// <summary>
        /// Keyed by service id only, so the first date range requested for a service is reused for
        /// any later range within the same call.
        /// </summary>
        public static IDictionary<string, IEnumerable<DateTime>> CalendarDatesCache { get; private set; }

        private static readonly string _stringTrue = "1";
        private static readonly string _stringFalse = "0";

        /// <summary>
        /// Maps a trip code to its header id; nothing in this class clears it, so a trip keeps its
        /// header id across calls and instances.
        /// </summary>
        public static Dictionary<string, int> TripHeaderIds { get; private set; } = new Dictionary<string, int>();
        private static int _tripHeaderPk;
        /// <summary>
        /// Never assigned, so it stays 0; a stop's own missing arrival or departure time becomes 0.
        /// </summary>
        private readonly int MissingStopTime;
        private readonly int MissingStopId = -1;

        /// <summary>
        /// Trips are grouped by route id once; a route with no trips yields an empty group rather
        /// than failing. Every trip is checked against the same window, which keeps the
        /// service-keyed intersection cache valid within the call.
        /// </summary>
        public Tuple<IList<TripHeader>, IList<TripTime>> GetTripHeadersAndTripTimes(List<Service> services, List<RouteHeader> routeHeaders, DateTime startDate, DateTime endDate)
        {
            var tripHeaders = new List<TripHeader>();
            var tripTimes = new List<TripTime>();
            var trips = GtfsFeed.Trips.ToLookup(trip => trip.RouteId, trip => trip);
            // Clears range expansions and intersections from earlier calls so range lookups start
            // from an empty cache.
            DateTimeDictionaryCache.Reset();
            CalendarDatesCache.Clear();
            foreach (var service in services)
            {
                var routeId = GTFSReaderData.RouteIds[service.ServiceId];
                foreach (var trip in trips[routeId])
                {
                    // A trip is kept only if its service runs on at least one day of the window;
                    // GetTripHeader reuses this cached intersection.
                    if (GetSelectedDateIntersectWithCalendars(startDate, endDate, trip.ServiceId, GTFSReaderData).Any())
                    {
                        var routeHeaderId = GTFSReaderData.RouteIdDirectionIdRouteIndex[new Tuple<string, DirectionType?>(trip.RouteId, trip.Direction)];
                        var tripHeader = GetTripHeader(trip, routeHeaderId, GetVehicleType(trip.RouteId), startDate, endDate, GTFSReaderData);
                        tripHeaders.Add(tripHeader);

                        // Frequency-derived headers are appended to tripHeaders here, so they join
                        // deduplication like the trip's own header.
                        var tripTimesResult = GetTripTimesFromFrequencies(routeHeaderId, tripHeader, trip, startDate, endDate, tripHeaders);
                        tripTimes.AddRange(tripTimesResult);
                    }
                }
            }
            // Numbering runs before duplicates are removed, so surviving trip times can have gaps
            // in TripTimeId.
            SetTripTimeIds(tripTimes);
            var results = RemoveDuplicateTripHeaders(tripHeaders, tripTimes);
            return new Tuple<IList<TripHeader>, IList<TripTime>>(results.Item1, results.Item2);
        }


        /// <summary>
        /// Order-sensitive: starting from 487, each item multiplies the running value by 31 and
        /// adds its hash. An empty list gives 487; one item with hash h gives 15097 + h.
        /// </summary>
        private int GetSequenceHashCode(IEnumerable<TripTime> sequence)
        {
            return sequence.Aggregate(487, (current, item) => current * 31 + GetHashCode(item));
        }

        /// <summary>
        /// ConcurrentBag has no range add, so elements are added one at a time in enumeration
        /// order.
        /// </summary>
        public static void AddRange<T>(ConcurrentBag<T> @this, IEnumerable<T> toAdd)
        {
            foreach (var element in toAdd)
            {
                @this.Add(element);
            }
        }

        /// <summary>
        /// Headers count as duplicates when they share a route header id and their trip time
        /// sequences hash to the same value. The lists passed in are changed in place and returned.
        /// </summary>
        private Tuple<IList<TripHeader>, IList<TripTime>> RemoveDuplicateTripHeaders(List<TripHeader> tripHeaders, List<TripTime> tripTimes)
        {
            var tripTimesGroupingByTripHeaderId = tripTimes.ToLookup(x => x.TripHeaderId);

            var tripHeaderIdToBeKept = new ConcurrentBag<int>();
            var tripHeaderTripTimesHashDictionary = new ConcurrentDictionary<int, int>();
            var tripHeadersGroupedByRouteHeaderId = tripHeaders.ToLookup(x => x.RouteHeaderId);
            // One hash per header, computed in parallel; a header with no trip times hashes to
            // 487, and TryAdd keeps the first value if two headers share a TripHeaderId.
            Parallel.ForEach(tripHeaders, (tripheader) =>
            {
                var tripTimesList = tripTimesGroupingByTripHeaderId[tripheader.TripHeaderId].ToList();
                tripHeaderTripTimesHashDictionary.TryAdd(tripheader.TripHeaderId, GetSequenceHashCode(tripTimesList));
                return;
            });

            var toBeRemovedHashet = new HashSet<int>();
            // Within a route header group, the first header of a set with equal hashes is kept,
            // each later one is marked for removal, and the kept header gains the union of their
            // weekday flags. Example: A runs Monday to Friday, C only Saturday, same hash; C is
            // removed and A ends up flagged Monday to Saturday.
            foreach (var group in tripHeadersGroupedByRouteHeaderId)
            {
                var headers = @group.ToList();
                foreach (var header in headers)
                {
                    if (toBeRemovedHashet.Contains(header.TripHeaderId))
                    {
                        continue;
                    }
                    foreach (var otherHeader in headers)
                    {
                        if ((header.TripHeaderId != otherHeader.TripHeaderId) && (tripHeaderTripTimesHashDictionary[header.TripHeaderId] == tripHeaderTripTimesHashDictionary[otherHeader.TripHeaderId]))
                        {
                            tripHeaderIdToBeKept.Add(header.TripHeaderId);
                            toBeRemovedHashet.Add(otherHeader.TripHeaderId);
                            MatchWorkingDaysBetweenTripHeaders(header, otherHeader);
                        }
                    }
                }
            }

            var tripHeadersToBeKeptHashset = new HashSet<int>(tripHeaderIdToBeKept);
            // An id marked as kept is never removed; the headers and every trip time carrying a
            // removed id are then dropped.
            toBeRemovedHashet.RemoveWhere(x => tripHeadersToBeKeptHashset.Contains(x));
            tripHeaders.RemoveAll(x => toBeRemovedHashet.Contains(x.TripHeaderId));
            tripTimes.RemoveAll(x => toBeRemovedHashet.Contains(x.TripHeaderId));

            return new Tuple<IList<TripHeader>, IList<TripTime>>(tripHeaders, tripTimes);
        }

        /// <summary>
        /// Returns midnight of the same day with Kind Unspecified; DateTime equality compares ticks
        /// only, so dates match by day.
        /// </summary>
        private static DateTime RemoveTime(DateTime dateTime)
        {
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 0, 0, 0);
        }

        /// <summary>
        /// Yields every midnight from start to end inclusive: 10:00 on one day to 08:00 two days
        /// later gives 3 dates. An end one day before the start gives an empty range; earlier
        /// still, Enumerable.Range throws for the negative count. The cached value is a deferred
        /// query, rebuilt on each enumeration.
        /// </summary>
        private static IEnumerable<DateTime> GetDatesRange(DateTime startDate, DateTime endDate)
        {
            startDate = RemoveTime(startDate);
            endDate = RemoveTime(endDate);
            var keyTuple = new Tuple<DateTime, DateTime>(startDate, endDate);
            if (DateTimeDictionaryCache.DatesRangeKeyValuePairs.ContainsKey(keyTuple))
            {
                return DateTimeDictionaryCache.DatesRangeKeyValuePairs[keyTuple];
            }

            var datesRange = Enumerable.Range(0, 1 + endDate.Subtract(startDate).Days)
                             .Select(offset => startDate.AddDays(offset))
                             .Select(x => RemoveTime(x));
            DateTimeDictionaryCache.DatesRangeKeyValuePairs.Add(keyTuple, datesRange);
            return datesRange;
        }

        /// <summary>
        /// ORs each weekday flag of the second header into the first; the second header is left
        /// unchanged.
        /// </summary>
        private static void MatchWorkingDaysBetweenTripHeaders(TripHeader tripHeader, TripHeader tripheader2)
        {
            tripHeader.Saturday = (tripHeader.Saturday == _stringTrue || tripheader2.Saturday == _stringTrue) ? _stringTrue : _stringFalse;
            tripHeader.Sunday = (tripHeader.Sunday == _stringTrue || tripheader2.Sunday == _stringTrue) ? _stringTrue : _stringFalse;
            tripHeader.Monday = (tripHeader.Monday == _stringTrue || tripheader2.Monday == _stringTrue) ? _stringTrue : _stringFalse;
            tripHeader.Tuesday = (tripHeader.Tuesday == _stringTrue || tripheader2.Tuesday == _stringTrue) ? _stringTrue : _stringFalse;
            tripHeader.Wednesday = (tripHeader.Wednesday == _stringTrue || tripheader2.Wednesday == _stringTrue) ? _stringTrue : _stringFalse;
            tripHeader.Thursday = (tripHeader.Thursday == _stringTrue || tripheader2.Thursday == _stringTrue) ? _stringTrue : _stringFalse;
            tripHeader.Friday = (tripHeader.Friday == _stringTrue || tripheader2.Friday == _stringTrue) ? _stringTrue : _stringFalse;
        }

        /// <summary>
        /// Computes ((StopId * 397) ^ DepartureTime) * 397 ^ ArrivalTime; next-stop fields and
        /// TripHeaderId are left out, so identical timings under different headers hash equal.
        /// Example: 1, 2, 3 gives 397 ^ 2 = 399, 399 * 397 = 158403, then ^ 3 = 158400.
        /// </summary>
        private int GetHashCode(TripTime obj)
        {
            return (obj.StopId * 397 ^ obj.DepartureTime) * 397 ^ obj.ArrivalTime;
        }

        /// <summary>
        /// StartDate and EndDate hold the requested window, not the service's dates. A weekday is
        /// flagged "1" only if a date in the window's intersection with the calendar falls on it; a
        /// two-day window over a daily service flags just those two days.
        /// </summary>
        public static TripHeader GetTripHeader(Trip trip, int routeHeaderId, VehicleType vehicleType, DateTime startDate, DateTime endDate, GTFSReaderData gtfsReaderData)
        {
            var serviceId = trip.ServiceId;
            var selectedDatesIntersection = GetSelectedDateIntersectWithCalendars(startDate, endDate, serviceId, gtfsReaderData);
            var weekDaysIntersection = new HashSet<DayOfWeek>(selectedDatesIntersection.ToList().Select(x => x.DayOfWeek).ToList());
            _tripHeaderPk++;
            return new TripHeader
            {
                VehicleType = vehicleType,
                StartDate = startDate,
                EndDate = endDate,
                Friday = weekDaysIntersection.Contains(DayOfWeek.Friday) ? _stringTrue : _stringFalse,
                Sunday = weekDaysIntersection.Contains(DayOfWeek.Sunday) ? _stringTrue : _stringFalse,
                Monday = weekDaysIntersection.Contains(DayOfWeek.Monday) ? _stringTrue : _stringFalse,
                Tuesday = weekDaysIntersection.Contains(DayOfWeek.Tuesday) ? _stringTrue : _stringFalse,
                Wednesday = weekDaysIntersection.Contains(DayOfWeek.Wednesday) ? _stringTrue : _stringFalse,
                Thursday = weekDaysIntersection.Contains(DayOfWeek.Thursday) ? _stringTrue : _stringFalse,
                Saturday = weekDaysIntersection.Contains(DayOfWeek.Saturday) ? _stringTrue : _stringFalse,
                RouteHeaderId = routeHeaderId,
                TripHeaderId = GetTripHeaderId(trip.Id),
                Code = trip.Id
            };
        }

        /// <summary>
        /// The first code ever seen gets 0, each unseen code gets the current maximum plus one, and
        /// a known code returns its stored id: codes a, b, a give 0, 1, 0.
        /// </summary>
        internal static int GetTripHeaderId(string code)
        {
            var nextTripHeaderId = 0;
            if (!TripHeaderIds.Any())
            {
                TripHeaderIds.Add(code, nextTripHeaderId);
            }
            else if (!TripHeaderIds.TryGetValue(code, out nextTripHeaderId))
            {
                nextTripHeaderId = TripHeaderIds.Values.Max() + 1;
                TripHeaderIds.Add(code, nextTripHeaderId);
            }

            return nextTripHeaderId;
        }

        /// <summary>
        /// Returns the window's dates on which the service runs, cached per service id. A service
        /// missing from ServiceCalendarsDictionary leaves calendar null, so only its calendar-date
        /// exceptions count. The cached Intersect is deferred and yields each date once in window
        /// order.
        /// </summary>
        private static IEnumerable<DateTime> GetSelectedDateIntersectWithCalendars(DateTime startDate, DateTime endDate, string serviceId, GTFSReaderData gtfsReaderData)
        {
            if (CalendarDatesCache.Keys.Contains(serviceId))
            {
                return CalendarDatesCache[serviceId];
            }

            gtfsReaderData.ServiceCalendarsDictionary.TryGetValue(serviceId, out var calendar);
            var calendarDates = gtfsReaderData.CalendarDatesGroupingByServiceId[serviceId];

            var datesRange = GetDatesRange(startDate, endDate);
            var calendarDatesRange = GetCalendarDateRange(calendar, calendarDates);
            var intersect = datesRange.Intersect(calendarDatesRange);
            CalendarDatesCache.Add(serviceId, intersect);
            return intersect;
        }
        /// <summary>
        /// Takes the calendar's range on its active weekdays, adds Added dates, then drops Removed
        /// ones, so a date both added and removed is excluded. Example: a Monday-only calendar over
        /// two weeks plus one added Saturday gives three dates.
        /// </summary>
        private static IEnumerable<DateTime> GetCalendarDateRange(Calendar calendar, IEnumerable<CalendarDate> calendarDates)
        {
            var result = new List<DateTime>();
            if (calendar != null)
            {
                result.AddRange(GetDatesRange(calendar.StartDate, calendar.EndDate));
                RemoveNonOperativeDates(calendar, result);
            }
            var calendarDatesGroupingByStatus = calendarDates.ToLookup(date => date.ExceptionType, calendarDate => calendarDate.Date);
            result.AddRange(calendarDatesGroupingByStatus[ExceptionType.Added]);
            result.RemoveAll(x => calendarDatesGroupingByStatus[ExceptionType.Removed].Contains(x));
            return result.Distinct().ToList();
        }

        /// <summary>
        /// Drops each date whose weekday flag is false; a calendar with every flag false leaves the
        /// list empty.
        /// </summary>
        private static void RemoveNonOperativeDates(Calendar calendar, List<DateTime> result)
        {
            if (!calendar.Friday)
            {
                result.RemoveAll(x => x.DayOfWeek == DayOfWeek.Friday);
            }

            if (!calendar.Monday)
            {
                result.RemoveAll(x => x.DayOfWeek == DayOfWeek.Monday);
            }

            if (!calendar.Tuesday)
            {
                result.RemoveAll(x => x.DayOfWeek == DayOfWeek.Tuesday);
            }

            if (!calendar.Wednesday)
            {
                result.RemoveAll(x => x.DayOfWeek == DayOfWeek.Wednesday);
            }

            if (!calendar.Thursday)
            {
                result.RemoveAll(x => x.DayOfWeek == DayOfWeek.Thursday);
            }

            if (!calendar.Saturday)
            {
                result.RemoveAll(x => x.DayOfWeek == DayOfWeek.Saturday);
            }

            if (!calendar.Sunday)
            {
                result.RemoveAll(x => x.DayOfWeek == DayOfWeek.Sunday);
            }
        }

        /// <summary>
        /// Uses a Monday-first list, Monday at index 0 and Sunday at 6, so it needs at least seven
        /// entries; values outside the seven DayOfWeek members throw.
        /// </summary>
        public static void SetNonWorkingDays(DayOfWeek dayOfWeek, ref List<bool> weekdays)
        {
            switch (dayOfWeek)
            {
                case DayOfWeek.Sunday:
                    weekdays[6] = false;
                    break;
                case DayOfWeek.Monday:
                    weekdays[0] = false;
                    break;
                case DayOfWeek.Tuesday:
                    weekdays[1] = false;
                    break;
                case DayOfWeek.Wednesday:
                    weekdays[2] = false;
                    break;
                case DayOfWeek.Thursday:
                    weekdays[3] = false;
                    break;
                case DayOfWeek.Friday:
                    weekdays[4] = false;
                    break;
                case DayOfWeek.Saturday:
                    weekdays[5] = false;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(dayOfWeek), dayOfWeek, null);
            }
        }

        private List<TripTime> GetTripTimesByTripId(string tripId, int tripHeaderId)
        {
            // Stop times keep the stop sequence order of TripIdStops; missing next-stop times and
            // ids use -1.
            return GTFSReaderData.TripIdStops.Value[tripId].Select(x =>
            {
                var nextStop = GTFSReaderData.GetNextStopTime(tripId, x.StopSequence);
                var tripTime = new TripTime
                {
                    TripHeaderId = tripHeaderId
                };
                // Unlike next-stop values, which fall back to -1, a stop's own missing times
                // become MissingStopTime, which is 0.
                tripTime.ArrivalTime = x.ArrivalTime?.ToPTTime() ?? MissingStopTime;
                tripTime.DepartureTime = x.DepartureTime?.ToPTTime() ?? MissingStopTime;
                tripTime.StopId = GTFSReaderData.StopIds[x.StopId];
                tripTime.NextStopId = (nextStop == null ? MissingStopId : GTFSReaderData.StopIds[nextStop.StopId]);
                tripTime.NextStopArrivalTime = nextStop == null || nextStop.ArrivalTime == null ? MissingStopId : nextStop.ArrivalTime.Value.ToPTTime();
                tripTime.NextStopDepartureTime = nextStop == null || nextStop.DepartureTime == null ? MissingStopId : nextStop.DepartureTime.Value.ToPTTime();

                return tripTime;
            }).ToList();
        }

        /// <summary>
        /// The trip's own stop times followed by any extra ones the frequency reader derives; the
        /// headers of those extra runs are added to tripHeaders.
        /// </summary>
        private IEnumerable<TripTime> GetTripTimesFromFrequencies(int routeHeaderId, TripHeader tripHeader, Trip trip, DateTime startDate, DateTime endDate, List<TripHeader> tripHeaders)
        {
             // The base times carry this header's id and go to a new frequency reader built for
             // each trip; the same list is then extended and returned.
             var tripTimes = GetTripTimesByTripId(trip.Id, tripHeader.TripHeaderId);
            var frequencyReader = new GTFSFrequencyReader(GTFSReaderData);
            var tripHeadersAndTripTimesFrequency = frequencyReader.GetTripHeadersTripTimesByFrequencies(routeHeaderId, trip, tripTimes, startDate, endDate);
            tripTimes.AddRange(tripHeadersAndTripTimesFrequency.Item2);
            tripHeaders.AddRange(tripHeadersAndTripTimesFrequency.Item1);
            return tripTimes;
        }

        /// <summary>
        /// Assigns 1, 2, 3 and so on in enumeration order, overwriting any TripTimeId already set,
        /// frequency-derived times included.
        /// </summary>
        private static void SetTripTimeIds(IEnumerable<TripTime> tripTimesResult)
        {
            var cont = 0;
            foreach (var tripTime in tripTimesResult)
            {
                cont++;
                tripTime.TripTimeId = cont;
            }
        }
    }
}
