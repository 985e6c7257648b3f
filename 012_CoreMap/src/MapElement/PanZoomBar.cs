/*
 * Shows or hides the control's pan-zoom bar through its WPF Visibility; Collapsed also gives up
 * its layout space.
 */
using System.Windows;

namespace Core.Map.MapElement
{
    public class PanZoomBar : MapElement
    {
        public PanZoomBar(MapControl mapControl) : base(mapControl)
        {
        }

        public override void Show()
        {
            MapControl.MapTools.PanZoomBar.Visibility = Visibility.Visible;
        }

        public override void Hide()
        {
            MapControl.MapTools.PanZoomBar.Visibility = Visibility.Collapsed;
        }
    }
}
