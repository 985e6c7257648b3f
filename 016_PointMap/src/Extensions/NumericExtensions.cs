/*
 * Compares doubles within a fixed tolerance and truncates both halves of a pair of doubles.
 */
using System;
using System.Collections.Generic;

namespace PointMap
{
    public static class NumericExtensions
    {
        public const double Epsilon = 1e-9;

        public static bool IsApproximatelyEquals(this double value, double other)
        {
            // The difference must be strictly under 1e-9, so 0.1 + 0.2 equals 0.3 here.
            return Math.Abs(value - other) < Epsilon;
        }

        public static KeyValuePair<double, double> Truncate(this KeyValuePair<double, double> pair)
        {
            // Truncation goes toward zero: (2.7, -2.7) gives (2, -2).
            return new KeyValuePair<double, double>(Math.Truncate(pair.Key), Math.Truncate(pair.Value));
        }
    }
}
