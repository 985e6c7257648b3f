/*
 * Checks conversion between British National Grid (EPSG 27700) and WGS84 (EPSG 4326) through
 * ProjectionHelper, and that an in-memory vector source reports its extent in the external
 * projection. The class joins one xUnit collection so that it does not run in parallel with other
 * tests that touch the static ProjectionArgs.BackgroundEnabled flag. The last test sets that flag
 * and restores it to false in a finally block.
 */
using System.Data;
using Core.Contract.Helpers;
using Core.Contract.Params;
using Core.Contract.Sources;
using ThinkGeo.Core;
using Xunit;

namespace Core.Contract.Tests
{
    /// <summary>
    /// The tests that read a source's extent share the static ProjectionArgs.BackgroundEnabled.
    /// </summary>
    [CollectionDefinition(nameof(ProjectionArgs.BackgroundEnabled))]
    public class BackgroundEnabledCollection
    {
    }

    [Collection(nameof(ProjectionArgs.BackgroundEnabled))]
    public class ProjectionTests
    {
        /// <summary>
        /// Corners are given upper-left then lower-right in grid metres, which makes a 4000 by 2000
        /// box around 530000, 180000.
        /// </summary>
        private static readonly RectangleShape Westminster = new RectangleShape(528000, 181000, 532000, 179000);

        [Fact]
        public void ConverterFromProjectionArgsTurnsNationalGridIntoWgs84AndBack()
        {
            // An external code of 0 gives no converter at all.
            Assert.Null(ProjectionHelper.GetProj4Projection(new ProjectionArgs(27700, 0)));
            var toWgs84 = ProjectionHelper.GetProj4Projection(new ProjectionArgs(27700, 4326));
            // Each converter is opened before any conversion is made.
            toWgs84.Open();
            var charingCross = (PointShape)toWgs84.ConvertToExternalProjection(new PointShape(530000, 180000));
            Assert.Equal(-0.1284, charingCross.X, 0.001);
            Assert.Equal(51.5040, charingCross.Y, 0.001);

            var toGrid = ProjectionHelper.GetProj4Projection(new ProjectionArgs(4326, 27700));
            toGrid.Open();
            // Converting back must land within a hundredth of a metre of the starting grid point.
            var back = (PointShape)toGrid.ConvertToExternalProjection(charingCross);
            Assert.Equal(530000, back.X, 0.01);
            Assert.Equal(180000, back.Y, 0.01);
        }

        [Fact]
        public void SourceExtentIsReadInTheExternalProjection()
        {
            // Extent is set as the grid rectangle, yet reading it returns that box converted to
            // WGS84 degrees.
            var source = new InMemoryVectorSource(new DataTable(), "WKT", new ProjectionArgs(27700, 4326)) { Extent = Westminster };

            var extent = source.Extent;

            Assert.Equal(-0.1575, extent.LowerLeftPoint.X, 0.001);
            Assert.Equal(51.4945, extent.LowerLeftPoint.Y, 0.001);
            Assert.Equal(-0.0992, extent.UpperRightPoint.X, 0.001);
            Assert.Equal(51.5134, extent.UpperRightPoint.Y, 0.001);
        }

        [Fact]
        public void SourceIgnoringTheBackgroundKeepsItsExtentAndDrawingInItsOwnProjection()
        {
            ProjectionArgs.BackgroundEnabled = true;
            try
            {
                var source = new InMemoryVectorSource(new DataTable(), "WKT", new ProjectionArgs(27700, 4326) { IgnoreBackGround = true }) { Extent = Westminster };

                var converter = source.InitiateProjection();

                // With the background enabled and IgnoreBackGround set, the extent must equal what
                // the source's own converter gives for the rectangle.
                Assert.Equal(converter.ConvertToExternalProjection(Westminster).GetWellKnownText(), source.Extent.GetWellKnownText());
            }
            finally
            {
                // Restored even when an assertion fails, so other tests in the collection see the
                // flag off.
                ProjectionArgs.BackgroundEnabled = false;
            }
        }
    }
}
