/*
 * Converts the sample network to a TransXChange document for a one-week window and round-trips it
 * through XmlSerializer, so both the content and its serialisation are checked. A second test adds
 * near-duplicate journeys to see which are merged and which are kept.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Privora.IO.Contract;
using Privora.IO.Core.Helper.PTNetworkToTXC;
using Xunit;

namespace Privora.IO.Core.Tests
{
    public class NetworkToTxcTests
    {
        [Fact]
        public void ConvertGivesATransXChangeDocumentThatSerialises()
        {
            var network = SampleNetwork.Create();
            // net names the output file, and the map turns the Coach vehicle type into the mode
            // text coach.
            var converted = new Converter(network, SampleNetwork.Start, SampleNetwork.Start.AddDays(6), "net", new Dictionary<string, string> { { "Coach", "coach" } }).Convert();

            var serializer = new XmlSerializer(typeof(TransXChange));
            var text = new StringWriter();
            serializer.Serialize(text, converted);
            // Reading the text back shows that the serialised XML fits the TransXChange classes
            // again.
            var txc = (TransXChange)serializer.Deserialize(new StringReader(text.ToString()));

            Assert.Equal("net.xml", txc.FileName);
            Assert.Equal(new[] { "S1", "S2", "S3" }, txc.StopPoints.AnnotatedStopPointRef.Select(x => x.StopPointRef));
            Assert.Equal(2, txc.JourneyPatternSections.Count);
            var links = txc.JourneyPatternSections[0].JourneyPatternTimingLinks;
            // Run times are ISO 8601 durations: 805 - 800 gives PT5M.
            Assert.Equal(new[] { ("S1", "S2", "PT5M"), ("S2", "S3", "PT5M") }, links.Select(x => (x.Froms[0].StopPointRef, x.Tos[0].StopPointRef, x.RunTime)));
            // Link ids extend their section's id with a running JPTL number.
            Assert.Equal("JPSection-1-JPTL-1", links[0].Id);
            Assert.Equal(new[] { "OP1", "OP2" }, txc.Operators.Operators.Select(x => x.OperatorCode));
            var service = txc.Services[0];
            // The operating period starts on the window's start date, in year-month-day form.
            Assert.Equal(("10", "coach", "2025-03-03"), (service.Lines[0].LineName, service.Mode, service.OperatingPeriods[0].StartDate));
            var pattern = service.StandardServices[0].JourneyPatterns.Single();
            Assert.Equal(("outbound", "JPSection-1"), (pattern.Direction, pattern.JourneyPatternSectionRefs[0].Value));
            var journey = txc.VehicleJourneys[0];
            // Departure 800 is written as 08:00:00, and the trip code becomes the private code.
            Assert.Equal((service.ServiceCode, pattern.Id, "08:00:00", "T1"), (journey.ServiceRef, journey.JourneyPatternRef, journey.DepartureTime, journey.PrivateCode));
            var days = journey.OperatingProfiles[0].RegularDayTypes[0].DaysOfWeek[0];
            // A day the journey does not run is left null instead of being set false.
            Assert.True(days.Monday != null && days.Sunday == null);
        }

        [Fact]
        public void JourneysDifferingOnlyInDaysOrServiceAreNotLost()
        {
            var network = SampleNetwork.Create();
            // T3 is T1 on Saturdays; T4 runs T1's times and stops for the other service.
            SampleNetwork.AddTrip(network, 3, 1, "T3", false, false, (1, 800), (2, 805), (3, 810));
            network.TripHeaders.Last().Saturday = "1";
            SampleNetwork.AddTrip(network, 4, 2, "T4", true, false, (1, 800), (2, 805), (3, 810));

            // The file name and mode map are left out here.
            var txc = new Converter(network, SampleNetwork.Start, SampleNetwork.Start.AddDays(6)).Convert();

            // T3 is absent: it differs from T1 only in its Saturday flag, so its day is merged
            // into T1's profile, while T4 stays separate because it belongs to the other service.
            Assert.Equal(new[] { "T1", "T2", "T4" }, txc.VehicleJourneys.Select(x => x.PrivateCode).OrderBy(x => x));
            var days = txc.VehicleJourneys.Single(x => x.PrivateCode == "T1").OperatingProfiles[0].RegularDayTypes[0].DaysOfWeek[0];
            Assert.True(days.Monday != null && days.Saturday != null);
        }
    }
}
