using System;
using System.Collections.Generic;
using System.Globalization;
using PointMap.Geometry;

namespace Privora.IO.Contract.OSHighways
{
    public static class OSHighwaysHelper
    {
        /// <summary>
        /// Reads a GML posList or pos ("x y z x y z ...") into points of dimension values each;
        /// with 3 the points are 3D. Values are read with the invariant culture.
        /// </summary>
        public static List<PrivoraPoint> ExtractLineStringXy(string posList, int dimension)
        {
            var values = posList.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            var points = new List<PrivoraPoint>(values.Length / dimension);

            for (var i = 0; i + dimension <= values.Length; i += dimension)
            {
                var x = double.Parse(values[i], CultureInfo.InvariantCulture);
                var y = double.Parse(values[i + 1], CultureInfo.InvariantCulture);
                points.Add(dimension >= 3
                    ? new PrivoraPoint(x, y, double.Parse(values[i + 2], CultureInfo.InvariantCulture))
                    : new PrivoraPoint(x, y));
            }

            return points;
        }
    }
}
