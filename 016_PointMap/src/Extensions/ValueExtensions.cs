using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace PointMap
{
    public static class ValueExtensions
    {
        /// <summary>
        /// True when the text reads as a number in the invariant culture, e.g. "12" or "-1.5".
        /// </summary>
        public static bool IsNumeric(this string value)
        {
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
        }

        /// <summary>
        /// A time written as an HHMM number in seconds, e.g. 1745 gives 63900. Hours of 24 or more
        /// count on past midnight.
        /// </summary>
        public static int TimeNumberToSecond(this int time)
        {
            return time / 100 * 3600 + time % 100 * 60;
        }

        /// <summary>
        /// "HHmm" with whole hours counted over days, so 1 day 1:30 gives "2530".
        /// </summary>
        public static string ToStringTime(this TimeSpan time)
        {
            return ((int)time.TotalHours).ToString("00", CultureInfo.InvariantCulture) +
                   time.Minutes.ToString("00", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Deep copy by fields: objects, arrays and collections reachable from the value are copied,
        /// shared references stay shared in the copy. Strings, delegates and types are kept as they
        /// are.
        /// </summary>
        public static T Clone<T>(this T source)
        {
            return (T)DeepCopy(source, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
        }

        private static readonly MethodInfo MemberwiseCloneMethod =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        private static object DeepCopy(object source, Dictionary<object, object> copies)
        {
            if (source == null)
            {
                return null;
            }

            var type = source.GetType();
            if (IsImmutable(type) || source is Delegate || source is Type)
            {
                return source;
            }

            if (copies.TryGetValue(source, out var existing))
            {
                return existing;
            }

            if (source is Array array)
            {
                var arrayCopy = (Array)array.Clone();
                copies.Add(source, arrayCopy);
                if (!IsImmutable(type.GetElementType()))
                {
                    var indices = new int[array.Rank];
                    CopyElements(array, arrayCopy, 0, indices, copies);
                }

                return arrayCopy;
            }

            var copy = MemberwiseCloneMethod.Invoke(source, null);
            copies.Add(source, copy);
            for (var t = type; t != null; t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsImmutable(field.FieldType))
                    {
                        field.SetValue(copy, DeepCopy(field.GetValue(source), copies));
                    }
                }
            }

            return copy;
        }

        private static void CopyElements(Array source, Array copy, int dimension, int[] indices, Dictionary<object, object> copies)
        {
            for (int i = source.GetLowerBound(dimension); i <= source.GetUpperBound(dimension); i++)
            {
                indices[dimension] = i;
                if (dimension < source.Rank - 1)
                {
                    CopyElements(source, copy, dimension + 1, indices, copies);
                }
                else
                {
                    copy.SetValue(DeepCopy(source.GetValue(indices), copies), indices);
                }
            }
        }

        private static bool IsImmutable(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type.IsPointer || type == typeof(string) ||
                   type == typeof(decimal) || type == typeof(DateTime) || type == typeof(TimeSpan) ||
                   type == typeof(DateTimeOffset) || type == typeof(Guid);
        }
    }
}
