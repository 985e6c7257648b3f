/*
 * A vector source over a SQL Server table. It creates a zoom-filtered drawing layer, reads every
 * feature with its columns, and lists a column's distinct values as value filters. Each query
 * method opens a temporary pooled SqlServerFeatureLayer and closes it in a finally block, so a
 * failing query still closes it. Command timeout and the draw limit come from application
 * settings.
 */
using System;
using Core.Common.Enumerations;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using ThinkGeo.Core;
using Column = Core.Contract.Sector.Column;
using ValueFilter = Core.Contract.Sector.ValueFilter;

namespace Core.Contract.Sources
{
    [Serializable]
    public class ITNSqlServerVectorSource : SQLServerVectorSource
    {
        /// <summary>
        /// This field is static, so each constructor overwrites one value shared by all instances,
        /// and the last constructed source wins.
        /// </summary>
        public static int RoadNetworkHeaderId;

        public ITNSqlServerVectorSource(string connectionString, string tableName, string geometryColumnName, VectorType vectorType, string featureIdColumn, int roadNetworkHeaderId, int srid, RectangleShape extent, Params.ProjectionArgs projectionArgs)
            : base(connectionString, tableName, geometryColumnName, vectorType, featureIdColumn, srid,string.Empty, extent, projectionArgs)
        {
            RoadNetworkHeaderId = roadNetworkHeaderId;
        }

        public override FeatureLayer CreateFeatureLayer()
        {
            // The drawing layer gets the source's WhereClause and geometry column. Srid is not
            // passed, because ITNSqlFeatureLayer always gives the base SRID 0.
            return new ITNSqlFeatureLayer(ConnectionString, TableName, FeatureIdColumn, DatabaseConnectionMode.Pooled) { WhereClause = WhereClause, CustomGeometryColumnName = GeometryColumnName, CommandTimeout = Properties.Settings.Default.Timeout, MaxRecordsToDraw = Properties.Settings.Default.MaxRecordsToDraw };
        }

        public override FeatureCollection GetAllFeatures()
        {
            var layer = new SqlServerFeatureLayer(ConnectionString, TableName, FeatureIdColumn, Srid, DatabaseConnectionMode.Pooled) { CustomGeometryColumnName = GeometryColumnName, CommandTimeout = Properties.Settings.Default.Timeout, MaxRecordsToDraw = Properties.Settings.Default.MaxRecordsToDraw };
            try
            {
                layer.Open();
                var features = layer.QueryTools.GetAllFeatures(ReturningColumnsType.AllColumns).ToArray();
                return new FeatureCollection(features, new Collection<FeatureSourceColumn>())
                {
                    Columns = new ObservableCollection<FeatureSourceColumn>(new Collection<FeatureSourceColumn>(layer.QueryTools.GetColumns().Where(c => c.ColumnName != GeometryColumnName).ToList()))
                };
            }
            finally
            {
                // Close is called only if Open succeeded.
                if (layer.IsOpen)
                {
                    layer.Close();
                }
            }
        }

        public override ValueFilter[] CreateValueGroups(Column column)
        {
            var layer = new SqlServerFeatureLayer(ConnectionString, TableName, FeatureIdColumn, Srid, DatabaseConnectionMode.Pooled) { CustomGeometryColumnName = GeometryColumnName, CommandTimeout = Properties.Settings.Default.Timeout, MaxRecordsToDraw = Properties.Settings.Default.MaxRecordsToDraw };
            try
            {
                layer.Open();
                // Doubling "]" keeps the column name inside its bracketed identifier. A null name
                // becomes an empty one. TableName is inserted as given.
                var columnName = (column.Name ?? string.Empty).Replace("]", "]]");
                var query = string.Format("SELECT COUNT (*) FROM (SELECT DISTINCT [{0}] FROM {1} group by [{0}]) as InternalQuery", columnName, TableName);
                var numberOfRows = (int)layer.QueryTools.ExecuteScalar(query);
                // The distinct count is checked before any values are fetched. For example, 100
                // values pass and 101 throw.
                if (numberOfRows > 100)
                {
                    throw new Exception(string.Format("The number of distinct rows for column '{0}' exceeds the allowed maximum", column.Name));
                }
                query = string.Format(" SELECT DISTINCT [{0}] FROM {1}", columnName, TableName);
                // Each value becomes one filter through ToString, so a database NULL gives an
                // empty string.
                var results = layer.QueryTools.ExecuteQuery(query).AsEnumerable().Select(r => new ValueFilter(this, r[0].ToString())).ToArray();

                return results;
            }
            finally
            {
                if (layer.IsOpen)
                {
                    layer.Close();
                }
            }
        }
    }
}
