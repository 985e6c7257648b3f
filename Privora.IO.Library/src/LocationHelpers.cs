/*
 * Measures the great-circle distance between two latitude/longitude points given in degrees.
 * Coordinate differences and latitudes go through ToRadians, and the central angle is scaled by
 * the Earth's mean radius, so the result is in kilometres.
 */
using System;

namespace Privora.IO.Library
{
    public static class LocationHelpers
    {
        public enum DistanceUnit
        {
            Kilometers
        }

        /// <summary>
        /// Mean radius of the Earth in kilometres.
        /// </summary>
        private const double EarthRadiusKm = 6371.0;

        /// <summary>
        /// Great-circle (haversine) distance between two WGS84 points given in degrees.
        /// </summary>
        public static double Distance(double latitude1, double longitude1, double latitude2, double longitude2, DistanceUnit unit)
        {
            double dLat = ToRadians(latitude2 - latitude1);
            double dLon = ToRadians(longitude2 - longitude1);
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                       Math.Cos(ToRadians(latitude1)) * Math.Cos(ToRadians(latitude2)) *
                       Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            // Atan2 turns a (0 to 1) into the central angle in radians. For example, a = 1 for
            // opposite points gives pi, about 20015 km.
            double c = 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            return EarthRadiusKm * c;
        }

        private static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }
    }
}
