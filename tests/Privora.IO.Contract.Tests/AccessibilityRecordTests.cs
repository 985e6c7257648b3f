/*
 * Checks that the flat CIF Lite records built from TransXChange accessibility elements copy each
 * field as a string, add one "1" or "0" column per weekday from a DaysOfWeek flag value, and take
 * start time, end time and day offset from the availability timeband.
 */
using System.IO;
using System.Xml.Serialization;
using Privora.IO.Contract.CIF.Lite;
using Xunit;

namespace Privora.IO.Contract.Tests
{
    public class AccessibilityRecordTests
    {
        [Fact]
        public void AccessVehicleEquipmentBecomesAFlatRecordWithDayColumns()
        {
            const string xml = @"<AccessVehicleEquipment id=""AVE1"" xmlns=""http://www.transxchange.org.uk/"">
  <LowFloor>true</LowFloor><Ramp>true</Ramp><AssistedBoardingLocation>frontDoor</AssistedBoardingLocation><GuideDogsAllowed>true</GuideDogsAllowed><Name>Low floor bus</Name>
  <Availability><Timeband><StartTime>07:00:00</StartTime><EndTime>19:00:00</EndTime><DayOffset>0</DayOffset></Timeband></Availability>
</AccessVehicleEquipment>";
            Contract.AccessVehicleEquipment element;
            using (var reader = new StringReader(xml))
            {
                // The serializer is given the TransXChange namespace as default, matching the
                // xmlns on the root element; the Contract type is the deserialized source and the
                // CIF.Lite type of the same name is the flat record.
                element = (Contract.AccessVehicleEquipment)new XmlSerializer(typeof(Contract.AccessVehicleEquipment), "http://www.transxchange.org.uk/").Deserialize(reader);
            }

            // Monday | Friday sets only the Monday and Friday columns to "1"; every other day
            // column is "0".
            var record = new CIF.Lite.AccessVehicleEquipment(element, DaysOfWeek.Monday | DaysOfWeek.Friday);

            Assert.Equal(new[] { "1", "0", "0", "0", "1", "0", "0" },
                new[] { record.Monday, record.Tuesday, record.Wednesday, record.Thursday, record.Friday, record.Saturday, record.Sunday });
            Assert.Equal(new[] { "true", "true", "frontDoor", "true", "Low floor bus" },
                new[] { record.LowFloor, record.Ramp, record.AssistedBoardingLocation, record.GuideDogsAllowed, record.Name });
            Assert.Equal(new[] { "07:00:00", "19:00:00", "0" }, new[] { record.StartTime, record.EndTime, record.DayOffset });
        }

        [Fact]
        public void AssistanceServiceWithoutAvailabilityHasNoTimes()
        {
            // Built directly with no Availability: Weekends gives "1" only for Saturday and
            // Sunday, and the time and offset columns stay null.
            var record = new CIF.Lite.AssistanceService(new Contract.AssistanceService { Name = "Help point", Staffing = "staffed" }, DaysOfWeek.Weekends);

            Assert.Equal(new[] { "0", "0", "0", "0", "0", "1", "1" },
                new[] { record.Monday, record.Tuesday, record.Wednesday, record.Thursday, record.Friday, record.Saturday, record.Sunday });
            Assert.Equal("staffed", record.Staffing);
            Assert.Null(record.StartTime);
            Assert.Null(record.DayOffset);
        }
    }
}
