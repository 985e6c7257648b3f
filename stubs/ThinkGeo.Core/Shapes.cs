// Stands in for ThinkGeo.Core's shapes (BaseShape, PointShape, LineShape, MultilineShape, AreaBaseShape,
// PolygonShape, MultipointShape, MultipolygonShape, GeometryCollectionShape, RectangleShape) and their
// units; the geometry work is done by NetTopologySuite.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;

namespace ThinkGeo.Core
{
    public enum GeographyUnit
    {
        DecimalDegree,
        Feet,
        Meter
    }

    public enum DistanceUnit
    {
        Meter,
        Kilometer,
        Feet,
        Mile
    }

    public enum AreaUnit
    {
        SquareMeters
    }

    public enum WellKnownType
    {
        Point,
        Line,
        Polygon,
        Multipoint,
        Multiline,
        Multipolygon,
        GeometryCollection
    }

    /// <summary>
    /// A shape is a NetTopologySuite geometry; subclasses keep their own data and build the
    /// geometry on demand.
    /// </summary>
    public abstract class BaseShape
    {
        internal static readonly GeometryFactory Factory = new GeometryFactory();

        internal abstract Geometry ToGeometry();

        public string GetWellKnownText()
        {
            return new WKTWriter().Write(ToGeometry());
        }

        public byte[] GetWellKnownBinary()
        {
            return new WKBWriter().Write(ToGeometry());
        }

        public WellKnownType GetWellKnownType()
        {
            return GetWellKnownType(ToGeometry());
        }

        public RectangleShape GetBoundingBox()
        {
            return new RectangleShape(ToGeometry().EnvelopeInternal);
        }

        internal static WellKnownType GetWellKnownType(Geometry geometry)
        {
            switch (geometry)
            {
                case Point _:
                    return WellKnownType.Point;
                case LineString _:
                    return WellKnownType.Line;
                case Polygon _:
                    return WellKnownType.Polygon;
                case MultiPoint _:
                    return WellKnownType.Multipoint;
                case MultiLineString _:
                    return WellKnownType.Multiline;
                case MultiPolygon _:
                    return WellKnownType.Multipolygon;
                default:
                    return WellKnownType.GeometryCollection;
            }
        }

        /// <summary>
        /// Wraps a geometry in the shape class of its type.
        /// </summary>
        internal static BaseShape FromGeometry(Geometry geometry)
        {
            switch (geometry)
            {
                case Point point:
                    return new PointShape(point.X, point.Y);
                case LineString line:
                    return new LineShape(line);
                case Polygon polygon:
                    return new PolygonShape(polygon);
                case MultiPoint multiPoint:
                    return new MultipointShape(multiPoint);
                case MultiLineString multiLine:
                    return new MultilineShape(multiLine);
                case MultiPolygon multiPolygon:
                    return new MultipolygonShape(multiPolygon);
                default:
                    return new GeometryCollectionShape(geometry);
            }
        }

        internal static T Read<T>(string wkt) where T : Geometry
        {
            return Cast<T>(new WKTReader().Read(wkt));
        }

        internal static T Cast<T>(Geometry geometry) where T : Geometry
        {
            if (geometry is T typed)
                return typed;
            throw new ArgumentException($"A {typeof(T).Name} was expected, the text holds a {geometry.GeometryType}.");
        }

        /// <summary>
        /// Distance or length in the geography unit turned into the distance unit; decimal degrees
        /// are measured on the sphere.
        /// </summary>
        internal static double ToDistanceUnit(double metres, DistanceUnit unit)
        {
            switch (unit)
            {
                case DistanceUnit.Kilometer:
                    return metres / 1000;
                case DistanceUnit.Feet:
                    return metres / 0.3048;
                case DistanceUnit.Mile:
                    return metres / 1609.344;
                default:
                    return metres;
            }
        }

