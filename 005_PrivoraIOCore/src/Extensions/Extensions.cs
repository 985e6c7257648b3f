using System.Collections.Generic;
using System.Linq;
using GTFS.Entities;

namespace Privora.IO.Core.Extensions
{
    public static class Extensions
    {
        /// <summary>
        /// Each item with its 0-based position.
        /// </summary>
        public static IEnumerable<(T value, int index)> WithIndex<T>(this IEnumerable<T> source)
        {
            return source.Select((value, index) => (value, index));
        }

        /// <summary>
        /// The time as an HHMM number, e.g. 17:45 gives 1745 and 25:10 gives 2510.
        /// </summary>
        public static int ToPTTime(this TimeOfDay time)
        {
            return time.Hours * 100 + time.Minutes;
        }
    }
}
