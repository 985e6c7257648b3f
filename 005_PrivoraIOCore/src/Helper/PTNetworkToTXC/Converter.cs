/*
 * Builds a TransXChange document from a PTNetwork and mutates the network's trip lists on the way.
 * Convert fills header fields and drops trip times that have no next stop. It then merges
 * duplicate journeys before any stop points or journey pattern sections are built. After services
 * are filled, three passes rewrite the sections in place: blank sections go, equal ones are merged
 * and renumbered, and timing link ids get their section's id as a prefix. The converter holds a
 * single TransXChange in a field, so each pass reads and edits what the earlier ones left.
 */
using Privora.IO.Contract.CIF.Lite;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using PTNetwork = Privora.IO.Contract.CIF.Lite.PTNetwork;
using TransXChange = Privora.IO.Contract.TransXChange;
using System;
using System.Globalization;

namespace Privora.IO.Core.Helper.PTNetworkToTXC
{
    public class Converter
    {
        private readonly PTNetwork network;
        private readonly System.DateTime startDate;
        private readonly System.DateTime endDate;
        private readonly string filename;
        private readonly Dictionary<string, string> modeMapper;
        /// <summary>
        /// Created once in the constructor; every step of Convert fills or edits this same object.
        /// </summary>
        private TransXChange txc;

        /// <summary>
        /// A null filename later yields "TXC.xml". modeMapper is passed unchanged to
        /// ServiceConverter.FillServices.
        /// </summary>
        public Converter(PTNetwork ptNetwork, DateTime startDate, DateTime endDate, string filename = null, Dictionary<string, string> modeMapper = null)
        {
            this.network = ptNetwork;
            this.startDate = startDate;
            this.endDate = endDate;
            this.filename = filename;
            this.modeMapper = modeMapper;
            this.txc = new TransXChange();
        }

        public TransXChange Convert()
        {
            // With no trip headers, Convert returns null and leaves the network and document
            // untouched.
            if (!CanConvert())
                return null;

            // A filename of "routes" becomes "routes.xml".
            txc.FileName = filename != null ? filename + ".xml" : "TXC.xml";
            txc.SchemaVersion = "2.5";
            txc.SchemaLocation = "http://www.transxchange.org.uk/ http://www.transxchange.org.uk/schema/2.5/TransXChange_general.xsd";
            // The "o" format writes local time as an ISO 8601 round-trip string with its UTC
            // offset.
            txc.CreationDateTime = DateTime.Now.ToString("o", new CultureInfo("en-GB"));
            txc.RevisionNumber = "1";
            txc.ModificationDateTime = DateTime.Now.ToString("o", new CultureInfo("en-GB"));
            txc.Modification = "new";

            // Drops trip times with no next stop (0, or -1 as the GTFS reader writes it) before
            // merging, so journeys are compared on their remaining stops only.
            network.TripTimes.RemoveAll(tt => tt.NextStopId <= 0);

            // Merging runs before stop points and sections are built, so removed journeys produce
            // no patterns.
            MergeJourneysByServiceNumberOperatorCodeAndStops();

            txc.StopPoints = StopPointsConverter.FillStopPoints(network);

            var jpsConverter = new JourneyPatternConverter(network);
            txc.JourneyPatternSections = jpsConverter.FillJourneyPatternSections();

            // Must follow FillStopPoints, because it only adds stops missing from the stop points
            // already written.
            AddEmptyStopPoints();

            // Takes the trip-time-to-section map that FillJourneyPatternSections just built, so it
            // must run after that call.
            var serviceConverter = new ServiceConverter(network, txc, startDate, endDate, jpsConverter.tripTimesToJPS);

            txc.Services = serviceConverter.FillServices(modeMapper);

            // Blank sections go first so they are never grouped as duplicates. Timing link ids are
            // rewritten last because they use the final section ids.
            RemoveBlankJps();
            RemoveDuplicateJps();
            AppendJpsIdToTimingLinkId();

            return txc;
        }

