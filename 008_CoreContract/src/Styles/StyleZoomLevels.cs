/*
 * Builds a ThinkGeo ZoomLevelSet from a layer Style. It puts an area, line or point default style
 * on the single zoom level that matches MinZoomLevel, then stretches it up to MaxZoomLevel through
 * ApplyUntilZoomLevel. Colours come in as hex text and pass through ToGeoColor.
 */
using System;
using System.Globalization;
using ThinkGeo.Core;

namespace Core.Contract.Styles
{
    /// <summary>
    /// Turns a layer style into the zoom levels of a map layer: the style is drawn from its
    /// MinZoomLevel up to its MaxZoomLevel.
    /// </summary>
    internal static class StyleZoomLevels
    {
        public static ZoomLevelSet Create(Style style)
        {
            var zoomLevelSet = new ZoomLevelSet();
            // A null style gives an empty, unstyled set rather than an exception.
            if (style == null) return zoomLevelSet;

            var levels = zoomLevelSet.GetZoomLevels();
            // MinZoomLevel is 1-based and clamped to the list, so 3 picks index 2, while 0 or less
            // picks index 0.
            var zoomLevel = levels[Math.Max(0, Math.Min(levels.Count - 1, style.MinZoomLevel - 1))];
            switch (style)
            {
                case AreaStyle area:
                    zoomLevel.DefaultAreaStyle = ThinkGeo.Core.AreaStyle.CreateSimpleAreaStyle(ToGeoColor(area.AreaColor), ToGeoColor(area.AreaOutlineColor));
                    break;
                case LineStyle line:
                    zoomLevel.DefaultLineStyle = ThinkGeo.Core.LineStyle.CreateSimpleLineStyle(ToGeoColor(line.LineColor), line.LineWidth, line.IsRounded);
                    break;
                case PointStyle point:
                    PointSymbolType symbol;
                    // The shape is matched to PointSymbolType by name; an unknown name leaves
                    // symbol at the enum's default value.
                    Enum.TryParse(point.PointShape.ToString(), out symbol);
                    zoomLevel.DefaultPointStyle = ThinkGeo.Core.PointStyle.CreateSimplePointStyle(symbol, ToGeoColor(point.PointColor), point.PointSize);
                    break;
            }
            // MaxZoomLevel is clamped to 1..20, so 25 becomes 20 and 0 becomes 1.
            zoomLevel.ApplyUntilZoomLevel = (ApplyUntilZoomLevel)Math.Max(1, Math.Min(20, style.MaxZoomLevel));
            return zoomLevelSet;
        }

        /// <summary>
        /// "#AARRGGBB" or "#RRGGBB" (opaque); anything else is transparent.
        /// </summary>
        private static GeoColor ToGeoColor(string color)
        {
            uint argb;
            var hex = (color ?? string.Empty).TrimStart('#');
            // Both checks are needed: "#12345" parses as hex but fails the length test, and more
            // than 8 digits fails the parse.
            if (!uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out argb) || (hex.Length != 6 && hex.Length != 8))
                return new GeoColor(0, 0, 0, 0);
            // "#00FF00" parses to 0x0000FF00, and OR-ing in 0xFF000000 makes it opaque green
            // (alpha 255).
            if (hex.Length == 6) argb |= 0xFF000000;
            // The colour is split into bytes, so 0x80FF0000 gives alpha 128 and red 255.
            return new GeoColor((int)(argb >> 24), (int)(argb >> 16) & 0xFF, (int)(argb >> 8) & 0xFF, (int)argb & 0xFF);
        }
    }
}
