/*
 * Expands a GTFS trip that runs on a headway into one trip header and one set of stop times per
 * departure. For each frequency row of the trip, departures are stepped from its start time to its
 * end time by the headway, and each departure is offset from the template trip's first departure.
 * The template stop times are then shifted by that offset and tagged with the new header's id.
 * Frequency times are read by ParseSecondsOfDay, while stop times go through GetTimeSpanFromString
 * and are turned back into integers by GetTime.
 */
using Privora.IO.Contract.CIF.Lite;
using Privora.IO.Contract.Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GTFS;
using PointMap;

namespace Privora.IO.Core.Helper.GTFSToPTNetwork
{
    /// <summary>
    /// Read Frequencies.txt file
    /// Left assumption that trips inside frequencies.txt file are in trips.txt file also
    /// </summary>
    public class GTFSFrequencyReader : GTFSReaderBase
    {
        public GTFSFrequencyReader(GTFSReaderData gtfsReaderData)
            : base(gtfsReaderData)
        {
        }

        public Tuple<IEnumerable<TripHeader>, IEnumerable<TripTime>> GetTripHeadersTripTimesByFrequencies(int routeHeaderId,
            GTFS.Entities.Trip trip, IList<TripTime> tripTimes, DateTime startDate, DateTime endDate)
        {            
            // Matching frequency rows are handled in feed order; a trip with no rows returns two
            // empty sequences.
            var frequencies = GtfsFeed.Frequencies.Where(x => x.TripId == trip.Id);
            var tripHeaders = new List<TripHeader>();
            var tripTimesResult = new List<TripTime>();
            foreach (var frequencyInfo in frequencies)
            {
                double startTime = ParseSecondsOfDay(frequencyInfo.StartTime); //In seconds
                double endTime = ParseSecondsOfDay(frequencyInfo.EndTime); //In seconds
                int freqInSeconds = Int32.Parse(frequencyInfo.HeadwaySecs);
                // The end time is inclusive: a start of 06:00:00 (21600), an end of 07:00:00
                // (25200) and a headway of 1800 step through 21600, 23400 and 25200, giving three
                // candidate departures.
                for (double timeSeconds = startTime; timeSeconds <= endTime; timeSeconds += freqInSeconds)
                {
                    // The first template stop time sets the reference point; an empty tripTimes
                    // list makes First throw InvalidOperationException as soon as a slot is
                    // reached.
                    TimeSpan firstStopDepartureTime = GetTimeSpanFromString(tripTimes.First().DepartureTime.ToString(CultureInfo.InvariantCulture));
                    TimeSpan subtract = TimeSpan.FromSeconds(timeSeconds).Subtract(firstStopDepartureTime);
                    // Slots less than one second after the template's own first departure are
                    // skipped. With a template leaving at 06:00:00, the 21600 slot (offset 0)
                    // yields nothing, and only the 06:30 and 07:00 copies are made.
                    if (subtract.TotalSeconds < 1) continue;
                    // Each generated departure gets its own header built from the GTFS trip, with
                    // the trip's code and an id of its own.
                    var tripHeader = GTFSTripReader.GetTripHeader(trip, routeHeaderId, 
                        GetVehicleType(trip.RouteId), startDate, endDate, GTFSReaderData);
                    // Appending the slot's seconds to the GTFS trip id gives each copy a distinct
                    // key, for example T1@23400.
                    tripHeader.TripHeaderId = GTFSTripReader.GetTripHeaderId(trip.Id + "@" + timeSeconds.ToString(CultureInfo.InvariantCulture));
                    tripHeaders.Add(tripHeader);                                          
                    // Each slot hands the result of Clone, not tripTimes itself, to UpdateTimes,
                    // which writes the shifted times into that result's items.
                    UpdateTimes(tripTimes.Clone().ToList(), subtract, tripHeader, tripTimesResult);                   
                }
            }
            return new Tuple<IEnumerable<TripHeader>, IEnumerable<TripTime>>(tripHeaders, tripTimesResult);
        }

        private static double ParseSecondsOfDay(string time)
        {
            // GTFS times may have hours of 24 or more for service past midnight.
            var parts = time.Trim().Split(':');
            // Hours, minutes and seconds are summed, and missing parts count as 0. For example,
            // "25:10" gives 25*3600 + 10*60 = 90600; a non-numeric part makes Int32.Parse throw
            // FormatException.
            return Int32.Parse(parts[0], CultureInfo.InvariantCulture) * 3600
                + (parts.Length > 1 ? Int32.Parse(parts[1], CultureInfo.InvariantCulture) * 60 : 0)
                + (parts.Length > 2 ? Int32.Parse(parts[2], CultureInfo.InvariantCulture) : 0);
        }

        private static void UpdateTimes(IEnumerable<TripTime> copiedTripTimes,
     TimeSpan subtract, TripHeader copyOfTripHeader, List<TripTime> tripTimesResult)
        {
            foreach (var copiedTripTime in copiedTripTimes)
            {
                copiedTripTime.ArrivalTime = GetTime(copiedTripTime.ArrivalTime, subtract);
                copiedTripTime.DepartureTime = GetTime(copiedTripTime.DepartureTime, subtract);
                // The next stop's times move too; the last stop has none (-1) to move.
                if (copiedTripTime.NextStopId >= 0)
                {
                    copiedTripTime.NextStopArrivalTime = GetTime(copiedTripTime.NextStopArrivalTime, subtract);
                    copiedTripTime.NextStopDepartureTime = GetTime(copiedTripTime.NextStopDepartureTime, subtract);
                }
                copiedTripTime.TripHeaderId = copyOfTripHeader.TripHeaderId;
                tripTimesResult.Add(copiedTripTime);
            }
        }

        private static int GetTime(int time, TimeSpan subtract)
        {
            // Converts the integer time to a TimeSpan through its invariant string form, adds the
            // offset, and turns the ToStringTime text back into an integer with Convert.ToInt32.
            return Convert.ToInt32(GetTimeSpanFromString(time.ToString(CultureInfo.InvariantCulture))
                .Add(subtract).ToStringTime());
        } 
    }
}
