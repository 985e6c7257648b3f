/*
 * Converts speeds between kilometres and miles per hour. The nullable overloads pass null through
 * unchanged. The "Safe" variants convert only when the active project's speed unit is Mph.
 * ConvertRoadNetworkSpeedFeatures applies one such converter to every forward and reverse speed
 * field of a road network feature.
 */
using System;
using Core.Common.Enumerations;
using Core.Contract.Spitfire;
using Core.Contract.Spitfire.DataTransferObjects;

namespace Core.Contract.Helpers
{
    public static class SpeedUnitHelper
    {
        /// <summary>
        /// Number of kilometres in one mile.
        /// </summary>
        public const double KphToMphRatio = 1.609344;

        public static double ConvertKphToMph(double speed)
        {
            // Example: 100 / 1.609344 gives about 62.14.
            return speed / KphToMphRatio;
        }

        public static double ConvertMphToKph(double speed)
        {
            // Example: 60 * 1.609344 gives about 96.56.
            return speed * KphToMphRatio;
        }

        public static double? ConvertKphToMphSafe(double? speed)
        {
            // With any unit other than Mph the value comes back unchanged. The call resolves to
            // the nullable overload, so null stays null.
            return ActiveProjectSettings.SpeedUnit == SpeedUnit.Mph ? ConvertKphToMph(speed) : speed;
        }

        public static double? ConvertMphToKphSafe(double? speed)
        {
            return ActiveProjectSettings.SpeedUnit == SpeedUnit.Mph ? ConvertMphToKph(speed) : speed;
        }

        public static double? ConvertKphToMph(double? speed)
        {
            if (speed != null) return ConvertKphToMph(speed.Value);
            return speed;
        }

        public static double? ConvertMphToKph(double? speed)
        {
            if (speed != null) return ConvertMphToKph(speed.Value);
            return speed;
        }

        /// <summary>
        /// All sixteen speed fields are rewritten in place, in the order shown. Each result is
        /// unwrapped with .Value, so a converter that returns null for a field throws
        /// InvalidOperationException. The fields before it are then already converted.
        /// </summary>
        public static void ConvertRoadNetworkSpeedFeatures(RoadNetworkFeatureContract feature, Func<double?, double?> converter)
        {
            feature.ReverseCarSpeed = converter(feature.ReverseCarSpeed).Value;
            feature.ReverseCycleSpeed = converter(feature.ReverseCycleSpeed).Value;
            feature.ReverseWalkSpeed = converter(feature.ReverseWalkSpeed).Value;
            feature.RevCar2 = converter(feature.RevCar2).Value;
            feature.RevCar3 = converter(feature.RevCar3).Value;
            feature.RevCar4 = converter(feature.RevCar4).Value;
            feature.RevCar5 = converter(feature.RevCar5).Value;
            feature.RevCar6 = converter(feature.RevCar6).Value;
            feature.CarSpeed = converter(feature.CarSpeed).Value;
            feature.CycleSpeed = converter(feature.CycleSpeed).Value;
            feature.WalkSpeed = converter(feature.WalkSpeed).Value;
            feature.Car2 = converter(feature.Car2).Value;
            feature.Car3 = converter(feature.Car3).Value;
            feature.Car4 = converter(feature.Car4).Value;
            feature.Car5 = converter(feature.Car5).Value;
            feature.Car6 = converter(feature.Car6).Value;
        }
    }
}
