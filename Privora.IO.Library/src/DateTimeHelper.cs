using System;

namespace Privora.IO.Library
{
    /// <summary>
    /// Calendar dates that the bank holidays of a timetable year are built from.
    /// </summary>
    public static class DateTimeHelper
    {
        /// <summary>
        /// Easter Sunday of a Gregorian year (anonymous Gregorian algorithm), e.g. 2024 gives 31
        /// March and 2025 gives 20 April.
        /// </summary>
        public static DateTime EasterSunday(int year)
        {
            int a = year % 19;
            int b = year / 100;
            int c = year % 100;
            int d = b / 4;
            int e = b % 4;
            int f = (b + 8) / 25;
            int g = (b - f + 1) / 3;
            int h = (19 * a + b - d - g + 15) % 30;
            int i = c / 4;
            int k = c % 4;
            int l = (32 + 2 * e + 2 * i - h - k) % 7;
            int m = (a + 11 * h + 22 * l) / 451;
            int month = (h + l - 7 * m + 114) / 31;
            int day = (h + l - 7 * m + 114) % 31 + 1;
            return new DateTime(year, month, day);
        }

        public static DateTime GetFirstMondayInMonth(int year, int month)
        {
            var date = new DateTime(year, month, 1);
            while (date.DayOfWeek != DayOfWeek.Monday)
            {
                date = date.AddDays(1);
            }

            return date;
        }

        public static DateTime GetLastMondayInMonth(int year, int month)
        {
            var date = new DateTime(year, month, DateTime.DaysInMonth(year, month));
            while (date.DayOfWeek != DayOfWeek.Monday)
            {
                date = date.AddDays(-1);
            }

            return date;
        }
    }
}
