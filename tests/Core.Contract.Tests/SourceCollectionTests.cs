/*
 * Tests for source collections and a road feature source. They cover the per-zoom-level filter
 * built from a value style, the combined extent of several sources, visibility passing between a
 * source and its sectors, and when a collection stops reporting changes. Each test builds fresh
 * sources through Roads, so no sources, sectors or event handlers carry over between tests.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Core.Contract.Interfaces;
using Core.Contract.Params;
using Core.Contract.Sector;
using Core.Contract.Sources;
using ThinkGeo.Core;
using Xunit;

namespace Core.Contract.Tests
{
    /// <summary>
    /// The collection name is the string "BackgroundEnabled", so xUnit runs this class one test at
    /// a time with any other class in that collection.
    /// </summary>
    [Collection(nameof(ProjectionArgs.BackgroundEnabled))]
    public class SourceCollectionTests
    {
        /// <summary>
        /// A source of two roads with one sector per road class.
        /// </summary>
        private static InMemoryVectorSource Roads()
        {
            var table = new DataTable();
            table.Columns.Add("Class");
            table.Columns.Add("WKT");
            table.Rows.Add("A Road", "LINESTRING (0 0, 1 1)");
            table.Rows.Add("B Road", "LINESTRING (1 1, 2 2)");
            // The Column names the field whose distinct values CreateValueGroups splits into
            // sectors, so the two rows give two sectors.
            var roads = new InMemoryVectorSource(table, "WKT", new ProjectionArgs(27700, 27700)) { Column = new Column { Name = "Class", TypeName = "System.String" } };
            foreach (var sector in roads.CreateValueGroups(roads.Column))
                roads.Sectors.Add(sector);
            return roads;
        }

        [Fact]
        public void RoadLayerFilterQuotesTheStyledRoadClassesUpToTheLevelTheyApplyTo()
        {
            var style = new ValueStyle { ColumnName = "Class" };
            style.ValueItems.Add(new ValueItem { Value = "A Road" });
            style.ValueItems.Add(new ValueItem { Value = "B Road" });
            var levels = new ZoomLevelSet();
            levels.ZoomLevel01.CustomStyles.Add(style);
            // The style sits on level 1 and is marked to apply until level 2; the asserts below
            // pin what the filter is at each of those two levels.
            levels.ZoomLevel01.ApplyUntilZoomLevel = ApplyUntilZoomLevel.Level02;
            var source = new ITNSqlFeatureSource("Server=.", "Roads", "Id", DatabaseConnectionMode.Pooled);

            source.InitWhereClausesForZoomLevels(levels);

            source.SetZoomLevel(1);
            // At level 1 each styled value is quoted and the values are joined with OR inside one
            // Where clause.
            Assert.Equal("Where (Class='A Road' OR Class='B Road')", source.WhereClause);
            source.SetZoomLevel(2);
            Assert.Equal("", source.WhereClause);
        }

        [Fact]
        public void ExtentCoversEverySource()
        {
            var first = Roads();
            first.Extent = new RectangleShape(0, 10, 5, 0);
            var second = Roads();
            second.Extent = new RectangleShape(3, 20, 8, 2);

            var extent = new SourceCollection(new[] { first, second }).Extent;

            // The union takes the smallest lower-left and largest upper-right values: X
            // min(0,3)=0, Y min(0,2)=0, X max(5,8)=8, Y max(10,20)=20.
            Assert.Equal(new[] { 0.0, 0.0, 8.0, 20.0 }, new[] { extent.LowerLeftPoint.X, extent.LowerLeftPoint.Y, extent.UpperRightPoint.X, extent.UpperRightPoint.Y });
            // An empty collection has no extent at all, not an empty rectangle.
            Assert.Null(new SourceCollection().Extent);
        }

        [Fact]
        public void VisibilityPassesBetweenASourceAndItsSectors()
        {
            var roads = Roads();
            var sources = new SourceCollection { roads };
            var changes = new List<ItemsChangedEventArgs>();
            sources.ItemsChanged += (s, e) => changes.Add(e);

            // Hiding the source hides every sector, and the collection's ItemsChanged lists the
            // source among the affected visuals.
            roads.IsVisible = false;
            Assert.All(roads.Sectors, s => Assert.False(s.IsVisible));
            Assert.Contains(changes, c => c.AffectedVisuals.Contains(roads));

            // Showing one sector shows its hidden source, and both are reported.
            roads.Sectors[0].IsVisible = true;
            Assert.True(roads.IsVisible);
            Assert.False(roads.Sectors[1].IsVisible);
            // The event lists the sector first and then the source it pulled back into view.
            Assert.Equal(new IMapVisual[] { roads.Sectors[0], roads }, changes.Last().AffectedVisuals);

            // Hiding the last visible sector hides the source.
            roads.Sectors[0].IsVisible = false;
            Assert.False(roads.IsVisible);
        }

        [Fact]
        public void SourcesRemovedOrClearedNoLongerRaiseItemsChanged()
        {
            var removed = Roads();
            var cleared = Roads();
            var sources = new SourceCollection { removed, cleared };
            var raised = 0;
            sources.ItemsChanged += (s, e) => raised++;

            // Both Remove and Clear must detach the collection's handlers; otherwise the later
            // visibility changes would still reach raised.
            sources.Remove(removed);
            sources.Clear();
            removed.IsVisible = false;
            cleared.IsVisible = false;
            cleared.Sectors[0].IsVisible = false;

            Assert.Equal(0, raised);
        }
    }
}
