/*
 * Shows a north-arrow image as an adornment in the bottom-right corner of the map. The constructor
 * loads the image from application resources into a full-size CustomAdornmentLayer and starts it
 * hidden. It registers the layer on the control's adornment overlay under the key "NorthArrow"
 * unless that key is already present. Show and Hide switch the layer's visibility.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Resources;
using Core.Map.Layers;
using ThinkGeo.Core;

namespace Core.Map.MapElement
{
    public class NorthArrow : MapElement
    {
        private readonly CustomAdornmentLayer _northArrow;

        public NorthArrow(MapControl mapControl) : base(mapControl)
        {
            StreamResourceInfo resourceStream = Application.GetResourceStream(new Uri("pack://application:,,,/Core.Map;component/Resources/north_arrow.png"));
            if (resourceStream != null)
                _northArrow = new CustomAdornmentLayer(new GeoImage(resourceStream.Stream), Common.Enumerations.Position.BottomRight, 100);

            _northArrow.IsVisible = false;

            if (!MapControl.AdornmentOverlay.Layers.Contains("NorthArrow"))
                MapControl.AdornmentOverlay.Layers.Add("NorthArrow", _northArrow);
        }

        public override void Show()
        {
            _northArrow.IsVisible = true;
            // Refreshing the overlay redraws it so the visibility change appears straight away.
            MapControl.AdornmentOverlay.Refresh();
        }

        public override void Hide()
        {
            _northArrow.IsVisible = false;
            MapControl.AdornmentOverlay.Refresh();
        }
    }
}
