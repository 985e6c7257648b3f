/*
 * Tests the TXCtoPTHelper calendar helpers against small TransXChange objects built in code:
 * weekday flags, bank holiday and serviced organisation exclusions, vehicle type mapping, circular
 * direction detection and period overlap. Most cases pass a profile, a starting DaysOfWeek mask
 * and a date window to FindBankHolidayOperations, then compare the mask that comes back. Holiday
 * dates come from the helper's own BankHolidays table, so the expected mask derives the weekday
 * bit from that date and does not hard-code a day.
 */
using System;
using System.Collections.Generic;
using Privora.IO.Contract;
using Privora.IO.Contract.CIF.Lite;
using Privora.IO.Core.Helper.TXCToPT;
using Xunit;
using VehicleType = Privora.IO.Contract.CIF.Lite.VehicleType;

namespace Privora.IO.Core.Tests
{
    public class TxcCalendarTests
    {
        /// <summary>
        /// Fixed Monday that anchors the one-week windows; AddDays(6) reaches the Sunday of the
        /// same week.
        /// </summary>
        private static readonly DateTime Monday = new DateTime(2025, 3, 3);

        [Fact]
        public void HelpersReadDaysHolidaysVehicleTypesDirectionAndPeriod()
        {
            // MondayToFriday, less NotWednesday, plus Sunday gives Mon, Tue, Thu, Fri and Sun; the
            // elements are set to empty strings, so the result must follow from which elements are
            // present.
            Assert.Equal(DaysOfWeek.Monday | DaysOfWeek.Tuesday | DaysOfWeek.Thursday | DaysOfWeek.Friday | DaysOfWeek.Sunday,
                TXCtoPTHelper.FindOperatingDays(new WeekDays { MondayToFriday = "", NotWednesday = "", Sunday = "" }));

            var christmas = TXCtoPTHelper.BankHolidays["ChristmasDay"];
            var profile = new OperatingProfile { BankHolidayOperations = { new BankHolidayOperation { DaysOfNonOperations = { new OperatingDays { ChristmasDay = "" } } } } };
            // The window runs three days either side of Christmas Day, so the holiday falls inside
            // it. The expected mask is Everyday with only Christmas's weekday cleared, that flag
            // being 1 shifted left by the DayOfWeek number, with Sunday as 0.
            Assert.Equal(DaysOfWeek.Everyday & ~(DaysOfWeek)(1 << (int)christmas.DayOfWeek),
                TXCtoPTHelper.FindBankHolidayOperations(null, new List<OperatingProfile> { profile }, DaysOfWeek.Everyday, christmas.AddDays(-3), christmas.AddDays(3)));

            // "DD" has a key, and its lower-case value "coach" must still give VehicleType.Coach;
            // "SD" has no key and must fall to the "unknown" entry, Bus.
            var mapping = new Dictionary<string, string> { { "DD", "coach" }, { "unknown", "Bus" } };
            Assert.Equal((VehicleType.Coach, VehicleType.Bus), (TXCtoPTHelper.GetVehicleType(mapping, "DD"), TXCtoPTHelper.GetVehicleType(mapping, "SD")));
            // The first and third refs share 1800A1 before the space-separated suffix, so the list
            // is circular; the next list has no repeated stop.
            Assert.True(TXCtoPTHelper.CheckForCircularDirection(new List<string> { "1800A1 JPTL1", "1800A2", "1800A1 JPTL9" }));
            Assert.False(TXCtoPTHelper.CheckForCircularDirection(new List<string> { "1800A1", "1800A3" }));
            // The Monday-to-Sunday week overlaps the period of days 3 to 10, but days 11 to 12
            // start after that period ends.
            Assert.True(TXCtoPTHelper.LiesWithinOperatingPeriod(Monday, Monday.AddDays(6), Monday.AddDays(3), Monday.AddDays(10)));
            Assert.False(TXCtoPTHelper.LiesWithinOperatingPeriod(Monday.AddDays(11), Monday.AddDays(12), Monday.AddDays(3), Monday.AddDays(10)));
        }

        [Fact]
        public void DateRangesIncludeTheirFirstAndLastDays()
        {
            // Term time is exactly Monday to Friday of the week.
            var school = new ServicedOrganisation { OrganisationCode = "SCH", WorkingDays = { new DateRange { StartDate = "2025-03-03", EndDate = "2025-03-07" } } };
            // Term time points at the organisation by its code "SCH"; because both ends of its
            // Monday-to-Friday range count, all five weekdays survive.
            var termTime = new OperatingProfile { ServicedOrganisationDayType = new ServicedOrganisationDayType() };
            termTime.ServicedOrganisationDayType.DaysOfOperation.Add(new ServicedOrganisationDays { WorkingDays = { new ServicedOrganisationRefs { ServicedOrganisationRef = "SCH" } } });
            Assert.Equal(DaysOfWeek.Weekdays, TXCtoPTHelper.FindBankHolidayOperations(new List<ServicedOrganisation> { school }, new List<OperatingProfile> { termTime }, DaysOfWeek.Weekdays, Monday, Monday.AddDays(6)));

            // A one-day range of non-operation on the Wednesday.
            var wednesdayOff = new OperatingProfile { SpecialDaysOperations = { new SpecialDaysOperation { DaysOfNonOperations = { new OperatingDays { DateRanges = { new DateRange { StartDate = "2025-03-05", EndDate = "2025-03-05" } } } } } } };
            // A range that starts and ends on the Wednesday still removes that Wednesday, which
            // leaves Mon, Tue, Thu and Fri.
            Assert.Equal(DaysOfWeek.Weekdays & ~DaysOfWeek.Wednesday, TXCtoPTHelper.FindBankHolidayOperations(null, new List<OperatingProfile> { wednesdayOff }, DaysOfWeek.Weekdays, Monday, Monday.AddDays(6)));
        }

        [Fact]
        public void HolidaysCountOnTheFirstDayAndHolidayMondaysIncludeScotland()
        {
            var christmas = TXCtoPTHelper.BankHolidays["ChristmasDay"];
            var notChristmas = new OperatingProfile { BankHolidayOperations = { new BankHolidayOperation { DaysOfNonOperations = { new OperatingDays { ChristmasDay = "" } } } } };
            // The window starts on Christmas Day itself, so the Christmas bit is cleared only if
            // the window's first day counts.
            Assert.Equal(DaysOfWeek.Everyday & ~(DaysOfWeek)(1 << (int)christmas.DayOfWeek),
                TXCtoPTHelper.FindBankHolidayOperations(null, new List<OperatingProfile> { notChristmas }, DaysOfWeek.Everyday, christmas, christmas.AddDays(6)));

            var august = TXCtoPTHelper.BankHolidays["AugustBankHolidayScotland"];
            // The Scottish August holiday must be among the dates grouped under HolidayMondays.
            Assert.Contains(august, TXCtoPTHelper.BankHolidaysCollection["HolidayMondays"]);
        }
    }
}
