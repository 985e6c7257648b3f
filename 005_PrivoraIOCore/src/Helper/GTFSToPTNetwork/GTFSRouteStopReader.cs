/*
 * Splits each route header into one header per distinct stop pattern among its trips and builds
 * the numbered route stops for each pattern. Each trip's ordered stop ids come from TripIdStops,
 * and ListPatternFinder groups them using its Longest mode. The first pattern keeps the incoming
 * header id and each further pattern takes the next id above the highest one handed out so far.
 * Each trip header's RouteHeaderId is then changed in place to the header of its pattern. Finally,
 * route stop ids are numbered from 1 across all headers.
 */
using System.Collections.Generic;
using System.Linq;
using Privora.IO.Contract.CIF.Lite;
using PointMap;
using PointMap.PatternFinder;
using PointMap.Service.PatternFinder;

namespace Privora.IO.Core.Helper.GTFSToPTNetwork
{
    public class GTFSRouteStopReader : GTFSReaderBase
    {        
        /// <summary>
        /// Highest route header id given out so far; extra patterns take the ids after it.
        /// </summary>
        private int _lastRouteHeaderId;

        public GTFSRouteStopReader(GTFSReaderData gtfsReaderData) :base(gtfsReaderData)
        {
            
        }
        public System.Tuple<List<RouteHeader>, List<RouteStop>> ReadRouteStops(List<RouteHeader> routeHeaders,ILookup<int, TripHeader> tripHeaders)
        {
            
            var routeStops = new List<RouteStop>();

            var actualRouteHeaders = new List<RouteHeader>();
            // Starts from the highest incoming header id; DefaultIfEmpty keeps the previous value
            // when the list is empty.
            _lastRouteHeaderId = routeHeaders.Select(x => x.RouteHeaderId).DefaultIfEmpty(_lastRouteHeaderId).Max();

            foreach (var routeHeader in routeHeaders)
            {
                // An ILookup gives an empty sequence for a header with no trips.
                IEnumerable<TripHeader> trips = tripHeaders[routeHeader.RouteHeaderId];


                var result = GetRouteHeadersRouteStops(trips, routeHeader);
                routeStops.AddRange(result.Item2);
                actualRouteHeaders.AddRange(result.Item1);
            }

            var routeStopId = 0;
            // Route stop ids run from 1 across every header in output order.
            routeStops.ForEach(x => x.RouteStopId = ++routeStopId);

            return new System.Tuple<List<RouteHeader>, List<RouteStop>>(actualRouteHeaders, routeStops);
        }

        public System.Tuple<List<RouteHeader>, List<RouteStop>> GetRouteHeadersRouteStops(IEnumerable<TripHeader> tripHeaders, RouteHeader routeHeader)
        {
            var routeStops = new List<RouteStop>();

            var localactualRouteHeaders = new List<RouteHeader>();

            //we need to get unique stop/short paths for a TripHeader.

            // Prepare the data to find the patterns.

            var routeStopIndex = 0;
            // Materialized so the trips are enumerated once and can be reached by position below.
            var headers = tripHeaders as IList<TripHeader> ?? tripHeaders.ToList();
            // Keys run 1 to n in trip order, each giving that trip's stop ids in sequence; a trip
            // code missing from TripIdStops gives an empty list.
            var tripCodeStops = headers.ToDictionary(
                x => ++routeStopIndex, tripHeader => GTFSReaderData.TripIdStops.Value[tripHeader.Code].Select(x => x.StopId).ToList()
                );

            var tripHeaderIndex = 0;
            // Pairs each key with the trip header at the same position, e.g. key 1 with
            // headers[0].
            var refTripCodeStops = tripCodeStops.ToDictionary(x => x.Key, x => headers[tripHeaderIndex++]);

            var patternFinder = new PointMap.Service.PatternFinder.ListPatternFinder();

            PatternFinderResult patternFinderResult = patternFinder.Find(tripCodeStops, TypeOfPatternFinder.Longest);

            var tripCodePatternIndexMapper = new Dictionary<int, int>();




            // The first pattern reuses the incoming header id and later patterns take ids after the
            // highest one given out, so they clash with no other route header.
            int routeheaderPk = routeHeader.RouteHeaderId.Clone();
            // Keeps the counter at or above this header's id, so the ids given to later patterns
            // are higher than it.
            _lastRouteHeaderId = System.Math.Max(_lastRouteHeaderId, routeheaderPk);

            foreach (var keyValuePair in patternFinderResult.Patterns)
            {
                // With an incoming id of 5 and a highest id of 12, three patterns get 5, 13 and
                // 14.
                tripCodePatternIndexMapper.Add(keyValuePair.Key, routeheaderPk);

                // Each pattern gets its own copy of the header, so changing its id leaves the
                // incoming header as it was.
                var localActualHeader = routeHeader.Clone();
                localActualHeader.RouteHeaderId = routeheaderPk;
                localactualRouteHeaders.Add(localActualHeader);

                IEnumerable<RouteStop> localRouteStops = GetRouteStops(routeheaderPk, keyValuePair.Value).ToList();

                routeStops.AddRange(localRouteStops);

                routeheaderPk = ++_lastRouteHeaderId;
            }


            foreach (var stopModeMapper in patternFinderResult.ListToPatternMapper)
            {
                int patternIndex = tripCodePatternIndexMapper[stopModeMapper.Value];

                // Maps a trip key to its pattern's header id and writes it onto the caller's
                // TripHeader object.
                refTripCodeStops[stopModeMapper.Key].RouteHeaderId = patternIndex;
            }


            return new System.Tuple<List<RouteHeader>, List<RouteStop>>(localactualRouteHeaders, routeStops);
        }


        private IEnumerable<RouteStop> GetRouteStops(int routeheaderPk, IEnumerable<string> stops)
        {
            #region last stop similar as first

            var i = 0;

            foreach (var stop in stops)
            {
                i++;

                var stop1 = stops.ToList();

                if (stop1.ElementAtOrDefault(i) != null)
                {
                    if (stop1[i] == stop)
                    {
                        break;
                    }
                }
            }

            #endregion

            // The StopIds indexer throws KeyNotFoundException for a stop id that is not in it;
            // Validate adds missing ones beforehand.
            var routeStops = stops.Select(x => new RouteStop
            {
                RouteHeaderId = routeheaderPk,
                StopId = GTFSReaderData.StopIds[x]
            }).ToList();

            var stopSeq = 0;
            // Stop sequence numbers restart at 1 for each pattern.
            routeStops.ForEach(x => x.StopSequence = ++stopSeq);

            return routeStops;
        }
    }
}
