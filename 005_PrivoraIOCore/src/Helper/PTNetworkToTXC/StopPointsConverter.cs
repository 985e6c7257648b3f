/*
 * Builds a StopPoint from a PTNetwork with one AnnotatedStopPointRef per stop, keyed by the stop
 * code; the StopPoints list is created but never filled here.
 */
using System.Linq;
using Privora.IO.Contract;
using Privora.IO.Contract.CIF.Lite;
using PTNetwork = Privora.IO.Contract.CIF.Lite.PTNetwork;

namespace Privora.IO.Core.Helper.PTNetworkToTXC
{
    public static class StopPointsConverter
    {
        /// <summary>
        /// Convert PTNetwork  To Stop Points
        /// </summary>
        public static StopPoint FillStopPoints(PTNetwork network)
        {
            var stopPoints = new StopPoint
            {
                StopPoints = new System.Collections.Generic.List<StopPointsStopPoint>(),
                AnnotatedStopPointRef = new System.Collections.Generic.List<StopPointsAnnotatedStopPointRef>()
            };
            // A stop with no Name gets a single space as its CommonName, and the stop's Town fills
            // both LocalityName and LocalityQualifier.
            if (network.Stops.Any())
                stopPoints.AnnotatedStopPointRef.AddRange(network.Stops.Select(stop => new StopPointsAnnotatedStopPointRef
                {
                    StopPointRef = stop.Code,
                    CommonName = stop.Name ?? " ",
                    LocalityName = stop.Town,
                    LocalityQualifier = stop.Town
                }).ToList());
            return stopPoints;
        }
    }
}
