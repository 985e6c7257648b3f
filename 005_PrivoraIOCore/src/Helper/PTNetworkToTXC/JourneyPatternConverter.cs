using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Privora.IO.Contract;
using PointMap;
using PTNetwork = Privora.IO.Contract.CIF.Lite.PTNetwork;
using TripTime = Privora.IO.Contract.CIF.Lite.TripTime;

namespace Privora.IO.Core.Helper.PTNetworkToTXC
{
    /// <summary>
    /// Turns the trip times of each trip header into a journey pattern section: one timing link per
    /// trip time, from its stop to its next stop. Trips with the same links, run times and waits
    /// share one section.
    /// </summary>
    public class JourneyPatternConverter
    {
        private readonly PTNetwork network;

        /// <summary>
        /// Trip header id to the id of the section its times became; filled by
        /// FillJourneyPatternSections.
        /// </summary>
        public Dictionary<int, string> tripTimesToJPS;

        public JourneyPatternConverter(PTNetwork network)
        {
            this.network = network;
            tripTimesToJPS = new Dictionary<int, string>();
        }

        /// <summary>
        /// Sections are numbered JPS-1, JPS-2, ... in trip header order. A trip header with no
        /// trip times gets a section with no links.
        /// </summary>
        public List<JourneyPatternSection> FillJourneyPatternSections()
        {
            var sections = new List<JourneyPatternSection>();
            var sectionsByLinks = new Dictionary<string, JourneyPatternSection>();
            var stopCodes = network.Stops.ToDictionary(x => x.StopId, x => x.Code);
            var tripTimes = network.TripTimes.ToLookup(x => x.TripHeaderId);

            foreach (var tripHeader in network.TripHeaders)
            {
                var links = tripTimes[tripHeader.TripHeaderId].ToList();
                var key = string.Join(";", links.Select(x => $"{x.StopId}>{x.NextStopId}:{RunSeconds(x)}:{WaitSeconds(x)}"));
                if (!sectionsByLinks.TryGetValue(key, out var section))
                {
                    section = new JourneyPatternSection { Id = "JPS-" + (sections.Count + 1).ToString(CultureInfo.InvariantCulture) };
                    section.JourneyPatternTimingLinks.AddRange(links.Select((x, i) => ToTimingLink(x, i, links.Count, stopCodes)));
                    sections.Add(section);
                    sectionsByLinks.Add(key, section);
                }

                tripTimesToJPS[tripHeader.TripHeaderId] = section.Id;
            }

            return sections;
        }

        private static JourneyPatternTimingLink ToTimingLink(TripTime tripTime, int index, int count, Dictionary<int, string> stopCodes)
        {
            var wait = WaitSeconds(tripTime);
            var link = new JourneyPatternTimingLink
            {
                Id = "JPTL-" + (index + 1).ToString(CultureInfo.InvariantCulture),
                RunTime = XmlConvert.ToString(TimeSpan.FromSeconds(RunSeconds(tripTime)))
            };
            link.Froms.Add(new JourneyPatternStopUsage
            {
                SequenceNumber = (index + 1).ToString(CultureInfo.InvariantCulture),
                StopPointRef = stopCodes[tripTime.StopId],
                Activity = index == 0 ? Activity.pickUp : Activity.pickUpAndSetDown,
                TimingStatus = TimingStatus.PTP
            });
            // The wait at the next stop goes on the To end, where the CIF writer reads it.
            link.Tos.Add(new JourneyPatternStopUsage
            {
                SequenceNumber = (index + 2).ToString(CultureInfo.InvariantCulture),
                StopPointRef = stopCodes[tripTime.NextStopId],
                Activity = index == count - 1 ? Activity.setDown : Activity.pickUpAndSetDown,
                TimingStatus = TimingStatus.PTP,
                WaitTime = wait > 0 && index < count - 1 ? XmlConvert.ToString(TimeSpan.FromSeconds(wait)) : null
            });
            return link;
        }

        private static int RunSeconds(TripTime tripTime)
        {
            return tripTime.NextStopArrivalTime.TimeNumberToSecond() - tripTime.DepartureTime.TimeNumberToSecond();
        }

        private static int WaitSeconds(TripTime tripTime)
        {
            return tripTime.NextStopDepartureTime.TimeNumberToSecond() - tripTime.NextStopArrivalTime.TimeNumberToSecond();
        }
    }
}
