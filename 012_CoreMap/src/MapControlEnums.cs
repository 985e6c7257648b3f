/*
 * Enumerations for map control state: the hosting window kind, the interaction mode and the shape
 * kinds for selecting, drawing and measuring. There are also enumerations for the selection test
 * and for the measurement kind.
 */
namespace Core.Map
{
    public enum MapControlInstanceType
    {
        MainWindow,
        Other
    }
    public enum InteractionMode
    {
        Normal,
        Select,
        Measure,
        Draw,
        Print
    }

    public enum SelectMode
    {
        Inside,
        Intersecting
    }

    public enum MapShape
    {
        None,
        Rectangle,
        Polygon,
        Polyline,
        Circle,
        Ellipse,
        Point,
        Boundary
    }

    public enum SelectShape
    {
        Single,
        Rectangle,
        Polygon,
        Circle,
        Ellipse,
        Polyline,
        Boundary
    }

    public enum DrawShape
    {
        Polyline,
        Rectangle,
        Polygon,
        Circle,
        Ellipse,
        Point
    }

    public enum MeasureShape
    {
        Rectangle,
        Polygon,
        Polyline,
        Circle,
        Ellipse
    }

    /// <summary>
    /// Chooses between linear units (m, km, ft, mi) and squared units in
    /// MeasurementChangedEventArgs.
    /// </summary>
    public enum MeasurementType
    {
        Distance, Area
    }

}
