/*
 * Sets up a shape-editing overlay: edited shapes get red point, line and area styles with italic
 * length labels, and the drag, rotate and resize control points get icons loaded from application
 * pack resources.
 */
using System.Windows;
using ThinkGeo.Core;
using Application = System.Windows.Application;

namespace Core.Map.Overlays
{
    internal class EditOverlay : EditInteractiveOverlay
    {
        public EditOverlay()
            : base()
        {
            // Control point icons are set only on ZoomLevel01 of each control point layer.
            EditShapesLayer.ZoomLevelSet = GetZoomLevelSet();
            DragControlPointsLayer.ZoomLevelSet.ZoomLevel01.DefaultPointStyle =
                new PointStyle(new GeoImage(Application.GetResourceStream(new System.Uri(@"pack://application:,,,/Resources/Images/Icons/drawMove_16.png")).Stream));

            RotateControlPointsLayer.ZoomLevelSet.ZoomLevel01.DefaultPointStyle =
                new PointStyle(new GeoImage(Application.GetResourceStream(new System.Uri(@"pack://application:,,,/Resources/Images/Icons/rotate_16.png")).Stream));

            ResizeControlPointsLayer.ZoomLevelSet.ZoomLevel01.DefaultPointStyle =
                new PointStyle(new GeoImage(Application.GetResourceStream(new System.Uri(@"pack://application:,,,/Resources/Images/Icons/resize_16.png")).Stream));
        }

        /// <summary>
        /// Builds a new set on each call: red 4-pixel circles, 1-pixel red lines, and areas filled
        /// red at alpha 20 with a full-alpha red outline. Labels come from the "length" column in
        /// black italic Arial 10, shifted 10 pixels. All of this applies from level 1 up to level
        /// 20.
        /// </summary>
        public ZoomLevelSet GetZoomLevelSet()
        {
            var set = new ThinkGeo.Core.ZoomLevelSet
            {
                ZoomLevel01 =
                {
                    DefaultPointStyle = PointStyle.CreateSimplePointStyle(PointSymbolType.Circle, GeoColors.Red, 4f),

                    DefaultLineStyle = LineStyle.CreateSimpleLineStyle(GeoColors.Red, 1f, false),

                    DefaultAreaStyle = AreaStyle.CreateSimpleAreaStyle(
                        GeoColor.FromArgb(20, GeoColors.Red),
                        GeoColor.FromArgb(GeoColors.Red.AlphaComponent, GeoColors.Red)),

                    ApplyUntilZoomLevel = ApplyUntilZoomLevel.Level20,

                    DefaultTextStyle = new TextStyle("length",
                        new GeoFont("Arial", 10, DrawingFontStyles.Italic),
                        new GeoSolidBrush(GeoColors.Black))
                }
            };
            set.ZoomLevel01.DefaultTextStyle.TextLineSegmentRatio = 100;
            set.ZoomLevel01.DefaultTextStyle.YOffsetInPixel = 10;

            set.ZoomLevel01.ApplyUntilZoomLevel = ThinkGeo.Core.ApplyUntilZoomLevel.Level20;
            return set;
        }
    }
}
