// Stands in for ThinkGeo.Core's Projection and ProjectionConverter over ProjNET. ProjNET has no EPSG
// database and reads no proj strings, so the SRIDs the code names are kept here as data: each with
// its proj string (what Projection hands out) and its WKT (what ProjNET reads).
using System;
using System.Collections.Generic;
using NetTopologySuite.Geometries;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;

namespace ThinkGeo.Core
{
    public class Projection
    {
        private static readonly Dictionary<int, Tuple<string, string>> Definitions = new Dictionary<int, Tuple<string, string>>
        {
            {
                4326, Tuple.Create("+proj=longlat +datum=WGS84 +no_defs", GeographicCoordinateSystem.WGS84.WKT)
            },
            {
                3857, Tuple.Create("+proj=merc +a=6378137 +b=6378137 +lat_ts=0.0 +lon_0=0.0 +x_0=0.0 +y_0=0 +k=1.0 +units=m +nadgrids=@null +wktext +no_defs", ProjectedCoordinateSystem.WebMercator.WKT)
            },
            {
                27700, Tuple.Create("+proj=tmerc +lat_0=49 +lon_0=-2 +k=0.9996012717 +x_0=400000 +y_0=-100000 +ellps=airy +towgs84=446.448,-125.157,542.06,0.15,0.247,0.842,-20.489 +units=m +no_defs",
                    "PROJCS[\"OSGB 1936 / British National Grid\",GEOGCS[\"OSGB 1936\",DATUM[\"OSGB_1936\",SPHEROID[\"Airy 1830\",6377563.396,299.3249646,AUTHORITY[\"EPSG\",\"7001\"]],TOWGS84[446.448,-125.157,542.06,0.15,0.247,0.842,-20.489],AUTHORITY[\"EPSG\",\"6277\"]],PRIMEM[\"Greenwich\",0,AUTHORITY[\"EPSG\",\"8901\"]],UNIT[\"degree\",0.0174532925199433,AUTHORITY[\"EPSG\",\"9122\"]],AUTHORITY[\"EPSG\",\"4277\"]],PROJECTION[\"Transverse_Mercator\"],PARAMETER[\"latitude_of_origin\",49],PARAMETER[\"central_meridian\",-2],PARAMETER[\"scale_factor\",0.9996012717],PARAMETER[\"false_easting\",400000],PARAMETER[\"false_northing\",-100000],UNIT[\"metre\",1,AUTHORITY[\"EPSG\",\"9001\"]],AXIS[\"Easting\",EAST],AXIS[\"Northing\",NORTH],AUTHORITY[\"EPSG\",\"27700\"]]")
            }
        };

        internal Projection(int srid)
        {
            Srid = srid;
            Wkt = Definition(srid).Item2;
        }

        internal int Srid { get; }

        internal string Wkt { get; }

        public static string GetWgs84ProjString()
        {
            return GetProjStringByEpsgSrid(4326);
        }

        public static string GetProjStringByEpsgSrid(int srid)
        {
            return Definition(srid).Item1;
        }

        private static Tuple<string, string> Definition(int srid)
        {
            // Any SRID other than 4326, 3857 and 27700 throws here, so both the constructor and
            // GetProjStringByEpsgSrid fail for it. ThinkGeo's Projection has no such fixed table
            // and accepts the EPSG codes its projection library knows.
            if (!Definitions.TryGetValue(srid, out var definition))
                throw new NotSupportedException($"EPSG:{srid} is not in this stand-in's projection table (4326, 3857, 27700).");
            return definition;
        }
    }

    /// <summary>
    /// Converts between an internal and an external SRID; Open builds the ProjNET transforms.
    /// </summary>
    public class ProjectionConverter
    {
        private ICoordinateTransformation _toExternal;

        public ProjectionConverter(int internalProjectionSrid, int externalProjectionSrid)
        {
            InternalProjection = new Projection(internalProjectionSrid);
            ExternalProjection = new Projection(externalProjectionSrid);
        }

        public Projection InternalProjection { get; }

        public Projection ExternalProjection { get; }

        public bool IsOpen
        {
            get { return _toExternal != null; }
        }

        public void Open()
        {
            var systems = new CoordinateSystemFactory();
            var source = systems.CreateFromWkt(InternalProjection.Wkt);
            var target = systems.CreateFromWkt(ExternalProjection.Wkt);
            var transformations = new CoordinateTransformationFactory();
            _toExternal = transformations.CreateFromCoordinateSystems(source, target);
        }

        public void Close()
        {
            _toExternal = null;
        }

        public Feature ConvertToExternalProjection(Feature feature)
        {
            return new Feature(ToExternal(feature.Geometry), feature.Id, new Dictionary<string, string>(feature.ColumnValues));
        }

        public BaseShape ConvertToExternalProjection(BaseShape shape)
        {
            return BaseShape.FromGeometry(ToExternal(shape.ToGeometry()));
        }

        public RectangleShape ConvertToExternalProjection(RectangleShape rectangle)
        {
            return new RectangleShape(ToExternal(rectangle.ToGeometry()).EnvelopeInternal);
        }

        internal Geometry ToExternal(Geometry geometry)
        {
            if (_toExternal == null)
                throw new InvalidOperationException("The ProjectionConverter is not open. Please call the Open method before calling this method.");
            var copy = geometry.Copy();
            copy.Apply(new TransformFilter(_toExternal.MathTransform));
            copy.GeometryChanged();
            return copy;
        }

        private class TransformFilter : ICoordinateSequenceFilter
        {
            private readonly MathTransform _transform;

            public TransformFilter(MathTransform transform)
            {
                _transform = transform;
            }

            public bool Done
            {
                get { return false; }
            }

            public bool GeometryChanged
            {
                get { return true; }
            }

            public void Filter(CoordinateSequence seq, int i)
            {
                var (x, y) = _transform.Transform(seq.GetX(i), seq.GetY(i));
                seq.SetX(i, x);
                seq.SetY(i, y);
            }
        }
    }
}
