// Stands in for ThinkGeo.Core's styles, colours, fonts and brushes. Nothing is drawn here, so a
// style keeps only the settings the code sets or reads back.
using System;
using System.Collections.ObjectModel;

namespace ThinkGeo.Core
{
    public struct GeoColor
    {
        public GeoColor(int alpha, int red, int green, int blue)
        {
            AlphaComponent = (byte)alpha;
            RedComponent = (byte)red;
            GreenComponent = (byte)green;
            BlueComponent = (byte)blue;
        }

        public byte AlphaComponent { get; }

        public byte RedComponent { get; }

        public byte GreenComponent { get; }

        public byte BlueComponent { get; }

        public static GeoColor FromArgb(int alpha, GeoColor baseColor)
        {
            return new GeoColor(alpha, baseColor.RedComponent, baseColor.GreenComponent, baseColor.BlueComponent);
        }
    }

    public static class GeoColors
    {
        public static GeoColor Red
        {
            get { return new GeoColor(255, 255, 0, 0); }
        }

        public static GeoColor Black
        {
            get { return new GeoColor(255, 0, 0, 0); }
        }

        public static GeoColor White
        {
            get { return new GeoColor(255, 255, 255, 255); }
        }
    }

    [Flags]
    public enum DrawingFontStyles
    {
        Regular = 0,
        Bold = 1,
        Italic = 2
    }

    public enum PointSymbolType
    {
        Circle,
        Square,
        Triangle,
        Cross,
        Star,
        Diamond
    }

    public class GeoFont
    {
        /// <summary>
        /// The name, size and style are dropped in this stub, while ThinkGeo's GeoFont keeps them
        /// as FontName, Size and Style.
        /// </summary>
        public GeoFont(string fontName, float size, DrawingFontStyles style)
        {
        }
    }

    public class GeoSolidBrush
    {
        public GeoSolidBrush(GeoColor color)
        {
        }
    }

    public abstract class Style
    {
    }

    public class PointStyle : Style
    {
        public PointStyle(GeoImage image)
        {
        }

        private PointStyle()
        {
        }

        /// <summary>
        /// The symbol type, fill colour and size are ignored, so a bare style comes back, unlike
        /// ThinkGeo, which sets them on the style.
        /// </summary>
        public static PointStyle CreateSimplePointStyle(PointSymbolType pointStyleSymbolType, GeoColor fillColor, float symbolSize)
        {
            return new PointStyle();
        }
    }

    public class LineStyle : Style
    {
        public static LineStyle CreateSimpleLineStyle(GeoColor centerlineColor, float centerlineWidth, bool roundCap)
        {
            return new LineStyle();
        }
    }

    public class AreaStyle : Style
    {
        public static AreaStyle CreateSimpleAreaStyle(GeoColor fillBrushColor)
        {
            return new AreaStyle();
        }

        public static AreaStyle CreateSimpleAreaStyle(GeoColor fillBrushColor, GeoColor outlinePenColor)
        {
            return new AreaStyle();
        }
    }

    public class TextStyle : Style
    {
        /// <summary>
        /// The column name, font and brush are all dropped in this stub, while ThinkGeo's TextStyle
        /// keeps them to draw its labels.
        /// </summary>
        public TextStyle(string textColumnName, GeoFont textFont, GeoSolidBrush textSolidBrush)
        {
        }

        public double TextLineSegmentRatio { get; set; }

        public float YOffsetInPixel { get; set; }

        public bool ForceHorizontalLabelForLine { get; set; }

        public static TextStyle CreateMaskTextStyle(string textColumnName, string fontFamilyName, float fontSize, DrawingFontStyles fontStyle, GeoColor fontColor, GeoColor maskFillColor)
        {
            return new TextStyle(textColumnName, new GeoFont(fontFamilyName, fontSize, fontStyle), new GeoSolidBrush(fontColor));
        }
    }

    public class ValueItem
    {
        public string Value { get; set; }
    }

    public class ValueStyle : Style
    {
        public string ColumnName { get; set; }

        public Collection<ValueItem> ValueItems { get; } = new Collection<ValueItem>();
    }

    public class ClassBreak
    {
    }
}
