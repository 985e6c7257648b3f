/*
 * Shows or hides the control's scale line by toggling its IsEnabled flag rather than a Visibility
 * value.
 */
namespace Core.Map.MapElement
{
    public class ScaleBar : MapElement
    {
        public ScaleBar(MapControl mapControl) : base(mapControl)
        {
        }

        public override void Show()
        {
            MapControl.MapTools.ScaleLine.IsEnabled = true;
        }

        public override void Hide()
        {
            MapControl.MapTools.ScaleLine.IsEnabled = false;
        }
    }
}
