/*
 * Checks PrivoraPoint's geometry and formatting: planar distance, bearing in degrees, 45-degree
 * sector numbers, walking time, WKT text, string and decimal keys, clustering and coordinate
 * matching. Each test builds its own points, and only the culture test changes shared thread
 * state, which it restores in a finally block.
 */
using System.Globalization;
using System.Threading;
using PointMap.Geometry;
using Xunit;

namespace PointMap.Tests
{
    public class PrivoraPointTests
    {
        [Fact]
        public void Measures_distance_bearing_sector_and_walk_time_between_points()
        {
            var a = new PrivoraPoint(1, 1);
            var b = new PrivoraPoint(4, 5);

            // The sides are 3 and 4, so the distance is 5, and the bearing atan2(4, 3) is 53.1301
            // degrees, between 45 and 90, which the test expects as sector 2.
            Assert.Equal(5, a.Distance(b), 9);
            Assert.Equal(53.1301, a.Angle(b), 4);
            Assert.Equal(2, a.ArcNumber(b));
            Assert.Equal(10, a.WalkTime(b, 1.2, 0.6), 9);
            Assert.Equal("Point(4 5)", b.LocationWKT);
        }

        [Fact]
        public void Wkt_uses_a_decimal_point_whatever_the_culture()
        {
            var saved = Thread.CurrentThread.CurrentCulture;
            // German formatting writes a comma as the decimal separator, so this checks that WKT
            // output does not follow the thread culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("Point(1.5 2.25)", new PrivoraPoint(1.5, 2.25).LocationWKT);
                Assert.Equal("Point(1.5 2.25 -3.5)", new PrivoraPoint(1.5, 2.25, -3.5).LocationWKT);
                Assert.Equal("Point(1.5 2.25 -3.5)", new PrivoraPoint(1.5, 2.25, -3.5).ShadowCopy().LocationWKT);
            }
            finally
            {
                // Restored so that later tests on this thread keep their culture.
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        /// <summary>
        /// Sectors run 1 to 8 counterclockwise from the positive x-axis, and a bearing of exactly
        /// 180 degrees is expected in sector 5, not 4.
        /// </summary>
        [Theory]
        [InlineData(1, 0.5, 1)]
        [InlineData(0.5, 1, 2)]
        [InlineData(-0.5, 1, 3)]
        [InlineData(-1, 0.5, 4)]
        [InlineData(-1, 0, 5)]
        [InlineData(-1, -0.5, 5)]
        [InlineData(-0.5, -1, 6)]
        [InlineData(0.5, -1, 7)]
        [InlineData(1, -0.5, 8)]
        public void Each_direction_falls_in_one_45_degree_sector(double dx, double dy, int arc)
        {
            var origin = new PrivoraPoint(10, 20);
            var other = new PrivoraPoint(10 + dx, 20 + dy);

            Assert.Equal(arc, origin.ArcNumber(other));
            Assert.True(origin.IsInArc(other, arc));
            // arc % 8 + 1 is the neighbouring sector, wrapping 8 round to 1.
            Assert.False(origin.IsInArc(other, arc % 8 + 1));
        }

        [Fact]
        public void Keys_and_clusters_work_on_truncated_coordinates()
        {
            var p = new PrivoraPoint(12.9, 345.7);

            // 12.9 and 345.7 are truncated to 12 and 345, each zero-padded to six digits.
            Assert.Equal("000012000345", p.ToString());
            Assert.Equal(12000345m, p.ToDecimal());
            Assert.Equal(12, p.ToKVP().Key);
            Assert.Equal(345, p.ToKVP().Value);
            var cluster = new PrivoraPoint(23, 20).ClusterWithAccuracyOf(10);
            Assert.Equal(30, cluster.XCoord);
            Assert.Equal(20, cluster.YCoord);
        }

        [Fact]
        public void Points_match_when_equal_or_within_the_distance()
        {
            var p = new PrivoraPoint(100, 200);

            Assert.True(p.HasSameCoordinationWith(new PrivoraPoint(100, 200)));
            Assert.False(p.HasSameCoordinationWith(new PrivoraPoint(103, 204)));
            // (103, 204) lies exactly 5 away, so a tolerance of 5 accepts it.
            Assert.True(p.HasSameCoordinationWith(new PrivoraPoint(103, 204), 5));
        }

        [Fact]
        public void Angle3D_is_zero_for_parallel_and_90_for_orthogonal_vectors()
        {
            // Both points act as vectors from the origin, so (2, 2, 2) is parallel to (1, 1, 1).
            Assert.Equal(0, new PrivoraPoint(1, 1, 1).Angle3D(new PrivoraPoint(2, 2, 2)), 6);
            Assert.Equal(90, new PrivoraPoint(1, 0, 0).Angle3D(new PrivoraPoint(0, 0, 3)), 6);
        }
    }
}
