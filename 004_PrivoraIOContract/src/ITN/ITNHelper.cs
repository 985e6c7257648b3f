/*
 * Helpers for ITN import: gzip decompression to a file, conversion between PrivoraPoint lists and
 * coordinate text, and string normalization. Parsing reads space-separated tuples of
 * comma-separated numbers.
 */
using PointMap.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Compression;
using System.IO;
using Privora.IO.Contract.GMLRoad;

namespace Privora.IO.Contract.ITN
{
    public static class ITNHelper
    {
        /// <summary>
        /// An existing output file is deleted first, so the result always holds only this
        /// decompression.
        /// </summary>
        public static void GzUnzipper(string gzipFileName, string unZipFileName)
        {
            //in the case an existing ITN file was unzipped remove it
            if (File.Exists(unZipFileName))
            {
                File.Delete(unZipFileName);
            }

            using (Stream fileStream = new FileStream(gzipFileName, FileMode.Open, FileAccess.Read))
            using (Stream unzipped = new GZipStream(fileStream, CompressionMode.Decompress))
            using (FileStream itnFile = File.Create(unZipFileName))
            {
                unzipped.CopyTo(itnFile);
            }
        }
        /// <summary>
        /// Example: points (1,2) and (3,4) give "1 2,3 4," and the trailing comma is removed,
        /// giving "1 2,3 4". The list must not be empty, or Remove gets index -1 and throws.
        /// </summary>
        public static string ConvertMultipleXY(List<PrivoraPoint> points)
        {
            var str = points.Aggregate(string.Empty, (current, coord) => current + (coord.Is3D ? $"{coord.XCoord} {coord.YCoord} {coord.Z}{","}" : $"{coord.XCoord} {coord.YCoord}{","}"));
            return str.Remove(str.Length - 1, 1);
        }

        public static PrivoraPoint ExtractSingleXY(string point)
        {
            var coordinates = point.Split(',');
            return new PrivoraPoint(Convert.ToDouble(coordinates[0]), Convert.ToDouble(coordinates[1]));
        }

        public static List<PrivoraPoint> ExtractMultipleXY(string value)
        {
            // Runs of spaces produce empty tokens, which are skipped.
            return value.Split(' ').Where(val => !string.IsNullOrEmpty(val)).Select(val => ExtractSingleXY(val)).ToList();
        }

        /// <summary>
        /// "A-Road 1.0" becomes "ARoad10".
        /// </summary>
        public static string RemoveSpaceAndExtraCharacters(this string s)
        {
            return s.Replace(" ", string.Empty)
                .Replace("-", string.Empty)
                .Replace(".", string.Empty);
        }
    }
}
