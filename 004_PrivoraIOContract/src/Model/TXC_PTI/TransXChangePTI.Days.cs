using System;
using System.Linq;

namespace Privora.IO.Contract.Model.TXC_PTI
{
    public partial class TransXChangePTI
    {
        /// <summary>
        /// Sets each flag to whether the journey runs on that weekday by its regular day types,
        /// or by the first service's when the journey has no operating profile. The DaysOfWeek
        /// elements add up: MondayToFriday with Sunday runs six days, and NotMonday alone runs
        /// every day but Monday.
        /// </summary>
        private void ReadVjWeekDays(VehicleJourney vehicleJourney, ref bool monday, ref bool tuesday, ref bool wednesday,
            ref bool thursday, ref bool friday, ref bool saturday, ref bool sunday)
        {
            var profiles = vehicleJourney.OperatingProfiles.Any()
                ? vehicleJourney.OperatingProfiles
                : Services.First().OperatingProfiles;
            var weekDays = profiles.SelectMany(p => p.RegularDayTypes).SelectMany(r => r.DaysOfWeek).ToList();

            monday = weekDays.Any(w => RunsOn(w, DayOfWeek.Monday));
            tuesday = weekDays.Any(w => RunsOn(w, DayOfWeek.Tuesday));
            wednesday = weekDays.Any(w => RunsOn(w, DayOfWeek.Wednesday));
            thursday = weekDays.Any(w => RunsOn(w, DayOfWeek.Thursday));
            friday = weekDays.Any(w => RunsOn(w, DayOfWeek.Friday));
            saturday = weekDays.Any(w => RunsOn(w, DayOfWeek.Saturday));
            sunday = weekDays.Any(w => RunsOn(w, DayOfWeek.Sunday));
        }

        private static bool RunsOn(WeekDays weekDays, DayOfWeek day)
        {
            // Indexed by DayOfWeek, Sunday first.
            string[] single = { weekDays.Sunday, weekDays.Monday, weekDays.Tuesday, weekDays.Wednesday, weekDays.Thursday, weekDays.Friday, weekDays.Saturday };
            string[] allBut = { weekDays.NotSunday, weekDays.NotMonday, weekDays.NotTuesday, weekDays.NotWednesday, weekDays.NotThursday, weekDays.NotFriday, weekDays.NotSaturday };
            bool weekend = day == DayOfWeek.Saturday || day == DayOfWeek.Sunday;

            return single[(int)day] != null
                || weekDays.MondayToSunday != null
                || (!weekend && weekDays.MondayToFriday != null)
                || (day != DayOfWeek.Sunday && weekDays.MondayToSaturday != null)
                || (weekend && weekDays.Weekend != null)
                || allBut.Where((notDay, i) => i != (int)day).Any(notDay => notDay != null);
        }
    }
}
