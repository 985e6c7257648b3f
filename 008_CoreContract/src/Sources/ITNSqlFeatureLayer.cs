/*
 * A SQL Server feature layer whose source filters rows by the current zoom level. Before each
 * draw, the layer has its source build one WHERE clause per zoom level from that level's value
 * styles; this happens once, and the clauses are kept until the source is closed. The layer then
 * finds the index of the zoom level that matches the canvas and sets the source's WhereClause to
 * that level's clause. Only then does the base draw query and render.
 */
using Core.Contract.Sector;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using ThinkGeo.Core;
using ILayer = ThinkGeo.Core.Layer;

namespace Core.Contract.Sources
{
    [Serializable]
    public class ITNSqlFeatureLayer : ThinkGeo.Core.SqlServerFeatureLayer
    {
        public ITNSqlFeatureLayer(string connectionString, string tableName, string featureIdColumn, ThinkGeo.Core.DatabaseConnectionMode databaseConnectionMode)
            : base(connectionString, tableName, featureIdColumn, 0, databaseConnectionMode)
        {
            // Replaces the base source with the subclass, so the casts in DrawCore hold.
            var source = new ITNSqlFeatureSource(connectionString, tableName, featureIdColumn, databaseConnectionMode);
            FeatureSource = source;
        }

        protected override void DrawCore(GeoCanvas canvas, Collection<SimpleCandidate> labelsInAllLayers)
        {
            ((ITNSqlFeatureSource)FeatureSource).InitWhereClausesForZoomLevels(ZoomLevelSet);
            // The zoom level is picked from the canvas extent, width, unit and DPI. Its position
            // in the level list is the index into the clause array built from the same list.
            var targetZoomLevel = ZoomLevelSet.GetZoomLevel(canvas.CurrentWorldExtent, canvas.Width, canvas.MapUnit, canvas.Dpi);
            var zoomLevelIndex = ZoomLevelSet.GetZoomLevels().IndexOf(targetZoomLevel);
            ((ITNSqlFeatureSource)FeatureSource).SetZoomLevel(zoomLevelIndex);
            base.DrawCore(canvas, labelsInAllLayers);
        }
    }

    [Serializable]
    public class ITNSqlFeatureSource : ThinkGeo.Core.SqlServerFeatureSource
    {
        /// <summary>
        /// Holds one clause per zoom level, in list order, or null until built. An empty string
        /// means no filter at that level.
        /// </summary>
        private string[] _whereClauses;

        public ITNSqlFeatureSource(string connectionString, string tableName, string featureIdColumn, ThinkGeo.Core.DatabaseConnectionMode databaseConnectionMode)
            : base(connectionString, tableName, featureIdColumn, 0, databaseConnectionMode)
        {
        }

        protected override void CloseCore()
        {
            // Clearing the clauses makes the next draw rebuild them, so style changes made while
            // the source was closed are picked up.
            _whereClauses = null;
            base.CloseCore();
        }

        public void InitWhereClausesForZoomLevels(ZoomLevelSet zoomLevelSet)
        {
            // The clauses are built only once per open source. Later calls keep the first result.
            if (_whereClauses != null)
            {
                return;
            }
            var targetZoomlevels = zoomLevelSet.GetZoomLevels().ToArray();
            _whereClauses = new string[targetZoomlevels.Length];

            for (var i = 0; i < _whereClauses.Length; i++)
            {
                _whereClauses[i] = "";
            }

            // Levels 1 to 13 (indices 0 to 12) are read; higher levels keep an empty clause.
            for (var i = 1; i < 14; i++)
            {
                var currentZoomLevel = targetZoomlevels[i - 1];
                if (currentZoomLevel.CustomStyles.OfType<ValueStyle>().Any())
                {
                    // Each value style becomes an OR group, and the groups are combined with AND.
                    // Example: ColumnName "Nature", values 1 and 2 give "Where (Nature='1' OR
                    // Nature='2')".
                    var whereClauses = "Where " + string.Join(" AND ", currentZoomLevel.CustomStyles.OfType<ValueStyle>().Select(WhereClauseBuilder));

                    _whereClauses[i - 1] = whereClauses;

                    // The enum's integer value is used as a 1-based level number. For example, i =
                    // 3 with value 5 gives j = 4 and 5, which copies the clause to indices 3 and
                    // 4. A later level with its own value styles overwrites a copied clause.
                    if (currentZoomLevel.ApplyUntilZoomLevel == ApplyUntilZoomLevel.None)
                    {
                        continue;
                    }

                    for (var j = i + 1; j <= (int)currentZoomLevel.ApplyUntilZoomLevel; j++)
                    {
                        _whereClauses[j - 1] = whereClauses;
                    }
                }
            }
        }

        public void SetZoomLevel(int zoomLevel)
        {
            // The base source uses WhereClause when it queries. Passing zoomLevel 2 picks the
            // third clause.
            WhereClause = _whereClauses[zoomLevel];
        }

        /// <summary>
        /// Builds one OR group from a value style's items. A style with no items returns an empty
        /// string.
        /// </summary>
        private static string WhereClauseBuilder(ValueStyle valueStyle)
        {
            if (valueStyle.ValueItems.Any())
            {
                // Each value is written as a quoted SQL literal with its quotes doubled; SQL Server
                // converts it to the column's type, so numeric columns compare as before.
                return "(" + string.Join(" OR ", valueStyle.ValueItems.Select(i => valueStyle.ColumnName + "='" + i.Value.Replace("'", "''") + "'")) + ")";
            }

            return "";
        }
    }
}
