// Stands in for ThinkGeo.Core's FeatureSource, QueryTools, FeatureSourceColumn and
// InMemoryFeatureSource: queries run over the source's features in memory with NetTopologySuite.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using NetTopologySuite.Geometries;

namespace ThinkGeo.Core
{
    public enum ReturningColumnsType
    {
        AllColumns,
        NoColumns
    }

    public class FeatureSourceColumn
    {
        public FeatureSourceColumn(string columnName)
            : this(columnName, "String", 0)
        {
        }

        public FeatureSourceColumn(string columnName, string typeName, int maxLength)
        {
            ColumnName = columnName;
            TypeName = typeName;
            MaxLength = maxLength;
        }

        public string ColumnName { get; set; }

        public string TypeName { get; set; }

        public int MaxLength { get; set; }
    }

    /// <summary>
    /// A source reads features in its own (internal) projection; when a ProjectionConverter is set
    /// every query answers and compares in the converter's external projection.
    /// </summary>
    public abstract class FeatureSource
    {
        public bool IsOpen { get; private set; }

        public ProjectionConverter ProjectionConverter { get; set; }

        /// <summary>
        /// The projection features are returned in, or null when they are not projected.
        /// </summary>
        public Projection Projection
        {
            get { return ProjectionConverter?.ExternalProjection; }
        }

        public void Open()
        {
            if (IsOpen)
                return;
            OpenCore();
            IsOpen = true;
        }

        public void Close()
        {
            if (!IsOpen)
                return;
            CloseCore();
            IsOpen = false;
        }

        protected virtual void OpenCore()
        {
        }

        protected virtual void CloseCore()
        {
        }

        protected abstract Collection<FeatureSourceColumn> GetColumnsCore();

        /// <summary>
        /// Every feature with every column, in the internal projection.
        /// </summary>
        protected abstract IEnumerable<Feature> GetAllFeaturesCore();

        protected virtual object ExecuteScalarCore(string sqlStatement)
        {
            throw new NotSupportedException(GetType().Name + " runs no SQL.");
        }

        protected virtual DataTable ExecuteQueryCore(string sqlStatement)
        {
            throw new NotSupportedException(GetType().Name + " runs no SQL.");
        }

        internal Collection<FeatureSourceColumn> GetColumns()
        {
            EnsureOpen();
            return GetColumnsCore();
        }

        internal object ExecuteScalar(string sqlStatement)
        {
            EnsureOpen();
            return ExecuteScalarCore(sqlStatement);
        }

        internal DataTable ExecuteQuery(string sqlStatement)
        {
            EnsureOpen();
            return ExecuteQueryCore(sqlStatement);
        }

        /// <summary>
        /// Features projected to the external projection, holding only the named columns (all
        /// when names is null).
        /// </summary>
        internal IEnumerable<Feature> GetFeatures(IEnumerable<string> columnNames)
        {
            EnsureOpen();
            var names = columnNames == null ? null : new HashSet<string>(columnNames, StringComparer.OrdinalIgnoreCase);
            foreach (var feature in GetAllFeaturesCore())
            {
                var values = feature.ColumnValues
                    .Where(v => names == null || names.Contains(v.Key))
                    .ToDictionary(v => v.Key, v => v.Value);
                var geometry = ProjectionConverter == null ? feature.Geometry : ProjectionConverter.ToExternal(feature.Geometry);
                yield return new Feature(geometry, feature.Id, values);
            }
        }

        internal RectangleShape GetBoundingBox()
        {
            var envelope = new Envelope();
            foreach (var feature in GetFeatures(new string[0]))
                envelope.ExpandToInclude(feature.Geometry.EnvelopeInternal);
            return new RectangleShape(envelope);
        }

        private void EnsureOpen()
        {
            if (!IsOpen)
                throw new InvalidOperationException("The FeatureSource is not open. Please call the Open method before calling this method.");
        }
    }

    /// <summary>
    /// The query entry of a layer, answering over its feature source.
    /// </summary>
    public class QueryTools
    {
        private readonly Func<FeatureSource> _featureSource;

        internal QueryTools(Func<FeatureSource> featureSource)
        {
            _featureSource = featureSource;
        }

        public Collection<FeatureSourceColumn> GetColumns()
        {
            return _featureSource().GetColumns();
        }

