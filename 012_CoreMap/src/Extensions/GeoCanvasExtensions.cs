using ThinkGeo.Core;

namespace Core.Map.Extensions
{
    public static class GeoCanvasExtensions
    {
        /// <summary>
        /// Writes the text in the middle of the tile being drawn, in place of the tile's image.
        /// </summary>
        public static void DrawTextOnTile(this GeoCanvas canvas, string text)
        {
            canvas.DrawTextWithScreenCoordinate(text, new GeoFont("Arial", 10, DrawingFontStyles.Bold),
                new GeoSolidBrush(GeoColors.Black), canvas.Width / 2, canvas.Height / 2, DrawingLevel.LevelFour);
        }
    }
}
