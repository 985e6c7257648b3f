/*
 * Tests the ITN string and file helpers: parsing whitespace-separated "x,y" pairs into 2D points,
 * writing points back as comma-separated, space-joined coordinates, stripping spaces and
 * punctuation from a descriptive term, and unpacking a .gz file to a given path.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using PointMap.Geometry;
using Privora.IO.Contract.ITN;
using Xunit;

namespace Privora.IO.Contract.Tests
{
    public class ITNHelperTests
    {
        [Fact]
        public void Converts_coordinates_and_unpacks_gz_files()
        {
            // Double and trailing spaces between pairs produce no extra points: two pairs give
            // exactly two points.
            var points = ITNHelper.ExtractMultipleXY("1,2  3,4 ");
            Assert.Equal(2, points.Count);
            Assert.Equal(3, points[1].XCoord);
            Assert.Equal(4, points[1].YCoord);
            Assert.False(points[1].Is3D);

            // A 3D point writes its Z as a third number, so (3, 4, 5) becomes "3 4 5" after the 2D
            // point's "1 2".
            Assert.Equal("1 2,3 4 5", ITNHelper.ConvertMultipleXY(new List<PrivoraPoint> { new PrivoraPoint(1, 2), new PrivoraPoint(3, 4, 5) }));
            Assert.Equal("PrivateRoadRestrictedAccess", "Private Road - Restricted Access".RemoveSpaceAndExtraCharacters());

            var folder = Directory.CreateTempSubdirectory("itnhelper").FullName;
            try
            {
                var gzip = Path.Combine(folder, "a.gz");
                var output = Path.Combine(folder, "a.gml");
                using (var writer = new StreamWriter(new GZipStream(File.Create(gzip), CompressionMode.Compress)))
                {
                    writer.Write("<gml/>");
                }
                // An earlier, longer output is replaced, not overwritten in place.
                File.WriteAllText(output, "an older and longer unpacked file");

                ITNHelper.GzUnzipper(gzip, output);

                Assert.Equal("<gml/>", File.ReadAllText(output));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
