/*
 * Builds colours whose alpha, red, green and blue bytes are each drawn from the injected Random,
 * each in 0..254.
 */
using System;
using System.Windows.Media;

namespace PointMap.Helpers
{
    public class RandomColor
    {
        private readonly Random _random;

        public RandomColor(Random random)
        {
            _random = random;
        }

        public Color GetRandomColor()
        {
            return Color.FromArgb((byte)_random.Next(0, 255), (byte)_random.Next(0, 255), (byte)_random.Next(0, 255), (byte)_random.Next(0, 255));
        }
    }
}
