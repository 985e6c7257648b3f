/*
 * Deserializes a small TransXChange document and runs two consistency checks on it: vehicle
 * journeys whose operating days do not cover every day of a one-week operating period, and stop
 * references missing from a given set of stop codes.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Privora.IO.Contract.Model.TXC_PTI;
using Xunit;

namespace Privora.IO.Contract.Tests
{
    public class TransXChangePTITests
    {
        /// <summary>
        /// Stops A-B-C on one journey pattern; the route section covers A-B only. The service runs
        /// Monday to Friday: VJ1 takes that, VJ2 adds the weekend and VJ3 runs on all but Sunday.
        /// </summary>
        private static TransXChangePTI Read(string endDate)
        {
            // Only the end date varies, so the same journeys can be checked against a one-week
            // period and a longer one.
            string xml = $@"<TransXChange xmlns=""http://www.transxchange.org.uk/"" SchemaVersion=""2.5"">
  <RouteSections><RouteSection id=""RS1""><RouteLink id=""RL1""><From><StopPointRef>A</StopPointRef></From><To><StopPointRef>B</StopPointRef></To></RouteLink></RouteSection></RouteSections>
  <JourneyPatternSections><JourneyPatternSection id=""JPS1"">
    <JourneyPatternTimingLink id=""L1""><From SequenceNumber=""1""><Activity>pickUp</Activity><StopPointRef>A</StopPointRef><TimingStatus>PTP</TimingStatus></From><To SequenceNumber=""2""><StopPointRef>B</StopPointRef><TimingStatus>OTH</TimingStatus></To><RunTime>PT5M</RunTime></JourneyPatternTimingLink>
    <JourneyPatternTimingLink id=""L2""><From SequenceNumber=""2""><StopPointRef>B</StopPointRef><TimingStatus>OTH</TimingStatus></From><To SequenceNumber=""3""><Activity>setDown</Activity><StopPointRef>C</StopPointRef><TimingStatus>principalTimingPoint</TimingStatus></To><RunTime>PT4M</RunTime></JourneyPatternTimingLink>
  </JourneyPatternSection></JourneyPatternSections>
  <Operators><Operator id=""O1""><NationalOperatorCode>ABCD</NationalOperatorCode></Operator></Operators>
  <Services><Service><ServiceCode>S1</ServiceCode><OperatingPeriod><StartDate>2024-01-01</StartDate><EndDate>{endDate}</EndDate></OperatingPeriod>
    <OperatingProfile><RegularDayType><DaysOfWeek><MondayToFriday/></DaysOfWeek></RegularDayType></OperatingProfile><RegisteredOperatorRef>O1</RegisteredOperatorRef></Service></Services>
  <VehicleJourneys>
    <VehicleJourney><PrivateCode>VJ1</PrivateCode><ServiceRef>S1</ServiceRef><DepartureTime>08:00:00</DepartureTime></VehicleJourney>
    <VehicleJourney><PrivateCode>VJ2</PrivateCode><OperatingProfile><RegularDayType><DaysOfWeek><MondayToFriday/><Weekend/></DaysOfWeek></RegularDayType></OperatingProfile><ServiceRef>S1</ServiceRef></VehicleJourney>
    <VehicleJourney><PrivateCode>VJ3</PrivateCode><OperatingProfile><RegularDayType><DaysOfWeek><NotSunday/></DaysOfWeek></RegularDayType></OperatingProfile><ServiceRef>S1</ServiceRef></VehicleJourney>
  </VehicleJourneys>
</TransXChange>";
            using (var reader = new StringReader(xml))
            {
                return (TransXChangePTI)new XmlSerializer(typeof(TransXChangePTI)).Deserialize(reader);
            }
        }

        [Fact]
        public void ChecksWeekdaysAndStopsOfATransXChangeFile()
        {
            TransXChangePTI txc = Read("2024-01-07");

            // 1 to 7 January 2024 is Monday to Sunday, so journeys must run every day.
            var inconsistent = txc.FindInconsistencyBetweenWeekdaysAndDaysofWorking();
            // VJ1 has no profile of its own and runs Monday to Friday from the service, and VJ3
            // misses Sunday; VJ2 adds the weekend and so covers all seven days.
            Assert.Equal(new[] { "VJ1", "VJ3" }, inconsistent.Select(i => i.Id));
            // Each reported journey carries the operator id from the service's
            // RegisteredOperatorRef.
            Assert.All(inconsistent, i => Assert.Equal("O1", i.Operator));

            // C is only the To end of the last timing link.
            Assert.Equal(new[] { "A", "B", "C" }, txc.FindStops().OrderBy(s => s));
            // MissedNaptan returns the found stops that are absent from the given set.
            Assert.Equal(new[] { "C" }, txc.MissedNaptan(new System.Collections.Generic.HashSet<string> { "A", "B" }));
        }

        [Fact]
        public void OperatingPeriodsLongerThanAWeekAreNotCheckedForWeekdays()
        {
            // With the later end date the period exceeds a week, so even VJ1 and VJ3 are not
            // reported.
            Assert.Empty(Read("2024-01-09").FindInconsistencyBetweenWeekdaysAndDaysofWorking());
        }
    }
}
