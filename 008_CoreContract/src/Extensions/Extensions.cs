using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using AutoMapper;
using Core.Contract.Helpers;
using Core.Contract.Params;
using NetTopologySuite.Geometries.Utilities;
using NetTopologySuite.IO;
using PointMap.Geometry;
using ThinkGeo.Core;

namespace Core.Contract.Extensions
{
    /// <summary>
    /// Extensions for features, shapes and shapefiles, and short forms of the DataTypeHelper
    /// conversions.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// The feature with its geometry repaired (self-intersections, wrong ring order...); id and
        /// column values are kept.
        /// </summary>
        public static Feature MakeValid(this Feature feature)
        {
            var geometry = GeometryFixer.Fix(new WKBReader().Read(feature.GetWellKnownBinary()));
            return new Feature(geometry.AsBinary(), feature.Id, feature.ColumnValues.Select(c => c.Key + ":" + c.Value));
        }

        /// <summary>
        /// The rectangle in the external projection of the args; unchanged when they need no
        /// conversion.
        /// </summary>
        public static RectangleShape Project(this RectangleShape rectangle, ProjectionArgs projectionArgs)
        {
            var converter = Open(projectionArgs);
            return converter == null ? rectangle : converter.ConvertToExternalProjection(rectangle);
        }

        public static Feature Project(this Feature feature, ProjectionArgs projectionArgs)
        {
            var converter = Open(projectionArgs);
            return converter == null ? feature : converter.ConvertToExternalProjection(feature);
        }

        public static FeatureCollection Project(this FeatureCollection features, ProjectionArgs projectionArgs)
        {
            var converter = Open(projectionArgs);
            return converter == null ? features : new FeatureCollection(features.Select(converter.ConvertToExternalProjection), features.Columns);
        }

        public static PrivoraPoint Project(this PrivoraPoint point, ProjectionArgs projectionArgs)
        {
            var converter = Open(projectionArgs);
            if (converter == null) return point;
            var projected = (PointShape)converter.ConvertToExternalProjection(new PointShape(point.XCoord, point.YCoord));
            return new PrivoraPoint(projected.X, projected.Y);
        }

        /// <summary>
        /// Runs a query on the shapefile's attribute table through the OLE DB dBASE driver: the
        /// .dbf (under a short name, see TempDbfService) is a table of its folder.
        /// </summary>
        public static DataTable ExecuteSelectQuery(this ShapeFileFeatureLayer shapeFile, string sql)
        {
            var dbfFile = TempDbfService.GetDbfFile(shapeFile.ShapePathFilename);
            using (var connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.GetDirectoryName(dbfFile) + ";Extended Properties=dBASE IV;"))
            {
                var result = new DataTable();
                new OleDbDataAdapter { SelectCommand = new OleDbCommand(sql, connection) }.Fill(result);
                return result;
            }
        }

        /// <summary>
        /// The name the shapefile's attribute table has in ExecuteSelectQuery; <paramref name="refresh"/>
        /// copies the .dbf again.
        /// </summary>
        public static string GetTableName(this ShapeFileFeatureLayer shapeFile, bool refresh = false)
        {
            return Path.GetFileNameWithoutExtension(TempDbfService.GetDbfFile(shapeFile.ShapePathFilename, refresh));
        }

        public static bool IsNumericType(this string columnType)
        {
            return DataTypeHelper.IsNumericType(columnType);
        }

        public static bool IsStringType(this string columnType)
        {
            return DataTypeHelper.IsStringType(columnType);
        }

        public static DbfColumnType ToDbfColumnType(this string typeName)
        {
            return DataTypeHelper.ToDbfColumnType(typeName);
        }

        public static Type ToSystemType(this DbfColumnType dbfColumnType)
        {
            return DataTypeHelper.ToSystemType(dbfColumnType);
        }

        /// <summary>
        /// Leaves destination members that no source member fills out of the map's validation, so
        /// the map needs no entry for them; members mapped explicitly keep their mapping.
        /// </summary>
        public static IMappingExpression<TSource, TDestination> IgnoreAllNonExisting<TSource, TDestination>(this IMappingExpression<TSource, TDestination> expression)
        {
            return expression.ValidateMemberList(MemberList.None);
        }

        private static ProjectionConverter Open(ProjectionArgs projectionArgs)
        {
            var converter = ProjectionHelper.GetProj4Projection(projectionArgs);
            converter?.Open();
            return converter;
        }
    }

    /// <summary>
    /// Extensions for CLR types.
    /// </summary>
    public static class TypeExtensions
    {
        /// <summary>
        /// True for the CLR types DataTypeHelper counts as numbers (e.g. Double, Int32).
        /// </summary>
        public static bool IsNumericType(this Type type)
        {
            return DataTypeHelper.IsNumericType(type.ToString());
        }
    }
}
