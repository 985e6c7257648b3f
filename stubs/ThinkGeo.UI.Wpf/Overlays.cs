// Stands in for ThinkGeo.UI.Wpf's overlays: Overlay, TileOverlay, LayerOverlay, AdornmentOverlay,
// TrackInteractiveOverlay, EditInteractiveOverlay, SimpleMarkerOverlay and Marker, with their event
// args. The map code names these with only `using ThinkGeo.Core`, so they sit in that namespace.
// Nothing is drawn or tracked with the mouse: an overlay keeps its layers and settings, and drawing it
// only raises its Drawing and Drawn events.
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace ThinkGeo.Core
{
    public enum OverlayRefreshType
    {
        Redraw
    }

    public enum TileType
    {
        SingleTile,
        MultiTile
    }

    public enum RasterTileFormat
    {
        Png
    }

    public enum DrawingExceptionMode
    {
        ThrowException,
        DrawException
    }

    public enum TrackMode
    {
        None,
        Point,
        Line,
        Polygon,
        Rectangle,
        Circle,
        Ellipse
    }

    public class DrawingOverlayEventArgs : EventArgs
    {
    }

    public class DrawnOverlayEventArgs : EventArgs
    {
    }

    public class DrawTilesProgressChangedTileOverlayEventArgs : EventArgs
    {
        public int ProgressPercentage { get; set; }
    }

    public class TrackEndedTrackInteractiveOverlayEventArgs : EventArgs
    {
    }

    public abstract class Overlay : IDisposable
    {
        public string Name { get; set; }

        public bool IsVisible { get; set; } = true;

        public DrawingExceptionMode DrawingExceptionMode { get; set; }

        public event EventHandler<DrawingOverlayEventArgs> Drawing;

        public event EventHandler<DrawnOverlayEventArgs> Drawn;

        /// <summary>
        /// Raises Drawing, runs DrawCore and raises Drawn.
        /// </summary>
        public void Draw(RectangleShape targetExtent, OverlayRefreshType refreshType)
        {
            Drawing?.Invoke(this, new DrawingOverlayEventArgs());
            DrawCore(targetExtent, refreshType);
            Drawn?.Invoke(this, new DrawnOverlayEventArgs());
        }

        public virtual void Close()
        {
        }

        public void Dispose()
        {
            Close();
        }

        protected virtual void DrawCore(RectangleShape targetExtent, OverlayRefreshType refreshType)
        {
        }
    }

    public abstract class TileOverlay : Overlay
    {
        public RasterTileCache TileCache { get; set; }

        public TileType TileType { get; set; }

        /// <summary>
        /// Raised as tiles are drawn; this stand-in draws none.
        /// </summary>
        public event EventHandler<DrawTilesProgressChangedTileOverlayEventArgs> DrawTilesProgressChanged
        {
            add { }
            remove { }
        }
    }

    public class LayerOverlay : TileOverlay
    {
        public LayerOverlay()
        {
        }

        public LayerOverlay(System.Collections.Generic.IEnumerable<Layer> layers)
        {
            foreach (var layer in layers)
                Layers.Add(layer);
        }

        public GeoCollection<Layer> Layers { get; } = new GeoCollection<Layer>();

        public RasterTileFormat ImageFormat { get; set; }

        public override void Close()
        {
            foreach (var layer in Layers)
                layer.Close();
        }
    }

    public class AdornmentOverlay : Overlay
    {
        public GeoCollection<AdornmentLayer> Layers { get; } = new GeoCollection<AdornmentLayer>();

        public void Refresh()
        {
            Draw(null, OverlayRefreshType.Redraw);
        }
    }

    public class TrackInteractiveOverlay : Overlay
    {
        public TrackInteractiveOverlay()
        {
            TrackShapeLayer = new InMemoryFeatureLayer();
        }

        public TrackMode TrackMode { get; set; }

        public InMemoryFeatureLayer TrackShapeLayer { get; }

        /// <summary>
        /// Raised when the mouse ends a shape; this stand-in tracks no mouse.
        /// </summary>
        public event EventHandler<TrackEndedTrackInteractiveOverlayEventArgs> TrackEnded
        {
            add { }
            remove { }
        }
    }

    public class EditInteractiveOverlay : Overlay
    {
        public InMemoryFeatureLayer EditShapesLayer { get; } = new InMemoryFeatureLayer();

        public InMemoryFeatureLayer DragControlPointsLayer { get; } = new InMemoryFeatureLayer();

        public InMemoryFeatureLayer RotateControlPointsLayer { get; } = new InMemoryFeatureLayer();

        public InMemoryFeatureLayer ResizeControlPointsLayer { get; } = new InMemoryFeatureLayer();

        /// <summary>
        /// Control points are only drawn handles, so none are worked out here.
        /// </summary>
        public void CalculateAllControlPoints()
        {
        }
    }

    public enum MarkerDragMode
    {
        None,
        DragMarker
    }

    public class Marker
    {
        public Marker(double x, double y)
        {
            Position = new System.Windows.Point(x, y);
        }

        public Marker(PointShape position)
            : this(position.X, position.Y)
        {
        }

        /// <summary>
        /// The world position of the marker.
        /// </summary>
        public System.Windows.Point Position { get; set; }

        public ImageSource ImageSource { get; set; }

        public double XOffset { get; set; }

        public double YOffset { get; set; }

        public object Content { get; set; }
    }

    public class SimpleMarkerOverlay : Overlay
    {
        public Collection<Marker> Markers { get; } = new Collection<Marker>();

        public MarkerDragMode DragMode { get; set; }

        /// <summary>
        /// Raised when the mouse drops a dragged marker; this stand-in tracks no mouse.
        /// </summary>
        public event EventHandler MarkerDragged
        {
            add { }
            remove { }
        }
    }
}
