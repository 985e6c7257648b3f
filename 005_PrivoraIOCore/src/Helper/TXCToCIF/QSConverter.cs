/*
 * Converts a TransXChange document into CIF-style journey records. Create walks each service's
 * vehicle journeys, finds the journey pattern each one uses, and builds per journey a header line,
 * an ordered stop list, exception date lines and note lines. The header takes its operator, dates,
 * weekday flags, route number, vehicle type and direction from the service, the journey and the
 * pattern, and journey-level day settings override the service's. Stop times are built up from the
 * journey's departure time by adding run times and waits. Create stores the document in a field
 * that the header builder reads, so it must run before any header is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Privora.IO.Contract;
using Privora.IO.Contract.Model;
using Privora.IO.Library;
using TransXChange = Privora.IO.Contract.TransXChange;
using VehicleType = Privora.IO.Contract.VehicleType;

namespace Privora.IO.Core.Helper.TXCToCIF
{
    public class QSConverter
    {
        #region Variables
        /// <summary>
        /// Good Friday dates for 2014 to 2020, keyed by year and then holiday name; only the
        /// parameterless constructor reads it, and only for the year current at construction.
        /// </summary>
        private readonly Dictionary<int, Dictionary<string, DateTime>> _easterkHolydaysPerYear = new Dictionary<int, Dictionary<string, DateTime>>
        {
            {2014, new Dictionary<string, DateTime>{{"GoodFriday",new DateTime(2014, 04, 18)}}},
            {2015, new Dictionary<string, DateTime>{{"GoodFriday",new DateTime(2015, 04, 03)}}},
            {2016, new Dictionary<string, DateTime>{{"GoodFriday",new DateTime(2016, 03, 25)}}},
            {2017, new Dictionary<string, DateTime>{{"GoodFriday",new DateTime(2017, 04, 14)}}},
            {2018, new Dictionary<string, DateTime>{{"GoodFriday",new DateTime(2018, 03, 30)}}},
            {2019, new Dictionary<string, DateTime>{{"GoodFriday",new DateTime(2019, 04, 19)}}},
            {2020, new Dictionary<string, DateTime>{{"GoodFriday",new DateTime(2020, 04, 10)}}}
        };
        /// <summary>
        /// Maps holiday names to dates as dd/MM/yy strings; SetQELines indexes it by name directly,
        /// so any holiday it looks up must be present or a KeyNotFoundException is thrown.
        /// </summary>
        private readonly Dictionary<string, string> _bankHolydays;
        /// <summary>
        /// Set by each Create call and read by SetQSHeader for the operator lookup; a later Create
        /// replaces it for every header built afterwards.
        /// </summary>
        private TransXChange _txc;
        #endregion


        #region Constructors

        /// <summary>
        /// Every date is for the year of DateTime.Now at construction time, so an instance kept
        /// across a year end still gives the earlier year's dates.
        /// </summary>
        public QSConverter()
        {
            // Good Friday is Easter Sunday minus two days and Easter Monday is Easter Sunday plus
            // one; for an Easter Sunday of 21 April 2019 they come out as 19/04/19 and 22/04/19.
            _bankHolydays = new Dictionary<string, string>
            {
                {"NewYearsDayHoliday",new DateTime(DateTime.Now.Year,1,02).ToString("dd/MM/yy")},
                {"NewYearsDay",new DateTime(DateTime.Now.Year,1,01).ToString("dd/MM/yy")},
                {"MayDay",DateTimeHelper.GetFirstMondayInMonth(DateTime.Now.Year,5).ToString("dd/MM/yy")},
                {"SpringBank",DateTimeHelper.GetLastMondayInMonth(DateTime.Now.Year,5).ToString("dd/MM/yy")},
                {"LateSummerHolidayNotScotland",DateTimeHelper.GetLastMondayInMonth(DateTime.Now.Year,8).ToString("dd/MM/yy")},
                {"LateSummerBankHolidayNotScotland",DateTimeHelper.GetLastMondayInMonth(DateTime.Now.Year,8).ToString("dd/MM/yy")},
                {"ChristmasDay",new DateTime(DateTime.Now.Year,12,25).ToString("dd/MM/yy")},
                {"BoxingDay",new DateTime(DateTime.Now.Year,12,26).ToString("dd/MM/yy")},
                {"GoodFriday",DateTimeHelper.EasterSunday(DateTime.Now.Year).AddDays(-2).ToString("dd/MM/yy")},
                {"EasterMonday",DateTimeHelper.EasterSunday(DateTime.Now.Year).AddDays(1).ToString("dd/MM/yy")},
            };
            // Good Friday and Easter Monday follow Easter; the table (2014 to 2020) gives the same
            // dates for its years.
            if (!_easterkHolydaysPerYear.Keys.Contains(DateTime.Now.Year)) return;
            // Easter Monday is the table's Good Friday plus three days, e.g. 03/04/15 gives
            // 06/04/15.
            _bankHolydays["GoodFriday"] = _easterkHolydaysPerYear[DateTime.Now.Year]["GoodFriday"].ToString("dd/MM/yy");
            _bankHolydays["EasterMonday"] = _easterkHolydaysPerYear[DateTime.Now.Year]["GoodFriday"].AddDays(3).ToString("dd/MM/yy"); ;
        }

        /// <summary>
        /// Keeps a reference to the caller's dictionary rather than a copy, so later changes by the
        /// caller are seen; it must hold every holiday key that SetQELines may look up.
        /// </summary>
        public QSConverter(Dictionary<string, string> bankHolydays)
        {
            _bankHolydays = bankHolydays;
        }

        #endregion



        /// <summary>
        /// Journeys are numbered from 1 in service order and then document order, and a journey
        /// whose pattern is not found is skipped without using a number. The message list is
        /// returned alongside the records.
        /// </summary>
        public Tuple<List<QsVehicleJourney>, List<string>> Create(TransXChange txc, string defaultVehicleType = "Coach")
        {
            _txc = txc;
            var informationMessages = new List<string>();
            var cifQs = new List<QsVehicleJourney>();
            var jno = 0;

            foreach (var service in txc.Services)
            {
                // Only journeys whose ServiceRef equals this service's code are converted, so a
                // journey naming no listed service yields no record.
                foreach (var journey in txc.VehicleJourneys.Where(j => j.ServiceRef == service.ServiceCode))
                {
                    // When neither of the journey's own codes equals its VehicleJourneyRef, the
                    // first journey matching that ref by private code or journey code is taken,
                    // and its pattern ref is used.
                    var vjRef = journey.PrivateCode == journey.VehicleJourneyRef || journey.VehicleJourneyCode == journey.VehicleJourneyRef
                        ? journey
                        : txc.VehicleJourneys.FirstOrDefault(
                            j => j.PrivateCode == journey.VehicleJourneyRef || j.VehicleJourneyCode == journey.VehicleJourneyRef);

                    // With no matching referenced journey, the journey's own pattern ref is used.
                    var jpsRef = vjRef != null ? vjRef.JourneyPatternRef : journey.JourneyPatternRef;

                    // Patterns are looked up only in the service's first standard service, and
                    // First throws if the service has none.
                    var jp = service.StandardServices.First().JourneyPatterns.FirstOrDefault(jpat => jpat.Id == jpsRef);
                    if (jp == null) continue;

                    // Incremented only after the skip, so numbers stay consecutive across skipped
                    // journeys.
                    jno += 1;

                    // Exception lines come from the journey's operating profiles when it has any
                    // and otherwise from the service's, never both.
                    var cifqs = new QsVehicleJourney
                    {
                        Header = SetQSHeader(jno, service, journey, jp, defaultVehicleType),
                        Stops = SetStops(Convert.ToDateTime(journey.DepartureTime), jp, journey.StartDeadRun.ToArray(),
                            journey.EndDeadRun.ToArray(),txc.JourneyPatternSections),
                        ExceptionLines = SetQELines(journey.OperatingProfiles.Any() ? journey.OperatingProfiles : service.OperatingProfiles),
                        Notes = SetQNLines(journey)
                    };
                    cifQs.Add(cifqs);
                }
            }
            return new Tuple<List<QsVehicleJourney>, List<string>>(cifQs, informationMessages);
        }

        /// <summary>
        /// Fills the header in a fixed order: operator, identifier, dates, weekday flags, route
        /// number, vehicle type, direction. It reads the document stored by Create for the
        /// operator.
        /// </summary>
        private QSLine SetQSHeader(int jIndex, Service service, VehicleJourney journey, JourneyPattern journeyPattern, string defaultVehicleType)
        {
            var qsheader = new QSLine
            {
                Type = CIFLineType.Basic,
                TransactionType = 'N'
            };

            var srOpr = _txc.Operators.Operators.Where(o => o.Id == service.RegisteredOperatorRef).ToArray();
            // The first operator whose Id equals the service's registered operator ref is used,
            // preferring its national code and falling back to its operator code; with no match
            // the field is empty.
            qsheader.Operator = srOpr.Any()
                ? string.IsNullOrEmpty(srOpr.First().NationalOperatorCode) ? srOpr.First().OperatorCode : srOpr.First().NationalOperatorCode
                : string.Empty;
            // The running number from Create, so the third converted journey gets "3".
            qsheader.JourneyIdentifier = jIndex.ToString();
            if (service != null && service.OperatingPeriods.Any())
            {
                // Only the first operating period is read; a missing end date becomes 1 January
                // 9999, leaving the service open-ended.
                qsheader.StartDateOfOperation = Convert.ToDateTime(service.OperatingPeriods.First().StartDate);
                qsheader.EndDateOfOperation = service.OperatingPeriods.First().EndDate != null
                    ? Convert.ToDateTime(service.OperatingPeriods.First().EndDate)
                    : new DateTime(9999, 1, 1);
            }

            SetWorkingDays(service, qsheader, journey);

            if (service != null)
            {
                var rNum = service.Lines.First().LineName;
                // Keeps the text before the first "|", so "X5|Oxford" gives "X5"; a name without
                // "|" is used whole.
                qsheader.RouteNumberId = rNum.Contains("|") ? rNum.Substring(0, rNum.IndexOf("|", StringComparison.Ordinal)) : rNum;
            }

            qsheader.VehicleType = SetVehicleType(service, journey, defaultVehicleType);

            // Direction text is parsed case-insensitively into TXCDirection and mapped to its CIF
            // value. Empty text gives NoData, and text that is no TXCDirection name makes
            // Enum.Parse throw ArgumentException.
            qsheader.RouteDirection = string.IsNullOrEmpty(journeyPattern.Direction)
                ? CIFDirection.NoData
                : ((TXCDirection)Enum.Parse(typeof(TXCDirection), journeyPattern.Direction, true)).ToCIFDirection();
            return qsheader;
        }

        /// <summary>
        /// Precedence, lowest first: the default, the first vehicle type code of the journey's
        /// first operational, the service-level type, then the service mode. E.g. default "Coach",
        /// no journey operational, service mode "Bus" gives "Bus".
        /// </summary>
        private static string SetVehicleType(Service service, VehicleJourney journey, string defaultVehicleType)
        {
            var vehicleType = journey.Operationals.Any()
                ? journey.Operationals.First().VehicleTypes.Any()
                    ? journey.Operationals.First().VehicleTypes.First().VehicleTypeCode
                    : defaultVehicleType
                : defaultVehicleType;
            vehicleType = vehicleType ?? defaultVehicleType;
            if (service != null)
            {
                var serviceVehicleType = GetServiceVehicleType(service);
                // A journey code equal to the default is treated as unset, so a service-level type
                // can replace it.
                if (vehicleType.Equals(defaultVehicleType) && !string.IsNullOrEmpty(serviceVehicleType))
                {
                    vehicleType = serviceVehicleType;
                }
                // A non-empty service mode overrides everything chosen above.
                if (!string.IsNullOrEmpty(service.Mode))
                {
                    vehicleType = service.Mode;
                }
            }
            return vehicleType;
        }

        /// <summary>
        /// Applies the service's first profile and then the journey's first profile, so the
        /// journey's days and holiday flag overwrite the service's where they are given.
        /// </summary>
        private static void SetWorkingDays(Service service, QSLine header, VehicleJourney journey)
        {
            WeekDays wd = null;
            if (service.OperatingProfiles.Any())
            {
                // Only the first regular day type of the service's first profile is read; when it
                // has no days of week, the seven weekday characters from position 29 are written
                // as zeros.
                var rdt = service.OperatingProfiles.First().RegularDayTypes.FirstOrDefault();
                if (rdt != null)
                {
                    wd = rdt.DaysOfWeek.FirstOrDefault();
                }
                if (wd != null)
                {
                    SetRegularDays(header, wd);
                }
                else
                {
                    header.ChangeLineByIndex(29, "0000000", 7);
                }
                // The presence of a HolidaysOnly element, whatever its content, marks the journey
                // as running only on bank holidays.
                if (rdt != null && rdt.HolidaysOnly != null)
                {
                    header.BankHoliday = CIFBankHolidayType.OperatesOnlyOnBankHolidays;
                }
            }
            if (journey.OperatingProfiles.Any())
            {
                var vehicleOp = journey.OperatingProfiles.First().RegularDayTypes.FirstOrDefault();
                // When the journey has no regular day type, wd still holds the service's days and
                // they are applied again.
                if (vehicleOp != null)
                {
                    wd = vehicleOp.DaysOfWeek.FirstOrDefault();
                }
                if (wd != null)
                {
                    SetRegularDays(header, wd);
                }
                else
                {
                    // Falls back to days of week held directly on the journey's first profile.
                    var serviceOperatingProfile = journey.OperatingProfiles.FirstOrDefault();
                    if (serviceOperatingProfile != null)
                    {
                        wd = serviceOperatingProfile.DaysOfWeek.FirstOrDefault();
                    }
                    if (wd != null)
                    {
                        SetRegularDays(header, wd);
                    }
                    else if (!header.IsWorkingDaysAssigned)
                    {
                        // Zeros are written only when no earlier step assigned the days, so
                        // service days survive a journey profile that names none.
                        header.ChangeLineByIndex(29, "0000000", 7);
                    }
                }
                // Set only from the journey's own regular day type; a flag already set from the
                // service is never cleared here.
                if (vehicleOp != null && vehicleOp.HolidaysOnly != null)
                {
                    header.BankHoliday = CIFBankHolidayType.OperatesOnlyOnBankHolidays;
                }
            }
        }

        /// <summary>
        /// Writes a base pattern for a range, then sets each day flag from exclusions and
        /// additions. The ranges are tested in the order Monday to Friday, Monday to Saturday,
        /// Monday to Sunday, so the first one present wins.
        /// </summary>
        private static void SetRegularDays(QSLine header, WeekDays regularDayTypes)
        {
            if (regularDayTypes.MondayToFriday != null)
            {
                // E.g. MondayToFriday with NotWednesday and Saturday gives Monday, Tuesday,
                // Thursday, Friday and Saturday, but not Wednesday or Sunday.
                header.ChangeLineByIndex(29, "1111100", 7);
                header.IsOperatesOnMonday = regularDayTypes.NotMonday == null;
                header.IsOperatesOnTuesday = regularDayTypes.NotTuesday == null;
                header.IsOperatesOnWednesday = regularDayTypes.NotWednesday == null;
                header.IsOperatesOnThursday = regularDayTypes.NotThursday == null;
                header.IsOperatesOnFriday = regularDayTypes.NotFriday == null;
                header.IsOperatesOnSaturday = regularDayTypes.Saturday != null;
                header.IsOperatesOnSunday = regularDayTypes.Sunday != null;
            }
            else if (regularDayTypes.MondayToSaturday != null)
            {
                // Saturday is on unless NotSaturday is given; Sunday is on only when named.
                header.ChangeLineByIndex(29, "1111110", 7);
                header.IsOperatesOnMonday = regularDayTypes.NotMonday == null;
                header.IsOperatesOnTuesday = regularDayTypes.NotTuesday == null;
                header.IsOperatesOnWednesday = regularDayTypes.NotWednesday == null;
                header.IsOperatesOnThursday = regularDayTypes.NotThursday == null;
                header.IsOperatesOnFriday = regularDayTypes.NotFriday == null;
                header.IsOperatesOnSaturday = regularDayTypes.NotSaturday == null;
                header.IsOperatesOnSunday = regularDayTypes.Sunday != null;
            }
            else if (regularDayTypes.MondayToSunday != null)
            {
                // Every day is on unless its Not element is given.
                header.ChangeLineByIndex(29, "1111111", 7);
                header.IsOperatesOnMonday = regularDayTypes.NotMonday == null;
                header.IsOperatesOnTuesday = regularDayTypes.NotTuesday == null;
                header.IsOperatesOnWednesday = regularDayTypes.NotWednesday == null;
                header.IsOperatesOnThursday = regularDayTypes.NotThursday == null;
                header.IsOperatesOnFriday = regularDayTypes.NotFriday == null;
                header.IsOperatesOnSaturday = regularDayTypes.NotSaturday == null;
                header.IsOperatesOnSunday = regularDayTypes.NotSunday == null;
            }
            else
            {
                // With no range, each day is on only when it is named.
                header.IsOperatesOnMonday = regularDayTypes.Monday != null;
                header.IsOperatesOnTuesday = regularDayTypes.Tuesday != null;
                header.IsOperatesOnWednesday = regularDayTypes.Wednesday != null;
                header.IsOperatesOnThursday = regularDayTypes.Thursday != null;
                header.IsOperatesOnFriday = regularDayTypes.Friday != null;
                header.IsOperatesOnSaturday = regularDayTypes.Saturday != null;
                header.IsOperatesOnSunday = regularDayTypes.Sunday != null;
            }
        }


        /// <summary>
        /// Builds origin, intermediate and terminus lines from the pattern's timing links. A dead
        /// run at either end trims the links before timing starts, and times accumulate from
        /// startingTime.
        /// </summary>
        public static List<BaseQSStop> SetStops(DateTime startingTime, JourneyPattern jp, ShortWorking[] startDeadRun,
            ShortWorking[] endDeadRun, IEnumerable<JourneyPatternSection> jps)
        {
            var stops = new List<BaseQSStop>();
            var accammulatedTime = 0.0;
            var lastWaitTime = 0;
            // Gathers the links of every referenced section in reference order, then sorts them by
            // the first From's sequence number parsed as Int16, so a non-numeric number makes
            // Convert throw.
            var jptlList =
                jp.JourneyPatternSectionRefs.Select(jpsr => jpsr.Value)
                    .SelectMany(
                        jPatR => jps.Where(jPatRef => jPatRef.Id == jPatR),
                        (jPatR, tl) => new { jPatR, tl })
                    .SelectMany(a => a.tl.JourneyPatternTimingLinks, (a, item) => item)
                    .OrderBy(l => Convert.ToInt16(l.Froms.First().SequenceNumber)).ToList();
            var startIndx = 0;
            var endIndx = jptlList.Count;
            // Each dead run's first link ref marks a boundary; IndexOf gives -1 when no link has
            // that id.
            if (startDeadRun != null && startDeadRun.Any())
            {
                startIndx = jptlList.IndexOf(jptlList.FirstOrDefault(l => l.Id == startDeadRun.First().JourneyPatternTimingLinkRef));
            }
            if (endDeadRun != null && endDeadRun.Any())
            {
                endIndx = jptlList.IndexOf(jptlList.FirstOrDefault(l => l.Id == endDeadRun.First().JourneyPatternTimingLinkRef));
            }
            // Both boundary links are kept: start 2 and end 5 give a count of 4, covering links 2
            // to 5. With no end dead run the count asks for one more link than remains, and Take
            // stops at the list's end.
            var c = endIndx - startIndx + 1;
            jptlList = jptlList.Skip(startIndx).Take(c).ToList();


            foreach (var jptl in jptlList)
            {
                var from = jptl.Froms.First();
                var to = jptl.Tos.First();

                // Arrival is the accumulated run time; departure adds the wait at this From stop,
                // which was read from the previous link's To.
                var accArrivalTime = startingTime.AddMinutes(accammulatedTime);
                var departureTime = startingTime.AddMinutes(accammulatedTime + lastWaitTime);

                // E.g. start 08:00, link 1 runs 5 minutes with a 2-minute wait at its To, link 2
                // runs 10: link 2's From arrives 08:05, departs 08:07, and the total reaches 17,
                // so the terminus is 08:17.
                accammulatedTime += jptl.RunTime.ToMinutes() + lastWaitTime;

                if (!string.IsNullOrEmpty(to.WaitTime))
                {
                    // The wait is converted to minutes and parsed as an int; a failed parse leaves
                    // lastWaitTime at 0, as TryParse does.
                    int.TryParse(ParsRunTime.ToMinutes(to.WaitTime).ToString(), out lastWaitTime);
                }
                else
                {
                    lastWaitTime = 0;
                }
                BaseQSStop s;

                // The last link produces two stops, one for its From and a terminus for its To, so
                // n links yield n + 1 stops.
                if (jptl == jptlList.Last())
                {
                    if (jptlList.Count == 1)
                    {
                        // With a single link its From is the origin rather than an intermediate
                        // stop.
                        s = new QOLine(from.StopPointRef, departureTime, "   ", from.TimingStatus.TPIConverter());
                    }
                    else
                    {
                        s = new QILine(from.StopPointRef, accArrivalTime, departureTime,
                            from.Activity.ToCIFActivity(), "   ", from.TimingStatus.TPIConverter());
                    }
                    stops.Add(s);
                    if (!string.IsNullOrEmpty(to.WaitTime))
                    {
                        int.TryParse(to.WaitTime, out lastWaitTime);
                    }
                    else
                    {
                        lastWaitTime = 0;
                    }
                    // The terminus time is the full accumulated total, including any wait at the
                    // last From stop.
                    departureTime = startingTime.AddMinutes(accammulatedTime);
                    s = new QTLine(to.StopPointRef, departureTime, "   ", to.TimingStatus.TPIConverter());
                }
                else if (jptl == jptlList.First() && !stops.Any())
                {
                    // Only the first link, while no stop is added yet, becomes the origin; later
                    // links become intermediate stops.
                    s = new QOLine(from.StopPointRef, departureTime, "   ", from.TimingStatus.TPIConverter());
                }
                else
                {
                    s = new QILine(from.StopPointRef, accArrivalTime, departureTime,
                            from.Activity.ToCIFActivity(), "   ", from.TimingStatus.TPIConverter());
                }
                stops.Add(s);
            }

            return stops;
        }


        /// <summary>
        /// Turns operating profiles into dated exceptions: non-operation dates keep the default
        /// code, operation dates get Change. Lines appear in profile order, and within each,
        /// special days come before bank holidays.
        /// </summary>
        private List<QELine> SetQELines(IEnumerable<OperatingProfile> operatingProfiles)
        {
            var exceptionLines = new List<QELine>();
            foreach (var o in operatingProfiles)
            {
                foreach (var sdo in o.SpecialDaysOperations)
                {
                    // Each date range becomes one line spanning its start and end dates.
                    exceptionLines.AddRange(sdo.DaysOfNonOperations.SelectMany(dnop => dnop.DateRanges, (dnop, dr) => new QELine(dr.StartDate, dr.EndDate)));
                    exceptionLines.AddRange(sdo.DaysOfOperations.SelectMany(dop => dop.DateRanges, (dop, dr) => new QELine(dr.StartDate, dr.EndDate, CIFQEOperationCode.Change)));
                }
                foreach (var bho in o.BankHolidayOperations)
                {
                    foreach (var dnop in bho.DaysOfNonOperations)
                    {
                        if (dnop.BoxingDay != null)
                        {
                            // Each named holiday becomes a one-day line whose start and end are
                            // both the table's date for that name.
                            exceptionLines.Add(new QELine(_bankHolydays["BoxingDay"], _bankHolydays["BoxingDay"]));
                        }
                        if (dnop.ChristmasDay != null)
                        {
                            exceptionLines.Add(new QELine(_bankHolydays["ChristmasDay"], _bankHolydays["ChristmasDay"]));
                        }
                        if (dnop.EasterMonday != null)
                        {
                            exceptionLines.Add(new QELine(_bankHolydays["EasterMonday"], _bankHolydays["EasterMonday"]));
                        }
                        if (dnop.GoodFriday != null)
                        {
                            exceptionLines.Add(new QELine(_bankHolydays["GoodFriday"], _bankHolydays["GoodFriday"]));
                        }
                        if (dnop.LateSummerHolidayNotScotland != null)
                        {
                            exceptionLines.Add(new QELine(_bankHolydays["LateSummerHolidayNotScotland"], _bankHolydays["LateSummerHolidayNotScotland"]));
                        }
                        if (dnop.LateSummerBankHolidayNotScotland != null)
                        {
                            exceptionLines.Add(new QELine(_bankHolydays["LateSummerBankHolidayNotScotland"], _bankHolydays["LateSummerBankHolidayNotScotland"]));
                        }
                        if (dnop.MayDay != null)
                        {
                            exceptionLines.Add(new QELine(_bankHolydays["MayDay"], _bankHolydays["MayDay"]));
                        }
                        if (dnop.NewYearsDayHoliday != null)
                        {
                            exceptionLines.Add(new QELine(_bankHolydays["NewYearsDayHoliday"], _bankHolydays["NewYearsDayHoliday"]));
                        }
                        if (dnop.NewYearsDay != null)
                        {
                            exceptionLines.Add(new QELine(_bankHolydays["NewYearsDay"], _bankHolydays["NewYearsDay"]));
                        }
                        if (dnop.SpringBank != null)
                        {
                            exceptionLines.Add(new QELine(_bankHolydays["SpringBank"], _bankHolydays["SpringBank"]));
                        }
                        // Explicit ranges follow the named holidays of the same entry.
                        exceptionLines.AddRange(dnop.DateRanges.Select(dr => new QELine(dr.StartDate, dr.EndDate)));
                    }
                    foreach (var dop in bho.DaysOfOperations)
                    {
                        if (dop.BoxingDay != null)
                        {
                            exceptionLines.Add(new QELine(_bankHolydays["BoxingDay"], _bankHolydays["BoxingDay"], CIFQEOperationCode.Change));
                        }
                        if (dop.ChristmasDay != null)
                        {
                            exceptionLines.Add(new QELine(_bankHolydays["ChristmasDay"], _bankHolydays["ChristmasDay"], CIFQEOperationCode.Change));
                        }
                        if (dop.EasterMonday != null)
                        {
                            exceptionLines.Add(new QELine(_bankHolydays["EasterMonday"], _bankHolydays["EasterMonday"], CIFQEOperationCode.Change));
                        }
                        if (dop.GoodFriday != null)
                        {
                            exceptionLines.Add(new QELine(_bankHolydays["GoodFriday"], _bankHolydays["GoodFriday"], CIFQEOperationCode.Change));
                        }
                        if (dop.LateSummerHolidayNotScotland != null)
                        {
                            exceptionLines.Add(new QELine(_bankHolydays["LateSummerHolidayNotScotland"], _bankHolydays["LateSummerHolidayNotScotland"], CIFQEOperationCode.Change));
                        }
                        if (dop.LateSummerBankHolidayNotScotland != null)
                        {
                            exceptionLines.Add(new QELine(_bankHolydays["LateSummerBankHolidayNotScotland"], _bankHolydays["LateSummerBankHolidayNotScotland"], CIFQEOperationCode.Change));
                        }
                        if (dop.MayDay != null)
                        {
                            exceptionLines.Add(new QELine(_bankHolydays["MayDay"], _bankHolydays["MayDay"], CIFQEOperationCode.Change));
                        }
                        if (dop.NewYearsDayHoliday != null)
                        {
                            exceptionLines.Add(new QELine(_bankHolydays["NewYearsDayHoliday"], _bankHolydays["NewYearsDayHoliday"], CIFQEOperationCode.Change));
                        }
                        if (dop.NewYearsDay != null)
                        {
                            exceptionLines.Add(new QELine(_bankHolydays["NewYearsDay"], _bankHolydays["NewYearsDay"], CIFQEOperationCode.Change));
                        }
                        if (dop.SpringBank != null)
                        {
                            exceptionLines.Add(new QELine(_bankHolydays["SpringBank"], _bankHolydays["SpringBank"], CIFQEOperationCode.Change));
                        }
                        // Ranges inside days of operation are marked Change like the named
                        // holidays above.
                        exceptionLines.AddRange(dop.DateRanges.Select(dr => new QELine(dr.StartDate, dr.EndDate, CIFQEOperationCode.Change)));
                    }
                }
            }
            return exceptionLines;
        }

        /// <summary>
        /// Returns an empty list when the journey has no notes.
        /// </summary>
        private static List<QNLine> SetQNLines(VehicleJourney journey)
        {
            var notes = new List<QNLine>();
            if (journey.Notes != null)
            {
                foreach (var note in journey.Notes)
                {
                    var qnLine = new QNLine(note.Code, note.Text);
                    // Notes are compared by their rendered line, so the first of any identical
                    // pair is kept and later ones are dropped.
                    if (!notes.Any(r => r.Line == qnLine.Line))
                    {
                        notes.Add(qnLine);
                    }
                }
            }
            return notes;
        }

        /// <summary>
        /// Returns the service mode when set, otherwise the first non-empty vehicle type code found
        /// by walking standard services, then journey patterns, then operationals, in list order.
        /// Null or empty lists are skipped, and an empty string means none was found.
        /// </summary>
        private static string GetServiceVehicleType(Service service)
        {
            if (!string.IsNullOrEmpty(service.Mode))
            {
                return service.Mode;
            }
            // Each early return stops the walk once a whole level holds nothing.
            if (service.StandardServices == null || !service.StandardServices.Any()) return string.Empty;
            if (service.StandardServices.All(s => s.JourneyPatterns == null || !s.JourneyPatterns.Any())) return string.Empty;
            var jps = new List<JourneyPattern>();
            service.StandardServices.ForEach(s =>
            {
                if (s.JourneyPatterns != null && s.JourneyPatterns.Any())
                {
                    jps.AddRange(s.JourneyPatterns);
                }
            });
            if (jps.All(j => j.Operationals == null || !j.Operationals.Any())) return string.Empty;
            var operationals = new List<Operational>();
            jps.ForEach(j =>
            {
                if (j.Operationals != null && j.Operationals.Any())
                {
                    operationals.AddRange(j.Operationals);
                }
            });
            if (operationals.All(o => o.VehicleTypes == null || !o.VehicleTypes.Any())) return string.Empty;
            var vehicleTypes = new List<VehicleType>();
            operationals.ForEach(o =>
            {
                if (o.VehicleTypes != null && o.VehicleTypes.Any())
                {
                    vehicleTypes.AddRange(o.VehicleTypes);
                }
            });
            // Entries with a null or empty code are passed over in favour of a later one.
            var vehicleType = vehicleTypes.FirstOrDefault(v => !string.IsNullOrEmpty(v.VehicleTypeCode));
            if (vehicleType != null)
            {
                return vehicleType.VehicleTypeCode;
            }
            return string.Empty;
        }
    }
}