        internal static double Distance(double x1, double y1, double x2, double y2, GeographyUnit unit)
        {
            switch (unit)
            {
                case GeographyUnit.DecimalDegree:
                    const double earthRadius = 6378137;
                    double lat1 = y1 * Math.PI / 180, lat2 = y2 * Math.PI / 180;
                    double dLat = lat2 - lat1, dLon = (x2 - x1) * Math.PI / 180;
                    double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin(dLon / 2), 2);
                    return 2 * earthRadius * Math.Asin(Math.Min(1, Math.Sqrt(a)));
                case GeographyUnit.Feet:
                    return Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1)) * 0.3048;
                default:
                    return Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
            }
        }
    }

    public class PointShape : BaseShape
    {
        public PointShape(double x, double y)
        {
            X = x;
            Y = y;
        }

        public PointShape(string wellKnownText)
        {
            var point = Read<Point>(wellKnownText);
            X = point.X;
            Y = point.Y;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double GetDistanceTo(PointShape targetShape, GeographyUnit shapeUnit, DistanceUnit distanceUnit)
        {
            return ToDistanceUnit(Distance(X, Y, targetShape.X, targetShape.Y, shapeUnit), distanceUnit);
        }

        internal override Geometry ToGeometry()
        {
            return Factory.CreatePoint(new Coordinate(X, Y));
        }
    }

    public abstract class LineBaseShape : BaseShape
    {
        /// <summary>
        /// Sum of the segment lengths, each measured in the shape's unit.
        /// </summary>
        public double GetLength(GeographyUnit shapeUnit, DistanceUnit returningUnit)
        {
            double metres = 0;
            var geometry = ToGeometry();
            for (var n = 0; n < geometry.NumGeometries; n++)
            {
                var coordinates = geometry.GetGeometryN(n).Coordinates;
                for (var i = 1; i < coordinates.Length; i++)
                    metres += Distance(coordinates[i - 1].X, coordinates[i - 1].Y, coordinates[i].X, coordinates[i].Y, shapeUnit);
            }

            return ToDistanceUnit(metres, returningUnit);
        }
    }

    public class LineShape : LineBaseShape
    {
        private readonly LineString _line;

        public LineShape(string wellKnownText)
        {
            _line = Read<LineString>(wellKnownText);
        }

        internal LineShape(LineString line)
        {
            _line = line;
        }

        internal override Geometry ToGeometry()
        {
            return _line;
        }
    }

    public class MultilineShape : LineBaseShape
    {
        private readonly MultiLineString _lines;

        public MultilineShape(string wellKnownText)
            : this(new WKTReader().Read(wellKnownText))
        {
        }

        /// <summary>
        /// A single line's binary is taken as a multiline of one line.
        /// </summary>
        public MultilineShape(byte[] wellKnownBinary)
            : this(new WKBReader().Read(wellKnownBinary))
        {
        }

        internal MultilineShape(Geometry geometry)
        {
            _lines = geometry is LineString line
                ? Factory.CreateMultiLineString(new[] { line })
                : Cast<MultiLineString>(geometry);
        }

        public Collection<LineShape> Lines
        {
            // Each get builds a new collection of new LineShape wrappers, so adding or removing
            // lines in it leaves this shape unchanged. In ThinkGeo, Lines is the shape's own
            // collection, and adding to it changes the multiline.
            get { return new Collection<LineShape>(_lines.Geometries.Select(g => new LineShape((LineString)g)).ToList()); }
        }

        internal override Geometry ToGeometry()
        {
            return _lines;
        }
    }

    public abstract class AreaBaseShape : BaseShape
    {
        /// <summary>
        /// Planar area in the shape's unit; in decimal degrees each square degree counts as the
        /// metres of a degree at the shape's middle latitude.
        /// </summary>
        public double GetArea(GeographyUnit shapeUnit, AreaUnit returningUnit)
        {
            // returningUnit is never read, so the result is in square metres whatever is passed.
            // That is the only AreaUnit this stub's enum has, while ThinkGeo converts into
            // whichever area unit is asked for.
            var geometry = ToGeometry();
            switch (shapeUnit)
            {
                case GeographyUnit.DecimalDegree:
                    var latitude = geometry.Centroid.Y;
                    return geometry.Area * Distance(0, latitude, 1, latitude, shapeUnit) * Distance(0, latitude - 0.5, 0, latitude + 0.5, shapeUnit);
                case GeographyUnit.Feet:
                    return geometry.Area * 0.3048 * 0.3048;
                default:
                    return geometry.Area;
            }
        }
    }

    public class PolygonShape : AreaBaseShape
    {
        private readonly Polygon _polygon;

        public PolygonShape(string wellKnownText)
        {
            _polygon = Read<Polygon>(wellKnownText);
        }

        internal PolygonShape(Polygon polygon)
        {
            _polygon = polygon;
        }

        internal override Geometry ToGeometry()
        {
            return _polygon;
        }
    }

    public class MultipointShape : BaseShape
    {
        private readonly MultiPoint _points;

        public MultipointShape(string wellKnownText)
        {
            _points = Read<MultiPoint>(wellKnownText);
        }

        internal MultipointShape(MultiPoint points)
        {
            _points = points;
        }

        internal override Geometry ToGeometry()
        {
            return _points;
        }
    }

    public class MultipolygonShape : AreaBaseShape
    {
        private readonly MultiPolygon _polygons;

        public MultipolygonShape(string wellKnownText)
        {
            _polygons = Read<MultiPolygon>(wellKnownText);
        }

        internal MultipolygonShape(MultiPolygon polygons)
        {
            _polygons = polygons;
        }

        internal override Geometry ToGeometry()
        {
            return _polygons;
        }
    }

    public class GeometryCollectionShape : BaseShape
    {
        private readonly Geometry _geometry;

        public GeometryCollectionShape(string wellKnownText)
        {
            _geometry = Read<GeometryCollection>(wellKnownText);
        }

        internal GeometryCollectionShape(Geometry geometry)
        {
            _geometry = geometry;
        }

        internal override Geometry ToGeometry()
        {
            return _geometry;
        }
    }

    public class RectangleShape : AreaBaseShape
    {
        public RectangleShape(double upperLeftX, double upperLeftY, double lowerRightX, double lowerRightY)
        {
            LowerLeftPoint = new PointShape(upperLeftX, lowerRightY);
            UpperRightPoint = new PointShape(lowerRightX, upperLeftY);
        }

        internal RectangleShape(Envelope envelope)
            : this(envelope.MinX, envelope.MaxY, envelope.MaxX, envelope.MinY)
        {
        }

        public PointShape LowerLeftPoint { get; }

        public PointShape UpperRightPoint { get; }

        public double Width
        {
            get { return UpperRightPoint.X - LowerLeftPoint.X; }
        }

        public double Height
        {
            get { return UpperRightPoint.Y - LowerLeftPoint.Y; }
        }

        public PointShape GetCenterPoint()
        {
            return new PointShape((LowerLeftPoint.X + UpperRightPoint.X) / 2, (LowerLeftPoint.Y + UpperRightPoint.Y) / 2);
        }

        internal Envelope ToEnvelope()
        {
            return new Envelope(LowerLeftPoint.X, UpperRightPoint.X, LowerLeftPoint.Y, UpperRightPoint.Y);
        }

        internal override Geometry ToGeometry()
        {
            return Factory.ToGeometry(ToEnvelope());
        }
    }
}
