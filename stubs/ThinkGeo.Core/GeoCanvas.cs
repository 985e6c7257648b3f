// Stands in for ThinkGeo.Core's drawing surface and the layers that only draw (GeoCanvas, GeoImage,
// SimpleCandidate, AdornmentLayer, ImagePrinterLayer). This stand-in renders nothing: the canvas
// keeps the extent, size and unit a layer reads, and its draw calls do nothing.
using System.IO;

namespace ThinkGeo.Core
{
    public enum DrawingLevel
    {
        LevelOne,
        LevelTwo,
        LevelThree,
        LevelFour
    }

    public class SimpleCandidate
    {
    }

    public class GeoImage
    {
        public GeoImage()
        {
        }

        /// <summary>
        /// The size is read from a PNG header; other formats keep a size of 0.
        /// </summary>
        public GeoImage(Stream stream)
        {
            var header = new byte[24];
            if (stream.Read(header, 0, 24) == 24 && header[1] == 'P' && header[2] == 'N' && header[3] == 'G')
            {
                Width = header[16] << 24 | header[17] << 16 | header[18] << 8 | header[19];
                Height = header[20] << 24 | header[21] << 16 | header[22] << 8 | header[23];
            }
        }

        public int Width { get; }

        public int Height { get; }

        public float Opacity { get; set; } = 1;
    }

    public class GeoCanvas
    {
        public RectangleShape CurrentWorldExtent { get; set; }

        public float Width { get; set; }

        public float Height { get; set; }

        public GeographyUnit MapUnit { get; set; }

        public float Dpi { get; set; } = 96;

        public double CurrentScale
        {
            get { return MapUtil.GetScale(MapUnit, CurrentWorldExtent, Width, Height, Dpi); }
        }

        public virtual void DrawScreenImage(GeoImage image, float centerXInScreen, float centerYInScreen, float widthInScreen, float heightInScreen, DrawingLevel drawingLevel, float xOffset, float yOffset, float rotateAngle)
        {
        }

        public virtual void DrawTextWithScreenCoordinate(string text, GeoFont font, GeoSolidBrush fillBrush, float centerXInScreen, float centerYInScreen, DrawingLevel drawingLevel)
        {
        }

        public virtual void DrawWorldImage(GeoImage image, double centerXInWorld, double centerYInWorld, float imageWidthInScreen, float imageHeightInScreen, DrawingLevel drawingLevel, float xOffset, float yOffset, float rotateAngle)
        {
        }
    }

    public abstract class AdornmentLayer : Layer
    {
    }

    /// <summary>
    /// An image placed on a printed page, within the given world rectangle.
    /// </summary>
    public class ImagePrinterLayer : Layer
    {
        public GeoImage Image { get; set; }

        public RectangleShape Position { get; set; }

        protected override RectangleShape GetBoundingBoxCore()
        {
            return Position;
        }
    }
}
