// Stands in for ThinkGeo.UI.Wpf's MapView, the WPF map control, with its map tools and event args.
// It renders nothing: it holds the overlays, the extent, scale, unit and zoom levels, converts between
// screen and world positions from the extent and its size, and a refresh runs the overlays' Draw.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ThinkGeo.Core;

namespace ThinkGeo.UI.Wpf
{
    public enum MapFocusMode
    {
        Default,
        Center
    }

    public enum MapMouseButton
    {
        Left,
        Right
    }

    public class CurrentExtentChangedMapViewEventArgs : EventArgs
    {
        public CurrentExtentChangedMapViewEventArgs(RectangleShape newExtent)
        {
            NewExtent = newExtent;
        }

        public RectangleShape NewExtent { get; }
    }

    public class CurrentScaleChangedMapViewEventArgs : EventArgs
    {
        public CurrentScaleChangedMapViewEventArgs(double newScale)
        {
            NewScale = newScale;
        }

        public double NewScale { get; }
    }

    public class MapClickMapViewEventArgs : EventArgs
    {
        public MapClickMapViewEventArgs(PointShape worldLocation)
        {
            WorldLocation = worldLocation;
        }

        public PointShape WorldLocation { get; }
    }

    /// <summary>
    /// The controls drawn over the map; they are plain controls here.
    /// </summary>
    public class MapTools
    {
        public Control PanZoomBar { get; } = new Control();

        public Control ScaleLine { get; } = new Control();

        public Control Logo { get; } = new Control();
    }

    public class MapView : UserControl
    {
        private const double Dpi = 96;
        private RectangleShape _currentExtent;
        private RectangleShape _previousExtent;

        public MapView()
        {
            Overlays = new GeoCollection<Overlay>();
            AdornmentOverlay = new AdornmentOverlay();
            TrackOverlay = new TrackInteractiveOverlay();
            EditOverlay = new EditInteractiveOverlay();
            MapTools = new MapTools();
            ZoomLevelSet = new ZoomLevelSet();
        }

        public GeoCollection<Overlay> Overlays { get; }

        public AdornmentOverlay AdornmentOverlay { get; }

        public TrackInteractiveOverlay TrackOverlay { get; set; }

        public EditInteractiveOverlay EditOverlay { get; set; }

        public MapTools MapTools { get; }

        public GeographyUnit MapUnit { get; set; }

        public ZoomLevelSet ZoomLevelSet { get; set; }

        public double MinimumScale { get; set; }

        public double MaximumScale { get; set; }

        public MapFocusMode MapFocusMode { get; set; }

        public event EventHandler<CurrentExtentChangedMapViewEventArgs> CurrentExtentChanged;

        public RectangleShape CurrentExtent
        {
            get { return _currentExtent; }
            set
            {
                _previousExtent = _currentExtent;
                _currentExtent = value;
                OnCurrentExtentChanged(new CurrentExtentChangedMapViewEventArgs(value));
                OnCurrentScaleChanged(new CurrentScaleChangedMapViewEventArgs(CurrentScale));
            }
        }

        /// <summary>
        /// The scale of the current extent over the control's width.
        /// </summary>
        public double CurrentScale
        {
            get { return _currentExtent == null || ActualWidth <= 0 ? 0 : MapUtil.GetScale(MapUnit, _currentExtent, ActualWidth, ActualHeight, Dpi); }
        }

        public void Refresh()
        {
            Refresh(OverlayRefreshType.Redraw);
        }

        public void Refresh(OverlayRefreshType refreshType)
        {
            Refresh(Overlays.ToList(), refreshType);
        }

        public void Refresh(Overlay overlay)
        {
            Refresh(overlay, OverlayRefreshType.Redraw);
        }

        public void Refresh(Overlay overlay, OverlayRefreshType refreshType)
        {
            Refresh(new[] { overlay }, refreshType);
        }

        public void Refresh(IEnumerable<Overlay> overlays, OverlayRefreshType refreshType)
        {
            foreach (var overlay in overlays.Where(o => o != null && o.IsVisible))
                overlay.Draw(_currentExtent, refreshType);
        }

        /// <summary>
        /// Keeps the centre and sets the extent that the scale gives over the control's size.
        /// </summary>
        public void ZoomToScale(double targetScale)
        {
            ZoomTo(_currentExtent.GetCenterPoint(), targetScale);
        }

        public void ZoomTo(PointShape targetCenter, double targetScale)
        {
            // GetScale of a one-unit square over one pixel at 1 dpi is the inches in one unit.
            var unitsPerPixel = targetScale / (MapUtil.GetScale(MapUnit, new RectangleShape(0, 1, 1, 0), 1, 1, 1) * Dpi);
            var halfWidth = ActualWidth * unitsPerPixel / 2;
            var halfHeight = ActualHeight * unitsPerPixel / 2;
            CurrentExtent = new RectangleShape(targetCenter.X - halfWidth, targetCenter.Y + halfHeight, targetCenter.X + halfWidth, targetCenter.Y - halfHeight);
        }

        public void ZoomToPreviousExtent()
        {
            if (_previousExtent != null)
                CurrentExtent = _previousExtent;
        }

        /// <summary>
        /// Before any extent is set, screen and world positions are the same.
        /// </summary>
        public PointShape ToWorldCoordinate(Point screenCoordinate)
        {
            if (_currentExtent == null)
                return new PointShape(screenCoordinate.X, screenCoordinate.Y);
            return new PointShape(
                _currentExtent.LowerLeftPoint.X + screenCoordinate.X * _currentExtent.Width / ActualWidth,
                _currentExtent.UpperRightPoint.Y - screenCoordinate.Y * _currentExtent.Height / ActualHeight);
        }

        public Point ToScreenCoordinate(PointShape worldCoordinate)
        {
            if (_currentExtent == null)
                return new Point(worldCoordinate.X, worldCoordinate.Y);
            return new Point(
                (worldCoordinate.X - _currentExtent.LowerLeftPoint.X) * ActualWidth / _currentExtent.Width,
                (_currentExtent.UpperRightPoint.Y - worldCoordinate.Y) * ActualHeight / _currentExtent.Height);
        }

        protected virtual void OnCurrentExtentChanged(CurrentExtentChangedMapViewEventArgs e)
        {
            CurrentExtentChanged?.Invoke(this, e);
        }

        protected virtual void OnCurrentScaleChanged(CurrentScaleChangedMapViewEventArgs e)
        {
        }

        protected virtual void OnMapClick(MapClickMapViewEventArgs e)
        {
        }

        /// <summary>
        /// A click on the control is a click on the map at that world position.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            OnMapClick(new MapClickMapViewEventArgs(ToWorldCoordinate(e.GetPosition(this))));
        }
    }
}
