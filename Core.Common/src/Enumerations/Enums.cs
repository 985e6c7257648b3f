namespace Core.Common.Enumerations
{
    /// <summary>
    /// Where two parts name one member differently (None and Null, Line and Polyline), both names
    /// are kept and share one value.
    /// </summary>
    public enum VectorType
    {
        None = 0,
        Null = None,
        Unknown,
        Point,
        Line,
        Polyline = Line,
        Polygon
    }

    /// <summary>
    /// KPH and KmPerHr are one unit under two names; everything that is not Mph is kilometres
    /// per hour.
    /// </summary>
    public enum SpeedUnit
    {
        KmPerHr = 0,
        KPH = KmPerHr,
        Mph
    }

    public enum Edition
    {
        Enterprise,
        Spitfire,
        Client,
        Alpha
    }

    /// <summary>
    /// Kinds of item a project holds; the map picks the id column of a selected feature by it.
    /// </summary>
    public enum SpitfireExtensions
    {
        RoadNetwork,
        StopLocation,
        MPGenAssessment,
        MPGenPbl
    }

    public enum CalculationMode
    {
        OriginToAccessible,
        OriginToDestination,
        Calculation,
        LocalMode,
        Ptal,
        Pointmap
    }

    public enum StopFrequencyType
    {
        First
    }

    public enum LocalAccessibilityRoadOption
    {
        Normal,
        ExcludeAllMotorways
    }

    public enum ComprasionModes
    {
        AddCost,
        SubstractCost,
        LessCost,
        GreaterCost
    }

    public enum LayerRenderMode
    {
        Normal,
        SimpleShape,
        Image
    }

    public enum LabelFontStyle
    {
        Normal
    }

    public enum FilterType
    {
        None
    }

    public enum PTNetworkImportMode
    {
        ImportWholeFile,
        ImportWithDedup
    }

    public enum ImportType
    {
        Origin,
        InternationalStop
    }

    public enum BackupRestoreModes
    {
        BackupOnly
    }

    /// <summary>
    /// Corner of the map an adornment is drawn in.
    /// </summary>
    public enum Position
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    public enum ViewMode
    {
        Interactive,
        Static
    }

    /// <summary>
    /// Symbol of a point style; settings hold it by name.
    /// </summary>
    public enum PointShape
    {
        Circle,
        Square,
        Triangle,
        Cross,
        Star,
        Diamond
    }

    // The enumerations below are only named as types; no member of them is used. Each has one
    // zero member so that a default value still serializes with the settings that hold it.

    public enum ZoomLevel
    {
        None
    }

    public enum CsvResultFormat
    {
        None
    }

    public enum DemographicReportOutputType
    {
        None
    }

    public enum GeocodeType
    {
        None
    }

    public enum Geocoder
    {
        None
    }

    public enum MoveStopType
    {
        None
    }

    public enum ODSource
    {
        None
    }

    public enum PTNetworkImportActionType
    {
        None
    }

    public enum PTNetworkSource
    {
        None
    }

    public enum ServiceType
    {
        None,
        /// <summary>
        /// Demand-responsive services (IPTNetworkService.SearchService returns DRTServiceContracts).
        /// </summary>
        DRT
    }

    public enum TXCVersion
    {
        None
    }
}