        /// <summary>
        /// Removes a later journey when its service number, operator, first departure time and
        /// ordered stop list match an earlier one; the first of each matching group is kept and
        /// also runs on the days of those removed.
        /// </summary>
        private void MergeJourneysByServiceNumberOperatorCodeAndStops()
        {
            // The count is kept by hand because matching headers are removed from the list while
            // both loops run.
            var fileJourneysCount = network.TripHeaders.Count;

            for (var i1 = 0; i1 < fileJourneysCount; i1++)
            {
                for (var j1 = i1 + 1; j1 < fileJourneysCount; j1++)
                {
                    // Both queries are lazy and run again on each use. Trip times keep their order
                    // in network.TripTimes.
                    var ttj1 = network.TripTimes.Where(tt => tt.TripHeaderId == network.TripHeaders[i1].TripHeaderId);
                    var ttj2 = network.TripTimes.Where(tt => tt.TripHeaderId == network.TripHeaders[j1].TripHeaderId);

                    // First throws if a header has no trip times left after the NextStopId filter.
                    if (ttj1.First().DepartureTime != ttj2.First().DepartureTime)
                        continue;

                    var stopsj1 = GetStopsFromTripTimes(ttj1);
                    var stopsj2 = GetStopsFromTripTimes(ttj2);

                    // Stop order matters: [1,2,3] and [1,3,2] do not match.
                    if (!stopsj1.SequenceEqual(stopsj2) || GetServiceKey(network.TripHeaders[i1]) != GetServiceKey(network.TripHeaders[j1]))
                        continue;

                    MergeDays(network.TripHeaders[i1], network.TripHeaders[j1]);

                    // The closure reads j1 here, before the decrement below, so it removes the
                    // later journey's trip times.
                    network.TripTimes.RemoveAll(tt => tt.TripHeaderId == network.TripHeaders[j1].TripHeaderId);
                    network.TripHeaders.Remove(network.TripHeaders[j1]);
                    // The header after the removed one shifts into index j1. Stepping back means
                    // the loop's j1++ checks it next instead of skipping it.
                    j1--;
                    fileJourneysCount--;
                }
            }
        }

        /// <summary>
        /// Builds "Number|OperatorId" through the route header's service. When no route header or
        /// service is found, the key is "|", so two such headers count as the same service.
        /// </summary>
        private string GetServiceKey(TripHeader tripHeader)
        {
            var serviceId = network.RouteHeaders.FirstOrDefault(x => x.RouteHeaderId == tripHeader.RouteHeaderId)?.ServiceId;
            var service = network.Services.FirstOrDefault(x => x.ServiceId == serviceId);
            return service?.Number + "|" + service?.OperatorId;
        }

        /// <summary>
        /// Each day flag becomes the OR of both headers. Only "1" counts as running, and anything
        /// else is written back as "0". For example, kept "1" with removed "0" gives "1", and ""
        /// with "" gives "0".
        /// </summary>
        private static void MergeDays(TripHeader kept, TripHeader removed)
        {
            kept.Monday = kept.Monday == "1" || removed.Monday == "1" ? "1" : "0";
            kept.Tuesday = kept.Tuesday == "1" || removed.Tuesday == "1" ? "1" : "0";
            kept.Wednesday = kept.Wednesday == "1" || removed.Wednesday == "1" ? "1" : "0";
            kept.Thursday = kept.Thursday == "1" || removed.Thursday == "1" ? "1" : "0";
            kept.Friday = kept.Friday == "1" || removed.Friday == "1" ? "1" : "0";
            kept.Saturday = kept.Saturday == "1" || removed.Saturday == "1" ? "1" : "0";
            kept.Sunday = kept.Sunday == "1" || removed.Sunday == "1" ? "1" : "0";
        }

        /// <summary>
        /// Stop ids come back in trip-time order, duplicates included.
        /// </summary>
        private List<int> GetStopsFromTripTimes(IEnumerable<TripTime> TripTimes)
        {
            var stops = new List<int>();

            foreach (var tt in TripTimes)
            {
                stops.Add(tt.StopId);
            }

            return stops;
        }

        private void AddEmptyStopPoints()
        {
            if (network.Stops.Any())
            {
                network.Stops.ForEach(stop =>
                {
                    // Stops are matched on Code against StopPointRef, so a stop already written
                    // for a pattern is not added twice.
                    if (!txc.StopPoints.AnnotatedStopPointRef.Any(sp => sp.StopPointRef == stop.Code))
                    {
                        txc.StopPoints.AnnotatedStopPointRef.Add(new Contract.StopPointsAnnotatedStopPointRef()
                        {
                            StopPointRef = stop.Code,
                            CommonName = stop.Name ?? " ",
                            LocalityName = stop.Town,
                            LocalityQualifier = stop.Town
                        });
                    }
                });
            }
        }

        private void RemoveBlankJps()
        {
            // A section counts as blank when it has zero timing links.
            var blankJourneyPatternSections = txc.JourneyPatternSections
                .Where(journeyPatternSection => journeyPatternSection.JourneyPatternTimingLinks.Count == 0)
                .Select(journeyPatternSection => journeyPatternSection.Id).ToList();

            var standardServices = new List<Contract.StandardService>();
            foreach (var service in txc.Services)
            {
                standardServices.AddRange(service.StandardServices);
            }

            foreach (var blankJourneyPatternSection in blankJourneyPatternSections)
            {
                foreach (var ss in standardServices)
                {
                    // References to a blank section are stripped from every journey pattern of
                    // every standard service before the section itself is deleted.
                    ss.JourneyPatterns.ForEach(p => p.JourneyPatternSectionRefs.RemoveAll(r => r.Value == blankJourneyPatternSection));
                }
            }

            txc.JourneyPatternSections.RemoveAll(jsp => jsp.JourneyPatternTimingLinks.Count == 0);
        }

