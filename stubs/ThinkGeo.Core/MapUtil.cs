// Stands in for ThinkGeo.Core's MapUtil and PrinterHelper: bounding boxes, drawing extents and scales.
using System;
using System.Collections.Generic;
using NetTopologySuite.Geometries;

namespace ThinkGeo.Core
{
    public static class MapUtil
    {
        /// <summary>
        /// The rectangle holding every item; there must be at least one.
        /// </summary>
        public static RectangleShape GetBoundingBoxOfItems(IEnumerable<BaseShape> shapes)
        {
            var envelope = new Envelope();
            foreach (var shape in shapes)
                envelope.ExpandToInclude(shape.ToGeometry().EnvelopeInternal);
            if (envelope.IsNull)
                throw new ArgumentException("No shape to bound.", nameof(shapes));
            return new RectangleShape(envelope);
        }

        /// <summary>
        /// The extent widened or heightened about its centre to the screen's width/height ratio.
        /// </summary>
        public static RectangleShape GetDrawingExtent(RectangleShape worldExtent, float screenWidth, float screenHeight)
        {
            var center = worldExtent.GetCenterPoint();
            var width = worldExtent.Width;
            var height = worldExtent.Height;
            if (width / height > screenWidth / screenHeight)
                height = width * screenHeight / screenWidth;
            else
                width = height * screenWidth / screenHeight;
            return new RectangleShape(center.X - width / 2, center.Y + height / 2, center.X + width / 2, center.Y - height / 2);
        }

        /// <summary>
        /// Scale of the extent's width drawn over screenWidth pixels at the given dpi.
        /// </summary>
        public static double GetScale(GeographyUnit worldExtentUnit, RectangleShape worldExtent, double screenWidth, double screenHeight, double dpi)
        {
            return worldExtent.Width * InchesPerUnit(worldExtentUnit) * dpi / screenWidth;
        }

        internal static double InchesPerUnit(GeographyUnit unit)
        {
            switch (unit)
            {
                case GeographyUnit.DecimalDegree:
                    return 111319.49 / 0.0254;
                case GeographyUnit.Feet:
                    return 12;
                default:
                    return 1 / 0.0254;
            }
        }
    }

    public static class PrinterHelper
    {
        /// <summary>
        /// Printer points (1/72 inch) in one unit of the map.
        /// </summary>
        public static double GetPointsPerGeographyUnit(GeographyUnit unit)
        {
            return MapUtil.InchesPerUnit(unit) * 72;
        }
    }
}
