using System;
using System.Xml;

namespace Privora.IO.Library
{
    /// <summary>
    /// Reads TransXChange run and wait times, which are ISO 8601 durations such as "PT5M" or
    /// "PT1H2M30S".
    /// </summary>
    public static class ParsRunTime
    {
        /// <summary>
        /// Duration in minutes, e.g. "PT2M30S" gives 2.5. Null or blank text gives 0; text that is
        /// not a duration throws FormatException.
        /// </summary>
        public static double ToMinutes(this string duration)
        {
            if (string.IsNullOrWhiteSpace(duration))
            {
                return 0;
            }

            return XmlConvert.ToTimeSpan(duration.Trim()).TotalMinutes;
        }
    }
}
