/*
 * Checks every trip of a PTNetwork for three timing problems between consecutive stops: travelling
 * backwards in time, zero travel time over more than 2000 metres, and a straight-line speed above
 * a threshold. Validate walks services, their routes and those routes' trips, and ValidateTrip
 * runs all three checks on each trip's times. Each check logs only the first offending link, marks
 * the trip suspended and stops, so one trip can be logged up to three times.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Privora.IO.Contract.CIF.Lite;
using Privora.IO.Library;
using PointMap;

namespace Privora.IO.Core.Helper.GTFSToPTNetwork
{
    /// <summary>
    /// Class that enclose validate alrogithm implementation
    /// 6.1 Backward Timing Links
    /// 6.2 Fast Timing Links
    /// 6.3 Long-distance timing links with zero travel time
    /// </summary>
    internal class PTNetworkValidator
    {
        /// <summary>
        /// In metres; compared with the rounded metre distance using a strict greater-than.
        /// </summary>
        private const double LongDistance = 2000.0;
        /// <summary>
        /// Compared with the rounded speed in km/h computed in CheckFastTimingLinks.
        /// </summary>
        private const double FastTimingLinkThreshold = 193.07999999999998;
        private readonly PTNetwork _ptNetwork;

        public PTNetworkValidator(PTNetwork pTNetwork)
        {
            _ptNetwork = pTNetwork;

            #region  Init Stops Dictionary for Performance!
            // ToDictionary throws ArgumentException if two stops share a StopId, so construction
            // fails on such a network.
            StopsDictionary = _ptNetwork.Stops.ToDictionary(x => x.StopId, x => x);
            #endregion
        }

        public Dictionary<int,Stop> StopsDictionary { get; }

        public void Validate()
        {
            foreach (var service in _ptNetwork.Services)
            {
                // Routes are matched to services by ServiceId, so a route whose ServiceId matches
                // no service is never validated.
                var routes = _ptNetwork.RouteHeaders.Where(x => x.ServiceId == service.ServiceId);
                foreach (var route in routes)
                {
                    var trips = _ptNetwork.TripHeaders.Where(x => x.RouteHeaderId == route.RouteHeaderId);
                    foreach (var trip in trips)
                    {
                        ValidateTrip(trip,service);   
                    }
                }                
            }
        }

        private void ValidateTrip(TripHeader trip, BaseService service)
        {
            // Times keep the order of the TripTimes list; nothing here sorts them by stop
            // sequence.
            var tripTimes = _ptNetwork.TripTimes.Where(x => x.TripHeaderId == trip.TripHeaderId).ToList();
            CheckBackwardTimingLinks(tripTimes, trip, service);
            CheckLongDistanceZeroTimeLinks(tripTimes, trip, service);
            CheckFastTimingLinks(tripTimes, trip, service);
        }

        private void CheckBackwardTimingLinks(IEnumerable<TripTime> tripTimes, TripHeader trip, BaseService service)
        {
            foreach (var tripTime in tripTimes)
            {
                // Links from the last stop (NextStopId below 0) or touching a stop missing from
                // StopsDictionary are skipped, so the lookups below always find their keys.
                if (tripTime.NextStopId >= 0 && StopsDictionary.ContainsKey(tripTime.StopId) && StopsDictionary.ContainsKey(tripTime.NextStopId))
                {                                        
                    // Travel time is the next stop's arrival minus this stop's departure, both in
                    // seconds: a departure at 10:05 with the next arrival at 10:03 gives -120 and
                    // is logged.
                    double traversalTimeInSeconds = tripTime.NextStopArrivalTime.TimeNumberToSecond() - tripTime.DepartureTime.TimeNumberToSecond();
                    if (traversalTimeInSeconds < 0)
                    {                                                                   
                        _ptNetwork.AddLog(LogType.BackwardTimingLinks, $"Service {service.Number}, Stop ID {StopsDictionary[tripTime.NextStopId].Code}, Dept Time {tripTime.NextStopDepartureTime}, Arr Time {tripTime.NextStopArrivalTime}, " +
                            $"Previous Stop ID {StopsDictionary[tripTime.StopId].Code} Dept Time, {tripTime.DepartureTime} Arr Time {tripTime.ArrivalTime}");
                        trip.Suspend = true;
                        break;
                    }
                }
            }
        }

        private void CheckLongDistanceZeroTimeLinks(IEnumerable<TripTime> tripTimes, TripHeader trip, BaseService service)
        {
            foreach (var tripTime in tripTimes)
            {
                if (tripTime.NextStopId >= 0 && StopsDictionary.ContainsKey(tripTime.StopId) && StopsDictionary.ContainsKey(tripTime.NextStopId))
                {
                    double traversalTimeInSeconds = tripTime.NextStopArrivalTime.TimeNumberToSecond() - tripTime.DepartureTime.TimeNumberToSecond();
                    // Only links with approximately zero travel time are measured here; links with
                    // non-zero times are left to CheckFastTimingLinks.
                    if (traversalTimeInSeconds.IsApproximatelyEquals(0.0))
                    {
                        var stop = StopsDictionary[tripTime.StopId];
                        var nextStop = StopsDictionary[tripTime.NextStopId];
                        var dist = LocationHelpers.Distance(stop.YCoord, stop.XCoord, nextStop.YCoord, nextStop.XCoord, LocationHelpers.DistanceUnit.Kilometers);
                        // Kilometres become whole metres: 2.0004 km rounds to 2000 and passes,
                        // while 2.0006 km rounds to 2001 and is logged.
                        dist = Math.Round(dist * 1000.0, 0);
                        if (dist > LongDistance)
                        { 
                            _ptNetwork.AddLog(LogType.LongDistanceZeroTimeLinks, $"Service {service.Number}, Leave {stop.Code} at {tripTime.DepartureTime}," + 
                                $" arrive at same time to {nextStop.Code} and distance is {dist}");
                            trip.Suspend = true;
                            break;
                        }
                    }
                }
            }
        }

        private void CheckFastTimingLinks(IEnumerable<TripTime> tripTimes, TripHeader trip, BaseService service)
        {
            foreach (var tripTime in tripTimes)
            {
                if (tripTime.NextStopId >= 0 && StopsDictionary.ContainsKey(tripTime.StopId) && StopsDictionary.ContainsKey(tripTime.NextStopId))
                {
                    double traversalTimeInSeconds = tripTime.NextStopArrivalTime.TimeNumberToSecond() - tripTime.DepartureTime.TimeNumberToSecond();
                    // Zero-time links are excluded, so the speed is not computed from a zero
                    // travel time.
                    if (!traversalTimeInSeconds.IsApproximatelyEquals(0.0))
                    {
                        var stop = StopsDictionary[tripTime.StopId];
                        var nextStop = StopsDictionary[tripTime.NextStopId];                        
                        //We currently do not have the information about shapes to calclulate real distance.  Hence we must currently use the as-the-crow-flies
                        //distance between two points
                        var dist = LocationHelpers.Distance(stop.YCoord, stop.XCoord, nextStop.YCoord, nextStop.XCoord, LocationHelpers.DistanceUnit.Kilometers);

                        // The divisor is in hours (seconds over 3600), so the result is in km/h:
                        // 10 km in 180 seconds gives 10 / 0.05 = 200, which is above the
                        // threshold. Math.Abs makes backward links yield a positive speed too.
                        double minutesNeeded = Math.Abs(traversalTimeInSeconds) / 3600;
                        double speed = Math.Round(dist / minutesNeeded, 0);   
                         
                        if (speed > FastTimingLinkThreshold )
                        {
                            _ptNetwork.AddLog(LogType.FastTimingLinks, $"Service {service.Number}, Leave {stop.Code} at {tripTime.DepartureTime} "+ 
                                $"to {nextStop.Code} at {tripTime.NextStopArrivalTime} and speed is {speed} Km/h.");
                            trip.Suspend = true;
                            break;
                        }
                    }
                }
            }
        }
    }
}
