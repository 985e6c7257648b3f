// Stands in for Microsoft.SqlServer.Types.SqlGeometry (package Microsoft.SqlServer.Types) off
// Windows. Only the members the code calls are here; NetTopologySuite does the geometry work.
using System;
using System.Data.SqlTypes;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;

namespace Microsoft.SqlServer.Types
{
    /// <summary>
    /// Planar geometry with an SRID, as SQL Server's geometry type. The null instance answers
    /// every query with a SQL null, as the real type does.
    /// </summary>
    public sealed class SqlGeometry : INullable
    {
        private readonly Geometry _geometry;

        private SqlGeometry(Geometry geometry)
        {
            _geometry = geometry;
        }

        public static SqlGeometry Null { get; } = new SqlGeometry(null);

        public bool IsNull => _geometry == null;

        /// <summary>
        /// Parses well-known text such as "POINT (1 2)" or "LINESTRING (0 0, 3 4)"; text that is
        /// not WKT, or not a valid shape such as a one-point line, throws FormatException, as in
        /// SQL Server.
        /// </summary>
        public static SqlGeometry STGeomFromText(SqlChars geometryTaggedText, int srid)
        {
            if (geometryTaggedText == null || geometryTaggedText.IsNull)
            {
                return Null;
            }

            Geometry geometry;
            try
            {
                geometry = new WKTReader().Read(new string(geometryTaggedText.Value));
            }
            catch (Exception ex) when (ex is ParseException || ex is ArgumentException)
            {
                // ArgumentException: read but not a valid shape, such as a one-point line.
                throw new FormatException(ex.Message, ex);
            }

            geometry.SRID = srid;
            return new SqlGeometry(geometry);
        }

        /// <summary>
        /// Length of lines, perimeter of polygons and zero for points, in the units of the
        /// coordinates.
        /// </summary>
        public SqlDouble STLength() => IsNull ? SqlDouble.Null : new SqlDouble(_geometry.Length);

        public SqlChars STAsText() => IsNull ? SqlChars.Null : new SqlChars(ToString());

        public override string ToString() => IsNull ? "Null" : new WKTWriter().Write(_geometry);
    }
}
