using System;
using System.Linq;
using Core.Common.Enumerations;
using ThinkGeo.Core;
using PointShape = ThinkGeo.Core.PointShape;

namespace Core.Contract.Helpers
{
    /// <summary>
    /// Dbf column type - Dbf column type checker and this helper is for shapefile, tabfile and datatable
    /// </summary>
    public class DataTypeHelper
    {
        /// <summary>
        /// To dbf column type.
        /// </summary>
        /// <param name="typeName">Name of the type.</param>
        /// <returns></returns>
        public static DbfColumnType ToDbfColumnType(string typeName)
        {
            // Strips only the "System." prefix so CLR names such as "System.Int32" match the same
            // cases as plain names like "int32".
            typeName = typeName.Replace("System.", "");

            // Matching is case-insensitive; any name not listed, including an empty string, falls
            // through to Character. A null name throws before this point.
            switch (typeName.ToLower())
            {
                case "boolean":
                case "logical":
                    return DbfColumnType.Logical;
                case "double":
                case "float":
                case "datatype_double":
                    return DbfColumnType.Double;
                case "shortdate":
                    return DbfColumnType.ShortDate;
                case "date":
                    return DbfColumnType.Date;
                case "int32":
                case "integer":
                case "datatype_int32":
                // "numeric" maps to Numeric here, yet ToSystemType turns Numeric into double, so a
                // round trip yields double rather than int.
                case "numeric":
                    return DbfColumnType.Numeric;
                case "memo":
                    return DbfColumnType.Memo;
                default:
                    return DbfColumnType.Character;
            }
        }

        /// <summary>
        /// To system type.
        /// </summary>
        /// <param name="dbfColumnType">Type of the database file column.</param>
        /// <returns></returns>
        public static Type ToSystemType(DbfColumnType dbfColumnType)
        {
            // Date has no case of its own and so falls to object, while ShortDate becomes
            // DateTime.
            switch (dbfColumnType)
            {
                case DbfColumnType.Double:
                case DbfColumnType.Numeric:
                    return typeof(double);
                case DbfColumnType.Logical:
                    return typeof(bool);
                case DbfColumnType.ShortDate:
                    return typeof(DateTime);
                case DbfColumnType.Null:
                case DbfColumnType.Memo:
                case DbfColumnType.Character:
                    return typeof(string);
                default:
                    return typeof(object);
            }
        }

        /// <summary>
        /// Determines whether [is numeric type] [the specified column type].
        /// </summary>
        /// <param name="columnType">Type of the column.</param>
        /// <returns></returns>
        public static bool IsNumericType(string columnType)
        {
            // The accepted names mirror the numeric cases of ToDbfColumnType; adding a numeric
            // alias there without adding it here makes the two disagree.
            columnType = columnType.Replace("System.", "");

            switch (columnType.ToLower())
            {
                case "double":
                case "float":
                case "int32":
                case "datatype_double":
                case "datatype_int32":
                case "numeric":
                case "integer":
                    return true;
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Determines whether [is date type] [the specified column type].
        /// </summary>
        /// <param name="columnType">Type of the column.</param>
        /// <returns></returns>
        public static bool IsDateType(string columnType)
        {
            columnType = columnType.Replace("System.", "");

            // Only the exact name "date" counts; "shortdate" is not treated as a date type by this
            // check.
            return columnType.ToLower() == "date";
        }

        /// <summary>
        /// Determines whether [is string type] [the specified column type].
        /// </summary>
        /// <param name="columnType">Type of the column.</param>
        /// <returns></returns>
        public static bool IsStringType(string columnType)
        {
            // Everything that is neither numeric nor "date" counts as a string, so "boolean",
            // "memo" and unknown names all return true.
            return !DataTypeHelper.IsNumericType(columnType) && !DataTypeHelper.IsDateType(columnType);
        }

        /// <summary>
        /// To vector type.
        /// </summary>
        /// <param name="wellKnownType">Type of the well known.</param>
        /// <returns></returns>
        public static VectorType ToVectorType(WellKnownType wellKnownType)
        {
            switch (wellKnownType)
            {
                case WellKnownType.Line:
                case WellKnownType.Multiline:
                    return VectorType.Line;
                case WellKnownType.Point:
                case WellKnownType.Multipoint:
                    return VectorType.Point;
                case WellKnownType.Polygon:
                case WellKnownType.Multipolygon:
                    return VectorType.Polygon;
                default:
                    return VectorType.Unknown;
            }
        }

        /// <summary>
        /// To well known type.
        /// </summary>
        /// <param name="wkt">The wkt.</param>
        /// <returns></returns>
        public static WellKnownType ToWellKnownType(string wkt)
        {
            // The input is lowered once, so the later ToLower calls change nothing. Contains is
            // used instead of an exact match, which makes the order of the checks significant.
            string wktLower = wkt.ToLower();

            // geometry collection ? Tested first, as the text of a collection names the types of
            // its members.
            if (wktLower.ToLower().Contains("geometrycollection"))
            {
                return WellKnownType.GeometryCollection;
            }

            // point ?
            if (wktLower.ToLower().Contains("pointshape"))
            {
                return WellKnownType.Point;
            }

            // multipoint ?
            if (wktLower.ToLower().Contains("multipoint"))
            {
                return WellKnownType.Multipoint;
            }

            // line ?
            if (wktLower.ToLower().Contains("line") && !wktLower.ToLower().Contains("multiline"))
            {
                return WellKnownType.Line;
            }

            // multiline ?
            if (wktLower.ToLower().Contains("multiline"))
            {
                return WellKnownType.Multiline;
            }

            // polygon ?
            if (wktLower.ToLower().Contains("polygon") && !wktLower.ToLower().Contains("multipolygon"))
            {
                return WellKnownType.Polygon;
            }

            // multipolygon ?
            if (wktLower.ToLower().Contains("multipolygon"))
            {
                return WellKnownType.Multipolygon;
            }

            // default
            return WellKnownType.Point;
        }

        /// <summary>
        /// Shapes the column checker.
        /// </summary>
        /// <param name="wkt">The wkt.</param>
        /// <returns></returns>
        public static BaseShape ShapeColumnChecker(string wkt)
        {
            // Null is returned both for text the matching shape cannot parse and for a null wkt,
            // so callers must handle a null shape.
            try
            {
                switch (ToWellKnownType(wkt))
                {
                    case WellKnownType.Point:
                        return new PointShape(wkt);
                    case WellKnownType.Line:
                        return new LineShape(wkt);
                    case WellKnownType.Polygon:
                        return new PolygonShape(wkt);
                    case WellKnownType.Multipoint:
                        return new MultipointShape(wkt);
                    case WellKnownType.Multiline:
                        return new MultilineShape(wkt);
                    case WellKnownType.Multipolygon:
                        return new MultipolygonShape(wkt);
                    case WellKnownType.GeometryCollection:
                        return new GeometryCollectionShape(wkt);
                    default:
                        return default;
                }
            }
            catch
            {
                return default;
            }
        }
    }
}
