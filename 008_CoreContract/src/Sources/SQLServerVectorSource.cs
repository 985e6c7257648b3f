/*
 * Serves vector features from a SQL Server table and builds filter groups over its columns. The
 * constructor stores the table, geometry column, feature id column, SRID, connection string and
 * where clause, sets the given extent, and starts with no filter and an empty Sectors collection.
 * It then runs the base Initialise and drops the geometry column from Columns. CreateFeatureLayer
 * turns the stored settings into a ThinkGeo SqlServerFeatureLayer. CreateValueGroups and
 * CreateRangeGroups open FeatureLayer, run SQL against the table and close it again in every case,
 * while the filter and script methods only append to a list the caller passes in.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Core.Contract;
using Core.Contract.Helpers;
using Core.Contract.Interfaces;
using Core.Contract.Params;
using Core.Contract.Properties;
using Core.Contract.Sector;
using Core.Common.Enumerations;
using ThinkGeo.Core;
using Column = Core.Contract.Sector.Column;

namespace Core.Contract.Sources
{
    [Serializable]
    public class SQLServerVectorSource : VectorSource, IFilterable, IMapVisual
    {
        private readonly string _tableName;
        private readonly VectorType _vectorType;
        protected readonly string ConnectionString;
        protected readonly string WhereClause;
        private readonly int _srid;
        private string _featureIdColumn;
        private string _geometryColumnName;
        private FilterType filterType;
        private Column column;

        private ObservableCollection<Core.Contract.Sector.Sector> sectors;

        public SQLServerVectorSource(string connectionString, string tableName, string geometryColumnName, VectorType vectorType, string featureIdColumn, int srid, string whereClause, RectangleShape extent, ProjectionArgs projectionArgs)
            : base(projectionArgs)
        {
            _tableName = tableName;
            _vectorType = vectorType;
            _srid = srid;
            ConnectionString = connectionString;
            WhereClause = whereClause;
            FeatureIdColumn = featureIdColumn;
            GeometryColumnName = geometryColumnName;
            Extent = extent;
            FilterType = FilterType.None;
            Sectors = new ObservableCollection<Core.Contract.Sector.Sector>();
            // Called through base, so VectorSource's Initialise runs even when a subclass
            // overrides Initialise; Sectors and FilterType are already set by the time it runs.
            base.Initialise();
            // Must follow base.Initialise(); keeps every column whose Name differs from the
            // geometry column name under a case-sensitive comparison, so only attribute columns
            // remain.
            Columns = new Collection<Column>(Columns.Where(c => c.Name != _geometryColumnName).ToList());
        }

        #region Properties

        public string GeometryColumnName
        {
            get
            {
                return _geometryColumnName;
            }

            private set
            {
                if (string.Equals(_geometryColumnName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _geometryColumnName = value;
                OnPropertyChanged(Reflect.GetProperty(() => GeometryColumnName));
            }
        }

        public string FeatureIdColumn
        {
            get
            {
                return _featureIdColumn;
            }

            private set
            {
                if (string.Equals(_featureIdColumn, value, StringComparison.Ordinal))
                {
                    return;
                }

                _featureIdColumn = value;
                OnPropertyChanged(Reflect.GetProperty(() => FeatureIdColumn));
            }
        }

        #endregion

        public override VectorType GetVectorType()
        {
            return _vectorType;
        }

        public override FeatureLayer CreateFeatureLayer()
        {
            // Each call builds a new layer from the stored settings; the command timeout and the
            // maximum number of records to draw come from application settings.
            var layer = new SqlServerFeatureLayer(ConnectionString, _tableName, _featureIdColumn, _srid, DatabaseConnectionMode.Persistent)
            {
                WhereClause = WhereClause,
                CustomGeometryColumnName = _geometryColumnName,
                CommandTimeout = Settings.Default.Timeout,
                MaxRecordsToDraw = Settings.Default.MaxRecordsToDraw
            };

            return layer;
        }

        public override FeatureCollection GetAllFeatures()
        {
            var result = base.GetAllFeatures();
            // Removes the geometry column from the column list of the returned features, matching
            // the filtering of Columns in the constructor; the comparison is case-sensitive.
            result.Columns = new ObservableCollection<FeatureSourceColumn>(
                        new Collection<FeatureSourceColumn>(result.Columns.Where(c => c.ColumnName != GeometryColumnName).ToList()));
            return result;
        }

        /// <summary>
        /// Gets or sets the filter type.
        /// </summary>
        public FilterType FilterType
        {
            get
            {
                return filterType;
            }

            set
            {
                if (filterType == value)
                {
                    return;
                }

                filterType = value;
                OnPropertyChanged(Reflect.GetProperty(() => FilterType));
            }
        }

        public Column Column
        {
            get
            {
                return column;
            }

            set
            {
                if (Equals(column, value))
                {
                    return;
                }

                column = value;
                OnPropertyChanged(Reflect.GetProperty(() => Column));
            }
        }

        #region MyFields1SourceType

        public string TableName
        {
            get
            {
                return _tableName;
            }
        }

        public int Srid
        {
            get
            {
                return _srid;
            }
        }

        /// <summary>
        /// Derived from Sectors on each read and has no field of its own, so the Sectors setter
        /// raises its change notification.
        /// </summary>
        public bool HasSectors
        {
            get
            {
                return Sectors.Any();
            }
        }

        public ObservableCollection<Core.Contract.Sector.Sector> Sectors
        {
            get
            {
                return sectors;
            }

            set
            {
                // Compares by reference, so assigning the same collection again raises nothing;
                // the HasSectors notification is raised before the Sectors one.
                if (Equals(Sectors, value))
                {
                    return;
                }

                sectors = value;
                OnPropertyChanged(Reflect.GetProperty(() => HasSectors));
                OnPropertyChanged(Reflect.GetProperty(() => Sectors));
            }
        }

        /// <summary>
        /// Throws for a column with more than 100 distinct values, before any values are fetched;
        /// otherwise returns one ValueFilter per distinct value, converted to text.
        /// </summary>
        public virtual ValueFilter[] CreateValueGroups(Column column)
        {
            try
            {
                FeatureLayer.Open();

                // Doubles any closing bracket so the name stays inside the [ ] delimiters; for
                // example, a]b becomes [a]]b].
                var columnName = column.Name.Replace("]", "]]");
                var sqlCount = string.Format("SELECT COUNT (*) FROM (SELECT DISTINCT [{0}] FROM {1} group by [{0}]) as InternalQuery", columnName, TableName);
                var count = FeatureLayer.QueryTools.ExecuteScalar(sqlCount);
                // SQL Server returns COUNT(*) as a boxed int, so the cast succeeds; exactly 100
                // distinct values are still allowed.
                if ((int)count > 100)
                {
                    throw new Exception(string.Format("The number of distinct rows for column '{0}' exceeds the allowed maximum", column.Name));
                }

                var sql = string.Format(" SELECT DISTINCT [{0}] FROM {1}", columnName, TableName);
                var table = this.FeatureLayer.QueryTools.ExecuteQuery(sql);

                return
                 table.AsEnumerable()
                .Select(r => new ValueFilter(this, r[0].ToString()))
                .ToArray();
            }
            finally
            {
                // Runs on success and on any exception, including the over-limit one, so the layer
                // is not left open.
                if (this.FeatureLayer != null && this.FeatureLayer.IsOpen)
                {
                    this.FeatureLayer.Close();
                }
            }
        }

        /// <summary>
        /// Returns factor ranges of equal width between the column's minimum and maximum, or null
        /// when factor is zero or negative, because the loop then adds nothing.
        /// </summary>
        public virtual RangeFilter[] CreateRangeGroups(Column column, int factor)
        {
            try
            {
                var result = new Collection<RangeFilter>();

                FeatureLayer.Open();
                var sql = string.Format("SELECT MIN ([{0}]), MAX ([{0}]) FROM {1}", column.Name.Replace("]", "]]"), TableName);
                var table = this.FeatureLayer.QueryTools.ExecuteQuery(sql);

                // For example min 0, max 10 and factor 4 give an interval of 2.5 and the ranges
                // 0–2.5, 2.5–5, 5–7.5 and 7.5–10. The interval is rounded to 5 decimals, so the
                // last upper bound is set to the maximum itself.
                var min = Convert.ToDouble(table.Rows[0][0]);
                var max = Convert.ToDouble(table.Rows[0][1]);
                // With min 0, max 1 and factor 3 the interval is 0.33333, so without the special
                // case the last range would end at 0.99999 instead of 1.
                var interval = Math.Round(((max - min) / factor), 5);
                for (int i = 0; i < factor; i++)
                {
                    var lowerValue = min + (i * interval);
                    var upperValue = i == (factor - 1) ? max : lowerValue + interval;
                    var rangeFilter = new RangeFilter(this, lowerValue, upperValue);

                    // Only the first range includes its lower bound and only the last includes its
                    // upper bound; this method leaves those flags untouched on the inner ranges.
                    if (i == 0)
                    {
                        rangeFilter.IsLowerValueGreaterThanOrEqualTo = true;
                    }

                    if (i == (factor - 1))
                    {
                        rangeFilter.IsUpperValueLessThanOrEqualTo = true;
                    }

                    result.Add(rangeFilter);
                }

                return result.Any() ? result.ToArray() : null;
            }
            finally
            {
                if (this.FeatureLayer != null && this.FeatureLayer.IsOpen)
                {
                    this.FeatureLayer.Close();
                }
            }
        }

        public List<FilterFilter> CreateFilterGroups(List<FilterFilter> filterList, Column column, string filterOperator, string value)
        {
            // Appends to and returns the caller's own list, so repeated calls accumulate filters;
            // a null list throws.
            filterList.Add(new FilterFilter(this, column, filterOperator, value));
            return filterList;
        }

        public List<ScriptFilter> CreateScriptGroups(List<ScriptFilter> scriptList, string script)
        {
            // Follows the same pattern as CreateFilterGroups: the given list is changed in place
            // and then returned.
            scriptList.Add(new ScriptFilter(this, script));
            return scriptList;
        }

        #endregion
    }
}