        private void RemoveDuplicateJps()
        {
            // index counts sections already visited, so Skip(index) yields only those after the
            // current one.
            int index = 0;
            var standardServices = new List<Contract.StandardService>();
            foreach (var service in txc.Services)
            {
                standardServices.AddRange(service.StandardServices);
            }

            var changeIds = new List<Tuple<string, string>>();

            foreach (var jps in txc.JourneyPatternSections)
            {
                index++;
                // A section already marked as a duplicate is not used as the kept one for later
                // matches.
                if (jps.Id.Equals("remove"))
                    continue;

                // Later sections whose timing link lists are SequenceEqual to this one are
                // recorded as (duplicate id, kept id) and marked "remove".
                foreach (var secondJps in txc.JourneyPatternSections.Skip(index).Where(secondJps => jps.JourneyPatternTimingLinks.SequenceEqual(secondJps.JourneyPatternTimingLinks)))
                {
                    changeIds.Add(new Tuple<string, string>(secondJps.Id, jps.Id));
                    secondJps.Id = "remove";
                }
            }

            txc.JourneyPatternSections.RemoveAll(jps => jps.Id.Equals("remove"));

            // References are gathered after removal, from all journey patterns, so both rewrite
            // passes below edit the same objects.
            var refs = new List<Contract.JourneyPatternSectionRefs>();

            foreach (var ss in standardServices)
            {
                ss.JourneyPatterns.ForEach(p => refs.AddRange(p.JourneyPatternSectionRefs));
            }

            // Suppose sections X, Y, Z exist and Z equals X. A reference to Z becomes X here and
            // then JPSection-1 in the renumbering pass below.
            foreach (var item in changeIds)
            {
                foreach (var journeyPatternSectionRef in refs.Where(journeyPatternSectionRef => journeyPatternSectionRef.Value.Equals(item.Item1)))
                {
                    journeyPatternSectionRef.Value = item.Item2;
                }
            }

            index = 0;
            var idChanges = new List<Tuple<string, string>>();
            // The surviving sections are renumbered JPSection-1, JPSection-2 and so on, in list
            // order.
            foreach (var jps in txc.JourneyPatternSections)
            {
                index++;
                idChanges.Add(new Tuple<string, string>(jps.Id, "JPSection-" + index));
                jps.Id = "JPSection-" + index;
            }

            foreach (var item in idChanges)
            {
                foreach (var journeyPatternSectionRef in refs.Where(journeyPatternSectionRef => journeyPatternSectionRef.Value.Equals(item.Item1)))
                {
                    journeyPatternSectionRef.Value = item.Item2;
                }
            }
        }

        private void AppendJpsIdToTimingLinkId()
        {
            foreach (var jps in txc.JourneyPatternSections)
            {
                // Matches a leading "JPSection-" followed by one to five digits and a hyphen.
                var rgx = new Regex("^JPSection-[0-9]{1,5}-");
                jps.JourneyPatternTimingLinks.ForEach(l =>
                {
                    // An old section prefix is stripped before the current one is added. In
                    // section JPSection-1, a link "JPSection-3-L1" becomes "L1" and then
                    // "JPSection-1-L1".
                    if (l.Id.StartsWith("JPSection"))
                    {
                        var replaced = rgx.Replace(l.Id, "");
                        l.Id = replaced;
                    }

                    l.Id = jps.Id + "-" + l.Id;
                });

                // Append index to duplicate timing links
                var tles = jps.JourneyPatternTimingLinks.GroupBy(l => new {l.Id}).Select(grp => new {links = grp.ToList()}).ToList();

                // n counts across the whole section, not per group. With three "X-L1" links and
                // two "X-L2", the extra L1 links get "-1" and "-2", and the second L2 gets "-3".
                // The first link of each group keeps its id.
                var n = 0;
                foreach (var tle in tles.Where(g => g.links.Count > 1))
                {
                    for (int i = 1; i < tle.links.Count; i++)
                    {
                        n++;
                        tle.links[i].Id = tle.links[i].Id + "-" + n;
                    }
                }
            }
        }

        public bool CanConvert()
        {
            // True only when the network has at least one trip header.
            return network.TripHeaders.Count >= 1;
        }
    }
}
