/*
 * Works out which days of the week a timetabled service runs on, and carries a few small checks
 * used alongside that. A base weekday mask from FindOperatingDays is narrowed or widened by
 * FindBankHolidayOperations, which reads serviced-organisation dates, bank holiday flags and
 * special-day ranges for a seven-day window. Bank holiday dates are worked out once, in the static
 * constructor, and shared by every call. GetVehicleType maps a vehicle name to an enum value, and
 * LiesWithinOperatingPeriod tests whether two date periods overlap.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security;
using Privora.IO.Library;
using Privora.IO.Contract;
using Privora.IO.Contract.CIF.Lite;
using VehicleType = Privora.IO.Contract.CIF.Lite.VehicleType;

namespace Privora.IO.Core.Helper.TXCToPT
{
    public static class TXCtoPTHelper
    {
        private const int NumberOfDaysInWeek = 7;

        /// <summary>
        /// Maps each holiday name to its date in the year that was current when the type was first
        /// used. Dates are not recalculated later, so a window in another year matches none of
        /// them.
        /// </summary>
        public static Dictionary<string,DateTime> BankHolidays { get; private set; }
        /// <summary>
        /// Named groups built from BankHolidays, looked up by GetOperationDays. "AllBankHolidays"
        /// and "EarlyRunOff" hold the same dates. "AllHolidaysExceptChristmas" drops Christmas Day
        /// and Boxing Day but keeps Christmas Eve and New Year's Eve.
        /// </summary>
        public static Dictionary<string, List<DateTime>> BankHolidaysCollection { get; private set; }

        static TXCtoPTHelper()
        {
            InitializeBankHolidays();
        }

        private static void InitializeBankHolidays()
        {
            BankHolidays = new Dictionary<string, DateTime>
            {
                {"NewYearsDay",new DateTime(DateTime.Now.Year,01,01)},
                {"Jan2ndScotland",new DateTime(DateTime.Now.Year,01,02)},
                {"GoodFriday",DateTimeHelper.EasterSunday(DateTime.Now.Year).AddDays(-2)},
                {"StAndrewsDay",new DateTime(DateTime.Now.Year,11,30)},
                {"EasterMonday",DateTimeHelper.EasterSunday(DateTime.Now.Year).AddDays(1)},
                {"MayDay",DateTimeHelper.GetFirstMondayInMonth(DateTime.Now.Year,05)},
                {"SpringBank",DateTimeHelper.GetLastMondayInMonth(DateTime.Now.Year,05)},
                {"LateSummerBankHolidayNotScotland",DateTimeHelper.GetLastMondayInMonth(DateTime.Now.Year,08)},
                {"AugustBankHolidayScotland",DateTimeHelper.GetFirstMondayInMonth(DateTime.Now.Year,08)},
                {"ChristmasDay",new DateTime(DateTime.Now.Year,12,25)},
                {"BoxingDay",new DateTime(DateTime.Now.Year,12,26)},
                {"ChristmasEve",new DateTime(DateTime.Now.Year,12,24)},
                {"NewYearsEve",new DateTime(DateTime.Now.Year,12,31)},
            };

            // Must run after BankHolidays is filled, because every group is filtered from it.
            BankHolidaysCollection = new Dictionary<string, List<DateTime>>
            {
                {
                    "AllBankHolidays",
                    BankHolidays.Where(b=> b.Key != "ChristmasEve" && b.Key != "NewYearsEve").Select(b => b.Value).ToList()
                },
                {
                    "EarlyRunOff",
                    BankHolidays.Where(b=>b.Key != "ChristmasEve" && b.Key != "NewYearsEve").Select(b => b.Value).ToList()
                },
                {
                    "AllHolidaysExceptChristmas",
                    BankHolidays.Where(b=>b.Key != "ChristmasDay" && b.Key !="BoxingDay").Select(b => b.Value).ToList()
                },
                {
                    "Holidays",
                    BankHolidays.Where(b=>b.Key == "NewYearsDay" || b.Key == "Jan2ndScotland" || b.Key == "GoodFriday" || b.Key == "StAndrewsDay").Select(b => b.Value).ToList()
                },
                {
                    "HolidayMondays",
                    BankHolidays.Where(b=>b.Key == "EasterMonday" || b.Key == "MayDay" || b.Key == "SpringBank" || b.Key == "AugustBankHolidayScotland" || b.Key == "LateSummerBankHolidayNotScotland").Select(b => b.Value).ToList()
                },
                {
                    "Christmas",
                    BankHolidays.Where(b => b.Key == "ChristmasDay" || b.Key == "BoxingDay").Select(b => b.Value).ToList()
                }
            };
        }

        /// <summary>
        /// Returns true when the first and last entries are equal up to the first space in the
        /// first entry, or over its whole length. For example, "ABC 1" and "ABC 2" give true, while
        /// "ABD" and "ABC" give false.
        /// </summary>
        public static bool CheckForCircularDirection(List<string> stopsAndTimingLinks)
        {
            for (int i = 0; i < stopsAndTimingLinks[0].Length; i++)
            {
                if (stopsAndTimingLinks[0][i] == ' ')
                    return true;
                // Characters are read from the last entry at the same index, so the last entry
                // must be at least as long as the part of the first entry that is compared.
                if (stopsAndTimingLinks[0][i] != stopsAndTimingLinks[stopsAndTimingLinks.Count - 1][i])
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Changes operatingDays one profile at a time, in order: serviced-organisation days, then
        /// bank holidays, then special days. Later steps can undo earlier ones. Each weekday bit is
        /// 1 shifted by the DayOfWeek number, so Sunday gives 1 and Saturday gives 64.
        /// </summary>
        public static DaysOfWeek FindBankHolidayOperations(List<ServicedOrganisation> servicedOrganisations, List<OperatingProfile> operatingProfiles, 
            DaysOfWeek operatingDays, DateTime startDate, DateTime endDate)
        {
            // These lists are declared outside the profile loop, so dates gathered for earlier
            // profiles are applied again on each later pass.
            var daysOfNonOp = new List<DateTime>();
            var daysOfOp = new List<DateTime>();
            // Date strings are parsed in day/month/year order. A string that cannot be parsed
            // throws a FormatException.
            var ukCulture = new CultureInfo("en-GB");

            foreach (var operatingProfile in operatingProfiles)
            {
                // Only the first serviced-organisation reference of the first entry is read. First
                // throws if a reference is present but no organisation has that code. A null
                // organisation list gives no organisation.
                var servicedOrgRef = operatingProfile.ServicedOrganisationDayType?.DaysOfOperation?.FirstOrDefault()?.WorkingDays?.FirstOrDefault()?.ServicedOrganisationRef;
                var servicedOrganisation = servicedOrgRef != null ? servicedOrganisations?.First(s => s.OrganisationCode == servicedOrgRef) : null;
                var servicedOrganisationOperatingDays = servicedOrganisation != null ? servicedOrganisation.WorkingDays.ToList() : new List<DateRange>();

                servicedOrgRef = operatingProfile.ServicedOrganisationDayType?.DaysOfNonOperation?.FirstOrDefault()?.WorkingDays?.FirstOrDefault()?.ServicedOrganisationRef;
                servicedOrganisation = servicedOrgRef != null ? servicedOrganisations?.First(s => s.OrganisationCode == servicedOrgRef) : null ;
                var servicedOrganisationHolidays = servicedOrganisation != null ? servicedOrganisation.Holidays.ToList() : new List<DateRange>();

                // Example: startDate is a Monday, the working range runs from the 1st to the 30th,
                // and the holiday range runs from the 5th to the 7th. If the 5th is a Wednesday,
                // the Wednesday, Thursday and Friday bits are cleared.
                if (servicedOrganisationOperatingDays.Any() || servicedOrganisationHolidays.Any())
                {
                    // Seven days from startDate reach each weekday exactly once, so each bit is
                    // tested once.
                    for (int i = 0; i < NumberOfDaysInWeek; i++)
                    {
                        var date = startDate.AddDays(i);
                        var dayOfWeek = (DaysOfWeek)(1 << (int)date.DayOfWeek);
                        // A day is removed if it falls inside no working-day range, or inside any
                        // holiday range. Ranges include their start and end dates. If there are
                        // holidays but no working days, every day in the week is removed.
                        if (!servicedOrganisationOperatingDays.Any(dateRange =>
                                DateTime.Parse(dateRange.StartDate, ukCulture) <= date && DateTime.Parse(dateRange.EndDate, ukCulture) >= date) ||
                            servicedOrganisationHolidays.Any(dateRange =>
                                DateTime.Parse(dateRange.StartDate, ukCulture) <= date && DateTime.Parse(dateRange.EndDate, ukCulture) >= date))
                        {
                            operatingDays = operatingDays & ~dayOfWeek;
                        }
                    }
                }

                // The bank holiday flags on each entry are turned into concrete dates here. The
                // dates are then applied, by weekday only, in the two passes below.
                operatingProfile.BankHolidayOperations?.ForEach(bh =>
                {
                    bh.DaysOfNonOperations?.ForEach(daysOfNonOperation =>
                        daysOfNonOp.AddRange(GetOperationDays(daysOfNonOperation)));
                    bh.DaysOfOperations?.ForEach(daysOfOperation => daysOfOp.AddRange(GetOperationDays(daysOfOperation)));
                });

                // Non-operation dates are applied before operation dates, so a date listed in both
                // keeps its weekday. Dates from startDate to endDate count, both days included.
                // Only the weekday of each date is used.
                daysOfNonOp.ForEach(d =>
                {
                    if (startDate.Date > d || endDate.Date < d) return;
                    var dayOfWeek = (DaysOfWeek)(1 << (int)d.DayOfWeek);
                    operatingDays = operatingDays & ~dayOfWeek;
                });

                daysOfOp.ForEach(d =>
                {
                    if (startDate.Date > d || endDate.Date < d) return;
                    var dayOfWeek = (DaysOfWeek)(1 << (int)d.DayOfWeek);
                    operatingDays = operatingDays | dayOfWeek;
                });

                // Special days run last, so they can override both the serviced-organisation and
                // bank holiday results. For a single date, the operation ranges are applied after
                // the non-operation ranges and so win.
                operatingProfile.SpecialDaysOperations?.ForEach(specialDayOperation =>
                {
                    for (int i = 0; i < NumberOfDaysInWeek; i++)
                    {
                        var date = startDate.AddDays(i);
                        var dayOfWeek = (DaysOfWeek)(1 << (int)date.DayOfWeek);

                        // Only the first non-operation entry's ranges are used. Its range ends are
                        // included.
                        specialDayOperation.DaysOfNonOperations?.FirstOrDefault()?.DateRanges?.ForEach(
                            dateRange =>
                            {
                                if (DateTime.Parse(dateRange.StartDate, ukCulture) <= date &&
                                    DateTime.Parse(dateRange.EndDate, ukCulture) >= date)
                                {
                                    operatingDays = operatingDays & ~dayOfWeek;
                                }
                            });

                        // Likewise only the first operation entry's ranges are used. Any date in
                        // the week that they cover has its bit set again.
                        specialDayOperation.DaysOfOperations?.FirstOrDefault()?.DateRanges?.ForEach(dateRange =>
                        {
                            if (DateTime.Parse(dateRange.StartDate, ukCulture) <= date &&
                                DateTime.Parse(dateRange.EndDate, ukCulture) >= date)
                            {
                                operatingDays = operatingDays | dayOfWeek;
                            }
                        });
                    }
                });
            }

            return operatingDays;
        }

        /// <summary>
        /// Turns each flag that is set (non-null) into dates, and is used for both operation and
        /// non-operation lists despite the variable name. Overlapping groups can add the same date
        /// twice, which has no effect because the bit operations repeat harmlessly.
        /// </summary>
        private static List<DateTime> GetOperationDays(OperatingDays operatingDays)
        {
            var daysOfNonOp = new List<DateTime>();

            if (operatingDays.AllBankHolidays != null) daysOfNonOp.AddRange(BankHolidaysCollection["AllBankHolidays"]);
            if (operatingDays.AllHolidaysExceptChristmas != null) daysOfNonOp.AddRange(BankHolidaysCollection["AllHolidaysExceptChristmas"]);
            if (operatingDays.Holidays != null) daysOfNonOp.AddRange(BankHolidaysCollection["Holidays"]);
            if (operatingDays.HolidayMondays != null) daysOfNonOp.AddRange(BankHolidaysCollection["HolidayMondays"]);
            if (operatingDays.Christmas != null) daysOfNonOp.AddRange(BankHolidaysCollection["Christmas"]);
            if (operatingDays.NewYearsDay != null) daysOfNonOp.Add(BankHolidays["NewYearsDay"]);
            if (operatingDays.Jan2ndScotland != null) daysOfNonOp.Add(BankHolidays["Jan2ndScotland"]);
            if (operatingDays.GoodFriday != null) daysOfNonOp.Add(BankHolidays["GoodFriday"]);
            if (operatingDays.StAndrewsDay != null) daysOfNonOp.Add(BankHolidays["StAndrewsDay"]);
            if (operatingDays.EasterMonday != null) daysOfNonOp.Add(BankHolidays["EasterMonday"]);
            if (operatingDays.MayDay != null) daysOfNonOp.Add(BankHolidays["MayDay"]);
            if (operatingDays.SpringBank != null) daysOfNonOp.Add(BankHolidays["SpringBank"]);
            // Either spelling of the late summer flag selects the same date.
            if (operatingDays.LateSummerHolidayNotScotland != null || operatingDays.LateSummerBankHolidayNotScotland != null) daysOfNonOp.Add(BankHolidays["LateSummerBankHolidayNotScotland"]);
            if (operatingDays.AugustBankHolidayScotland != null) daysOfNonOp.Add(BankHolidays["AugustBankHolidayScotland"]);
            if (operatingDays.ChristmasDay != null) daysOfNonOp.Add(BankHolidays["ChristmasDay"]);
            if (operatingDays.BoxingDay != null) daysOfNonOp.Add(BankHolidays["BoxingDay"]);
            if (operatingDays.ChristmasEve != null) daysOfNonOp.Add(BankHolidays["ChristmasEve"]);
            if (operatingDays.NewYearsEve != null) daysOfNonOp.Add(BankHolidays["NewYearsEve"]);

            return daysOfNonOp;
        }

        /// <summary>
        /// A missing element means the service runs every day. Otherwise a group flag sets the
        /// base, single days are added to it, and "Not" days are removed.
        /// </summary>
        public static DaysOfWeek FindOperatingDays(WeekDays daysOfWeek)
        {
            if (daysOfWeek == null)
                return DaysOfWeek.Everyday;

            var operatingDays = DaysOfWeek.Nowhere;

            // Only the first group flag present, in this order, is used, because of the else-if
            // chain. For example, MondayToFriday wins over Weekend.
            if (daysOfWeek.MondayToFriday != null)
                operatingDays = DaysOfWeek.Weekdays;
            else if (daysOfWeek.MondayToSaturday != null)
                operatingDays = DaysOfWeek.MondayToSaturday;
            else if (daysOfWeek.MondayToSunday != null)
                operatingDays = DaysOfWeek.Everyday;
            else if (daysOfWeek.Weekend != null)
                operatingDays = DaysOfWeek.Weekends;
            // Single days are added after the group is chosen. For example, MondayToFriday plus
            // Saturday gives Monday to Saturday.
            if (daysOfWeek.Monday != null)
                operatingDays |= DaysOfWeek.Monday;
            if (daysOfWeek.Tuesday != null)
                operatingDays |= DaysOfWeek.Tuesday;
            if (daysOfWeek.Wednesday != null)
                operatingDays |= DaysOfWeek.Wednesday;
            if (daysOfWeek.Thursday != null)
                operatingDays |= DaysOfWeek.Thursday;
            if (daysOfWeek.Friday != null)
                operatingDays |= DaysOfWeek.Friday;
            if (daysOfWeek.Saturday != null)
                operatingDays |= DaysOfWeek.Saturday;
            if (daysOfWeek.Sunday != null)
                operatingDays |= DaysOfWeek.Sunday;
            // Removals come last, so they win over both the group and single days. For example,
            // MondayToFriday with NotMonday gives Tuesday to Friday.
            if (daysOfWeek.NotMonday != null)
                operatingDays &= ~DaysOfWeek.Monday;
            if (daysOfWeek.NotTuesday != null)
                operatingDays &= ~DaysOfWeek.Tuesday;
            if (daysOfWeek.NotWednesday != null)
                operatingDays &= ~DaysOfWeek.Wednesday;
            if (daysOfWeek.NotThursday != null)
                operatingDays &= ~DaysOfWeek.Thursday;
            if (daysOfWeek.NotFriday != null)
                operatingDays &= ~DaysOfWeek.Friday;
            if (daysOfWeek.NotSaturday != null)
                operatingDays &= ~DaysOfWeek.Saturday;
            if (daysOfWeek.NotSunday != null)
                operatingDays &= ~DaysOfWeek.Sunday;

            return operatingDays;
        }

        /// <summary>
        /// Looks up the given name first, then the "unknown" entry, and falls back to Bus if the
        /// mapping is null or neither key is present. Mapped text is parsed without regard to case.
        /// Text that names no VehicleType member throws.
        /// </summary>
        public static VehicleType GetVehicleType(Dictionary<string, string> vehicleMapping, string vehicleType)
        {
            var vehClass = VehicleType.Bus;
            if (vehicleMapping == null)
                return vehClass;
            if (vehicleMapping.ContainsKey(vehicleType))
            {
                var vehMapping = vehicleMapping[vehicleType];
                vehClass = (VehicleType) Enum.Parse(typeof(VehicleType), vehMapping, true);
                return vehClass;
            }
            if (vehicleMapping.ContainsKey("unknown"))
            {
                var vehMapping = vehicleMapping["unknown"];
                vehClass = (VehicleType) Enum.Parse(typeof(VehicleType), vehMapping, true);
                return vehClass;
            }

            return vehClass;
        }

        /// <summary>
        /// Returns false when the period ends on or before serviceStart, or starts after
        /// serviceEnd. A period that begins exactly on serviceEnd still counts. For example, 1 to
        /// 10 March against a service starting on 10 March gives false.
        /// </summary>
        public static bool LiesWithinOperatingPeriod(DateTime start, DateTime end, DateTime serviceStart,
            DateTime serviceEnd)
        {
            if (start <= serviceStart && end <= serviceStart) return false;
            if (start > serviceEnd) return false;
            return true;
        }
    }
}
