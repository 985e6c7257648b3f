using System;
using System.Data.SqlTypes;
using System.Text;
using Microsoft.SqlServer.Types;

namespace Core.Common
{
    public static class Extensions
    {
        /// <summary>
        /// SRID given to geometries parsed from well-known text; 0 is SQL Server's default for
        /// the geometry type.
        /// </summary>
        public const int DefaultSrid = 0;

        /// <summary>
        /// Parses well-known text, for example "POINT (1 2)", into a geometry. Null or blank text
        /// gives SqlGeometry.Null; text that is not well-known text throws FormatException.
        /// </summary>
        public static SqlGeometry ToSqlGeometry(this string wkt)
        {
            if (string.IsNullOrWhiteSpace(wkt))
            {
                return SqlGeometry.Null;
            }

            return SqlGeometry.STGeomFromText(new SqlChars(wkt), DefaultSrid);
        }

        /// <summary>
        /// Whether value lies between min and max, the bounds included when inclusive is set.
        /// </summary>
        public static bool IsBetween<T>(this T value, T min, T max, bool inclusive) where T : IComparable<T>
        {
            return inclusive
                ? value.CompareTo(min) >= 0 && value.CompareTo(max) <= 0
                : value.CompareTo(min) > 0 && value.CompareTo(max) < 0;
        }

        /// <summary>
        /// Puts a space before each capital letter that follows a letter that is not a capital,
        /// so "LightRail:" gives "Light Rail:". With preserveAcronyms a run of capitals is kept
        /// together and split before its last letter when a small letter follows ("DRTBus" gives
        /// "DRT Bus"); without it the run stays as it is.
        /// </summary>
        public static string AddSpacesBeforeCapitalLetter(this string text, bool preserveAcronyms)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return string.Empty;
            }

            var newText = new StringBuilder(text.Length * 2);
            newText.Append(text[0]);
            for (var i = 1; i < text.Length; i++)
            {
                if (char.IsUpper(text[i]))
                {
                    var previous = text[i - 1];
                    if ((previous != ' ' && !char.IsUpper(previous))
                        || (preserveAcronyms && char.IsUpper(previous) && i < text.Length - 1 && char.IsLower(text[i + 1])))
                    {
                        newText.Append(' ');
                    }
                }

                newText.Append(text[i]);
            }

            return newText.ToString();
        }
    }
}
