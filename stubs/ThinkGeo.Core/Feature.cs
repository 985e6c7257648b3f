// Stands in for ThinkGeo.Core's Feature: a NetTopologySuite geometry with an id and text column
// values.
using System;
using System.Collections.Generic;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;

namespace ThinkGeo.Core
{
    public class Feature
    {
        private readonly Geometry _geometry;

        /// <summary>
        /// A feature with no id and no shape, as returned by a lookup that finds nothing.
        /// </summary>
        public Feature()
        {
            ColumnValues = new Dictionary<string, string>();
        }

        public Feature(double x, double y)
            : this(x, y, Guid.NewGuid().ToString(), new string[0])
        {
        }

        /// <summary>
        /// Column values are given as "name:value"; the first colon splits them.
        /// </summary>
        public Feature(double x, double y, string id, IEnumerable<string> columnValues)
            : this(BaseShape.Factory.CreatePoint(new Coordinate(x, y)), id, Parse(columnValues))
        {
        }

        public Feature(byte[] wellKnownBinary, string id, IEnumerable<string> columnValues)
            : this(new WKBReader().Read(wellKnownBinary), id, Parse(columnValues))
        {
        }

        internal Feature(Geometry geometry, string id, Dictionary<string, string> columnValues)
        {
            _geometry = geometry;
            Id = id;
            ColumnValues = columnValues;
        }

        public string Id { get; set; }

        public Dictionary<string, string> ColumnValues { get; }

        internal Geometry Geometry
        {
            get { return _geometry; }
        }

        public BaseShape GetShape()
        {
            return _geometry == null ? null : BaseShape.FromGeometry(_geometry.Copy());
        }

        public WellKnownType GetWellKnownType()
        {
            return BaseShape.GetWellKnownType(_geometry);
        }

        public string GetWellKnownText()
        {
            return new WKTWriter().Write(_geometry);
        }

        public byte[] GetWellKnownBinary()
        {
            return new WKBWriter().Write(_geometry);
        }

        public RectangleShape GetBoundingBox()
        {
            return new RectangleShape(_geometry.EnvelopeInternal);
        }

        public bool IsGeometryValid()
        {
            return _geometry.IsValid;
        }

        private static Dictionary<string, string> Parse(IEnumerable<string> columnValues)
        {
            var values = new Dictionary<string, string>();
            foreach (var columnValue in columnValues ?? new string[0])
            {
                var colon = columnValue.IndexOf(':');
                if (colon < 0)
                    values[columnValue] = string.Empty;
                else
                    values[columnValue.Substring(0, colon)] = columnValue.Substring(colon + 1);
            }

            return values;
        }
    }
}
