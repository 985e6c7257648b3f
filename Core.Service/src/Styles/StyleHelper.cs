using System;
using System.Windows.Media;
using PointShape = Core.Common.Enumerations.PointShape;
using ThinkGeo.Core;

namespace Core.Service.Styles
{
    /// <summary>
    /// Turns the colour and point-shape settings into the map's drawing types.
    /// </summary>
    public static class StyleHelper
    {
        /// <summary>
        /// A colour setting such as "#FF388E3C" or "Red"; text that is no colour throws
        /// FormatException.
        /// </summary>
        public static Color GetColor(string color)
        {
            return (Color)ColorConverter.ConvertFromString(color);
        }

        /// <summary>
        /// The map's point symbol of the same name (Circle, Square, Triangle...).
        /// </summary>
        public static PointSymbolType GetPointSymbolType(PointShape pointShape)
        {
            return (PointSymbolType)Enum.Parse(typeof(PointSymbolType), pointShape.ToString());
        }
    }
}
