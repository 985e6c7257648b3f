/*
 * Builds a one-journey TransXChange document in code, runs it through QSConverter.Create and
 * checks the fixed-width CIF records written for that journey: the QS header, the QO/QI/QT stop
 * lines, QE exception lines and the QN note. Document wires operator, service, line, period,
 * profiles, journey pattern, timing links and journey together through the references O1, SVC1,
 * JP1 and JPS1, and Link builds one timing link between two stops. The service period is fixed in
 * the document, but holiday exceptions are expected in the year the test runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Privora.IO.Contract;
using Privora.IO.Core.Helper.TXCToCIF;
using Xunit;

namespace Privora.IO.Core.Tests
{
    public class TxcToCifTests
    {
        [Fact]
        public void CreateWritesTheQRecordsOfEachJourney()
        {
            // The QE assertion expects Christmas in the year the test runs, not in the year of the
            // service period.
            var year = DateTime.Now.Year;
            var result = new QSConverter().Create(Document(new OperatingDays { ChristmasDay = "" }));

            var journey = result.Item1.Single();
            // The header holds the operator code ABCD, the service period start and end, the day
            // string 1111100 for Monday to Friday, and only the part of the line name before the
            // pipe.
            Assert.Equal("QSNABCD1     20250106202512311111100  X5        Coach           O", journey.Header.Line);
            // Worked times: the journey leaves 1800A1 at 0800. It reaches 1800A2 after the
            // 5-minute run at 0805 and leaves after the 2-minute wait at 0807. The 10-minute run
            // then brings it to 1800A3 at 0817. PTP stops carry T1 and the OTH stop T0.
            Assert.Equal(new[]
            {
                "QO1800A1      0800   T1F0",
                "QI1800A2      08050807B   T0F0",
                "QT1800A3      0817   T1F0"
            }, journey.Stops.Select(x => x.Line));
            // The single exception line starts and ends on Christmas Day of the current year.
            Assert.Equal($"QE{year}1225{year}12250", journey.ExceptionLines.Single().Line);
            // TrimEnd makes the comparison ignore any trailing spaces after the note text.
            Assert.Equal("QNN1   School days", journey.Notes.Single().Line.TrimEnd());
        }

        [Fact]
        public void BankHolidaysFallOnTheirDatesOfTheYear()
        {
            var year = DateTime.Now.Year;
            var result = new QSConverter().Create(Document(new OperatingDays { NewYearsDay = "", GoodFriday = "", EasterMonday = "" }));

            // Good Friday is two days before Easter Sunday, and Easter Monday is three days after
            // Good Friday. The expected order (Easter Monday, Good Friday, New Year's Day) also
            // pins the order in which the exception lines come out.
            var goodFriday = EasterSunday(year).AddDays(-2);
            Assert.Equal(new[] { goodFriday.AddDays(3), goodFriday, new DateTime(year, 1, 1) },
                result.Item1.Single().ExceptionLines.Select(x => x.StartDate));
        }

        /// <summary>
        /// Easter Sunday by the Meeus/Jones/Butcher rule, worked independently of the code under
        /// test.
        /// </summary>
        private static DateTime EasterSunday(int y)
        {
            int a = y % 19, b = y / 100, c = y % 100, h = (19 * a + b - b / 4 - (b - (b + 8) / 25 + 1) / 3 + 15) % 30;
            int l = (32 + 2 * (b % 4) + 2 * (c / 4) - h - c % 4) % 7, m = (a + 11 * h + 22 * l) / 451;
            // The month is the quotient of (h + l - 7m + 114) by 31, giving 3 or 4, and the day is
            // the remainder plus one.
            return new DateTime(y, (h + l - 7 * m + 114) / 31, (h + l - 7 * m + 114) % 31 + 1);
        }

        /// <summary>
        /// One Mon-Fri service of operator ABCD with one journey over stops 1800A1-A3 at 08:00, not
        /// running on the given holidays.
        /// </summary>
        private static TransXChange Document(OperatingDays daysOfNonOperation)
        {
            var service = new Service { ServiceCode = "SVC1", RegisteredOperatorRef = "O1" };
            // Only "X5", the text before the pipe, is expected in the QS header.
            service.Lines.Add(new Line { LineName = "X5|Express" });
            service.OperatingPeriods.Add(new OperatingPeriod { StartDate = "2025-01-06", EndDate = "2025-12-31" });
            var regular = new RegularDayType();
            regular.DaysOfWeek.Add(new WeekDays { MondayToFriday = "" });
            // The weekly Monday-to-Friday pattern sits on the service's profile, while the holiday
            // exclusions go on the journey's own profile below.
            service.OperatingProfiles.Add(new OperatingProfile { RegularDayTypes = { regular } });
            var pattern = new JourneyPattern { Id = "JP1", Direction = "outbound" };
            pattern.JourneyPatternSectionRefs.Add(new JourneyPatternSectionRefs { Value = "JPS1" });
            service.StandardServices.Add(new StandardService { JourneyPatterns = { pattern } });

            var section = new JourneyPatternSection { Id = "JPS1" };
            // L1 runs from timing point 1800A1 to 1800A2 in 5 minutes, with a 2-minute wait at
            // 1800A2; L2 has no wait, so the journey arrives at 1800A3 without a separate
            // departure time.
            section.JourneyPatternTimingLinks.Add(Link("L1", "1800A1", TimingStatus.PTP, "1800A2", TimingStatus.OTH, "PT5M", "PT2M"));
            section.JourneyPatternTimingLinks.Add(Link("L2", "1800A2", TimingStatus.OTH, "1800A3", TimingStatus.PTP, "PT10M", null));

            var journey = new VehicleJourney { ServiceRef = "SVC1", VehicleJourneyCode = "VJ1", JourneyPatternRef = "JP1", DepartureTime = "08:00:00" };
            journey.Notes = new List<Note> { new Note { Code = "N1", Text = "School days" } };
            var holidays = new BankHolidayOperation();
            holidays.DaysOfNonOperations.Add(daysOfNonOperation);
            journey.OperatingProfiles.Add(new OperatingProfile { BankHolidayOperations = { holidays } });

            var operators = new TransXChangeOperators();
            operators.Operators.Add(new Operator { Id = "O1", NationalOperatorCode = "ABCD" });
            return new TransXChange
            {
                Operators = operators,
                Services = new List<Service> { service },
                JourneyPatternSections = new List<JourneyPatternSection> { section },
                VehicleJourneys = new List<VehicleJourney> { journey }
            };
        }

        private static JourneyPatternTimingLink Link(string id, string from, TimingStatus fromStatus, string to, TimingStatus toStatus, string runTime, string wait)
        {
            var link = new JourneyPatternTimingLink { Id = id, RunTime = runTime };
            // The sequence number is the id without its first character, so "L1" gives "1".
            link.Froms.Add(new JourneyPatternStopUsage { StopPointRef = from, SequenceNumber = id.Substring(1), TimingStatus = fromStatus });
            link.Tos.Add(new JourneyPatternStopUsage { StopPointRef = to, TimingStatus = toStatus, WaitTime = wait });
            return link;
        }
    }
}
