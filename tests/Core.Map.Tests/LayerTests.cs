/*
 * Draws the map's own layers on a recording canvas and checks the positions, sizes, rotations and
 * texts each layer hands to it. Images come from a PNG header alone, so no picture file is needed.
 * The canvas size, map unit and world extent set on each canvas decide where a layer lands.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Core.Common.Enumerations;
using Core.Map.Layers;
using ThinkGeo.Core;
using Xunit;

namespace Core.Map.Tests
{
    /// <summary>
    /// The map's own layers drawn on a canvas that records what they ask it to draw.
    /// </summary>
    public class LayerTests
    {
        /// <summary>
        /// Overrides only the draw calls the tests look at, storing their arguments in call order
        /// instead of drawing.
        /// </summary>
        private class RecordingCanvas : GeoCanvas
        {
            /// <summary>
            /// Center x, center y, width, height and rotation of each screen image.
            /// </summary>
            public readonly List<float[]> ScreenImages = new List<float[]>();
            /// <summary>
            /// Center x, center y, width and height of each world image.
            /// </summary>
            public readonly List<double[]> WorldImages = new List<double[]>();
            public readonly List<string> Texts = new List<string>();

            public override void DrawScreenImage(GeoImage image, float centerX, float centerY, float width, float height, DrawingLevel drawingLevel, float xOffset, float yOffset, float rotateAngle)
            {
                ScreenImages.Add(new[] { centerX, centerY, width, height, rotateAngle });
            }

            public override void DrawWorldImage(GeoImage image, double centerX, double centerY, float width, float height, DrawingLevel drawingLevel, float xOffset, float yOffset, float rotateAngle)
            {
                WorldImages.Add(new[] { centerX, centerY, width, height });
            }

            public override void DrawTextWithScreenCoordinate(string text, GeoFont font, GeoSolidBrush fillBrush, float centerX, float centerY, DrawingLevel drawingLevel)
            {
                Texts.Add(text);
            }
        }

        /// <summary>
        /// Just the PNG header, which is where the image size is read from.
        /// </summary>
        private static GeoImage Png(int width, int height)
        {
            // The PNG size fields are big-endian 32-bit values at offsets 16 and 20; only their
            // last bytes are set, so width and height must stay below 256.
            var header = new byte[24];
            header[1] = (byte)'P';
            header[2] = (byte)'N';
            header[3] = (byte)'G';
            header[19] = (byte)width;
            header[23] = (byte)height;
            return new GeoImage(new MemoryStream(header));
        }

        [Fact]
        public void AdornmentSitsTenPixelsFromTheCornerAndOnlyTheNeedleTurns()
        {
            // Both images are 64 x 32, and the value 50 halves them, so each is drawn 32 x 16.
            var layer = new CustomAdornmentLayer(Png(64, 32), Png(64, 32), Position.BottomRight, 50) { RotateAngle = 30 };
            var canvas = new RecordingCanvas { Width = 800, Height = 600 };

            layer.Draw(canvas, new Collection<SimpleCandidate>());

            // Bottom-right placement puts the center half the drawn size plus 10 pixels in from
            // each edge: 800 - 16 - 10 = 774 and 600 - 8 - 10 = 582. The first image carries the
            // 30-degree angle.
            Assert.Equal(new float[] { 800 - 16 - 10, 600 - 8 - 10, 32, 16, 30 }, canvas.ScreenImages[0]);
            // The second image drawn keeps a rotation of 0.
            Assert.Equal(0, canvas.ScreenImages[1][4]);
        }

        [Fact]
        public void PrinterImageFillsItsBoxAtTheCurrentScale()
        {
            // Upper-left (0, 100) and lower-right (200, 0), so the box center is (100, 50), the
            // expected image center.
            var box = new RectangleShape(0, 100, 200, 0);
            var layer = new CustomImagePrinterLayer { Image = Png(10, 10), Position = box };
            // The world extent equals the box, so the box covers the whole 400 x 200 canvas.
            var canvas = new RecordingCanvas { Width = 400, Height = 200, MapUnit = GeographyUnit.Meter, CurrentWorldExtent = box };

            layer.Draw(canvas, new Collection<SimpleCandidate>());

            // 400 x 200 screen pixels at 96 dpi are 300 x 150 printer points.
            Assert.Equal(new double[] { 100, 50, 300, 150 }, canvas.WorldImages[0], new DoubleComparer());
        }

        [Fact]
        public void OsDataHubTileBelowLevelSevenShowsTheMessage()
        {
            var layer = new OsDataHubLayer { MapKey = "key" };
            // The BingMaps maximum extent on a 256-pixel canvas shows the whole world, a zoom
            // level below 7, so the layer draws only the message text.
            var canvas = new RecordingCanvas { Width = 256, Height = 256, MapUnit = GeographyUnit.Meter, CurrentWorldExtent = MaxExtents.BingMaps };

            layer.Draw(canvas, new Collection<SimpleCandidate>());

            Assert.Equal(new[] { "Min Level is 7" }, canvas.Texts);
        }

        private class DoubleComparer : IEqualityComparer<double>
        {
            /// <summary>
            /// Treats values within 1e-6 as equal, so rounding in the scale conversion does not
            /// fail the comparison.
            /// </summary>
            public bool Equals(double x, double y) => System.Math.Abs(x - y) < 1e-6;

            /// <summary>
            /// A constant hash keeps values that compare equal within the tolerance in the same
            /// bucket; any other hash could split them.
            /// </summary>
            public int GetHashCode(double obj) => 0;
        }
    }
}