        public Collection<Feature> GetAllFeatures(ReturningColumnsType returningColumnType)
        {
            return new Collection<Feature>(_featureSource().GetFeatures(Names(returningColumnType)).ToList());
        }

        /// <summary>
        /// An id that no feature has gives a feature whose Id is null.
        /// </summary>
        public Feature GetFeatureById(string id, ReturningColumnsType returningColumnNamesType)
        {
            return _featureSource().GetFeatures(Names(returningColumnNamesType)).FirstOrDefault(f => f.Id == id) ?? new Feature();
        }

        public Collection<Feature> GetFeaturesNearestTo(BaseShape targetShape, GeographyUnit unitOfData, int maxItemsToFind, ReturningColumnsType returningColumnType)
        {
            // unitOfData is not read in this stub. Distances are planar, in the data's own
            // coordinates, with no limit on range. ThinkGeo uses the unit to decide how distance
            // is measured.
            return Nearest(targetShape, maxItemsToFind, Names(returningColumnType), double.MaxValue);
        }

        /// <summary>
        /// Only features within the search radius count; the radius is turned into the data's unit.
        /// </summary>
        public Collection<Feature> GetFeaturesNearestTo(BaseShape targetShape, GeographyUnit unitOfData, int maxItemsToFind, IEnumerable<string> returningColumnNames, double searchRadius, DistanceUnit unitOfSearchRadius)
        {
            var metres = searchRadius / BaseShape.ToDistanceUnit(1, unitOfSearchRadius);
            // Any unit other than Meter and Feet is divided by one fixed figure in this stub, so a
            // radius of 111319.49 metres becomes 1 unit, and distances stay planar. ThinkGeo does
            // not treat a degree radius this way.
            var radius = unitOfData == GeographyUnit.Meter ? metres
                : unitOfData == GeographyUnit.Feet ? metres / 0.3048
                : metres / 111319.49;
            return Nearest(targetShape, maxItemsToFind, returningColumnNames, radius);
        }

        public Collection<Feature> GetFeaturesWithin(Feature targetShape, ReturningColumnsType returningColumnType)
        {
            return new Collection<Feature>(_featureSource().GetFeatures(Names(returningColumnType)).Where(f => f.Geometry.Within(targetShape.Geometry)).ToList());
        }

        public Collection<Feature> GetFeaturesIntersecting(Feature targetShape, ReturningColumnsType returningColumnType)
        {
            return new Collection<Feature>(_featureSource().GetFeatures(Names(returningColumnType)).Where(f => f.Geometry.Intersects(targetShape.Geometry)).ToList());
        }

        public object ExecuteScalar(string sqlStatement)
        {
            return _featureSource().ExecuteScalar(sqlStatement);
        }

        public DataTable ExecuteQuery(string sqlStatement)
        {
            return _featureSource().ExecuteQuery(sqlStatement);
        }

        private Collection<Feature> Nearest(BaseShape targetShape, int maxItemsToFind, IEnumerable<string> columnNames, double radius)
        {
            var target = targetShape.ToGeometry();
            return new Collection<Feature>(_featureSource().GetFeatures(columnNames)
                .Select(f => new { Feature = f, Distance = f.Geometry.Distance(target) })
                .Where(d => d.Distance <= radius)
                .OrderBy(d => d.Distance)
                .Take(maxItemsToFind)
                .Select(d => d.Feature)
                .ToList());
        }

        private static IEnumerable<string> Names(ReturningColumnsType returningColumnsType)
        {
            return returningColumnsType == ReturningColumnsType.AllColumns ? null : new string[0];
        }
    }

    public class InMemoryFeatureSource : FeatureSource
    {
        public InMemoryFeatureSource(IEnumerable<FeatureSourceColumn> featureSourceColumns, IEnumerable<Feature> features)
        {
            Columns = new Collection<FeatureSourceColumn>((featureSourceColumns ?? new FeatureSourceColumn[0]).ToList());
            InternalFeatures = new GeoCollection<Feature>();
            foreach (var feature in features ?? new Feature[0])
                InternalFeatures.Add(feature);
        }

        public GeoCollection<Feature> InternalFeatures { get; }

        public Collection<FeatureSourceColumn> Columns { get; }

        protected override Collection<FeatureSourceColumn> GetColumnsCore()
        {
            return Columns;
        }

        protected override IEnumerable<Feature> GetAllFeaturesCore()
        {
            return InternalFeatures;
        }
    }
}
