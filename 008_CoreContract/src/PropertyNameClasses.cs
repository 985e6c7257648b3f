/*
 * Six static classes hold the property names that change notifications carry, one class per area:
 * projects, styles, importing sources, census fields, option sources and service contracts, and
 * wizard arguments. Five of them hold string constants. PropName holds ready-made
 * PropertyChangedEventArgs instead, and it is the only reason this using is needed. Every value
 * comes from nameof on its own identifier, so each string equals its constant's name. A listener
 * that compares PropertyName with a property's name matches only while the constant and the
 * property are spelled alike. Some names recur across classes, such as Name in three of them, and
 * are kept apart by class and namespace.
 */
using System.ComponentModel;

namespace Core.Contract
{
    /// <summary>
    /// Names of Project's properties, raised in its change notifications.
    /// </summary>
    internal static class ProjectProperties
    {
        /// <summary>
        /// Here nameof refers to the constant being declared, so Country is "Country". Renaming the
        /// constant with a refactoring tool changes the raised name along with it, while a property
        /// renamed on its own stops matching.
        /// </summary>
        public const string Country = nameof(Country);
        public const string CreatedOn = nameof(CreatedOn);
        public const string DatabaseVersion = nameof(DatabaseVersion);
        public const string FileHasSameProjection = nameof(FileHasSameProjection);
        public const string FilePath = nameof(FilePath);
        public const string Guid = nameof(Guid);
        public const string MapUnit = nameof(MapUnit);
        public const string Name = nameof(Name);
        public const string Projection = nameof(Projection);
        public const string Sources = nameof(Sources);
        public const string SpeedUnit = nameof(SpeedUnit);
    }
}

namespace Core.Contract.Styles
{
    /// <summary>
    /// Names of the style properties, raised in their change notifications.
    /// </summary>
    internal static class StyleProperties
    {
        /// <summary>
        /// Area and Line names come in parallel sets of Color, OutlineColor, OutlineDashStyle and
        /// OutlineWidth. Only Line adds DashStyle, RenderMode and Width. A second constant with the
        /// same identifier in one class does not compile, so each name appears once per class.
        /// </summary>
        public const string AreaColor = nameof(AreaColor);
        public const string AreaOutlineColor = nameof(AreaOutlineColor);
        public const string AreaOutlineDashStyle = nameof(AreaOutlineDashStyle);
        public const string AreaOutlineWidth = nameof(AreaOutlineWidth);
        public const string ClassBreaks = nameof(ClassBreaks);
        public const string Column = nameof(Column);
        public const string IsRounded = nameof(IsRounded);
        public const string IsShowingOutline = nameof(IsShowingOutline);
        public const string LineColor = nameof(LineColor);
        public const string LineDashStyle = nameof(LineDashStyle);
        public const string LineOutlineColor = nameof(LineOutlineColor);
        public const string LineOutlineDashStyle = nameof(LineOutlineDashStyle);
        public const string LineOutlineWidth = nameof(LineOutlineWidth);
        public const string LineRenderMode = nameof(LineRenderMode);
        public const string LineWidth = nameof(LineWidth);
        public const string OneWayColumn = nameof(OneWayColumn);
        public const string OneWayColumnValue = nameof(OneWayColumnValue);
        public const string OneWayImagePath = nameof(OneWayImagePath);
    }
}

namespace Core.Contract.ImportingSources
{
    /// <summary>
    /// Names of the importing sources' properties, raised in their change notifications.
    /// </summary>
    internal static class PropertyNames
    {
        /// <summary>
        /// MakeActive here and MakeActive in the wizard's Property class both evaluate to
        /// "MakeActive", so a listener that checks only the string cannot tell which class supplied
        /// it.
        /// </summary>
        public const string Geocoder = nameof(Geocoder);
        public const string HeaderDescription = nameof(HeaderDescription);
        public const string HeaderName = nameof(HeaderName);
        public const string IsPostcodeCordinator = nameof(IsPostcodeCordinator);
        public const string MakeActive = nameof(MakeActive);
        public const string MatchIdColumn = nameof(MatchIdColumn);
        public const string NameColumn = nameof(NameColumn);
        public const string WeightFactorColumn = nameof(WeightFactorColumn);
        public const string XColumn = nameof(XColumn);
        public const string YColumn = nameof(YColumn);
    }
}

namespace Core.Contract.Spitfire
{
    /// <summary>
    /// Names of the census field properties, raised in their change notifications.
    /// </summary>
    internal static class SpitfirePropertyName
    {
        /// <summary>
        /// SpitfirePropertyName and PropName are declared in two separate blocks but share the
        /// Core.Contract.Spitfire namespace. The first gives plain strings, and the second gives
        /// event args for the same kind of notification.
        /// </summary>
        public const string CensusHeaderId = nameof(CensusHeaderId);
        public const string CensusName = nameof(CensusName);
        public const string FieldName = nameof(FieldName);
    }
}

namespace Core.Contract.Spitfire
{
    /// <summary>
    /// Change notifications of the option source and service contract properties, ready to raise.
    /// </summary>
    internal static class PropName
    {
        /// <summary>
        /// Each static readonly field is built once, when the class is first used, and can then be
        /// passed as is to every raise, so no PropertyChangedEventArgs needs allocating per change.
        /// One instance can be shared because its PropertyName cannot be changed after
        /// construction. Each instance's PropertyName is the field's own identifier, e.g.
        /// "WalkSpeed".
        /// </summary>
        public static readonly PropertyChangedEventArgs AccessVehicleEquipmentId = new PropertyChangedEventArgs(nameof(AccessVehicleEquipmentId));
        public static readonly PropertyChangedEventArgs CSVPath = new PropertyChangedEventArgs(nameof(CSVPath));
        /// <summary>
        /// ChooseCSVPathCommand comes after CSVPath because the list follows ordinal order, where
        /// an uppercase S sorts before a lowercase h.
        /// </summary>
        public static readonly PropertyChangedEventArgs ChooseCSVPathCommand = new PropertyChangedEventArgs(nameof(ChooseCSVPathCommand));
        public static readonly PropertyChangedEventArgs Description = new PropertyChangedEventArgs(nameof(Description));
        public static readonly PropertyChangedEventArgs Directions = new PropertyChangedEventArgs(nameof(Directions));
        public static readonly PropertyChangedEventArgs HasRoadNetwork = new PropertyChangedEventArgs(nameof(HasRoadNetwork));
        public static readonly PropertyChangedEventArgs HeadSign = new PropertyChangedEventArgs(nameof(HeadSign));
        public static readonly PropertyChangedEventArgs ImportedDate = new PropertyChangedEventArgs(nameof(ImportedDate));
        public static readonly PropertyChangedEventArgs LastUpdatedDate = new PropertyChangedEventArgs(nameof(LastUpdatedDate));
        /// <summary>
        /// This Name is an event args object, not a string, so it cannot stand where
        /// ProjectProperties.Name or Property.Name is expected, although all three carry "Name".
        /// </summary>
        public static readonly PropertyChangedEventArgs Name = new PropertyChangedEventArgs(nameof(Name));
        public static readonly PropertyChangedEventArgs NameOnVehicle = new PropertyChangedEventArgs(nameof(NameOnVehicle));
        public static readonly PropertyChangedEventArgs NormaliseRoad = new PropertyChangedEventArgs(nameof(NormaliseRoad));
        public static readonly PropertyChangedEventArgs NumberOnVehicle = new PropertyChangedEventArgs(nameof(NumberOnVehicle));
        public static readonly PropertyChangedEventArgs OriginHeaderId = new PropertyChangedEventArgs(nameof(OriginHeaderId));
        public static readonly PropertyChangedEventArgs PTALVehicleTypes = new PropertyChangedEventArgs(nameof(PTALVehicleTypes));
        public static readonly PropertyChangedEventArgs ReportOutputType = new PropertyChangedEventArgs(nameof(ReportOutputType));
        public static readonly PropertyChangedEventArgs RoadNetworkId = new PropertyChangedEventArgs(nameof(RoadNetworkId));
        public static readonly PropertyChangedEventArgs Route = new PropertyChangedEventArgs(nameof(Route));
        public static readonly PropertyChangedEventArgs SaveToCSV = new PropertyChangedEventArgs(nameof(SaveToCSV));
        public static readonly PropertyChangedEventArgs ServiceAssistanceServiceId = new PropertyChangedEventArgs(nameof(ServiceAssistanceServiceId));
        public static readonly PropertyChangedEventArgs ServiceServiceFacilitySetId = new PropertyChangedEventArgs(nameof(ServiceServiceFacilitySetId));
        public static readonly PropertyChangedEventArgs VehiclePassengerInfoEquipmentId = new PropertyChangedEventArgs(nameof(VehiclePassengerInfoEquipmentId));
        public static readonly PropertyChangedEventArgs VehicleTypeCode = new PropertyChangedEventArgs(nameof(VehicleTypeCode));
        public static readonly PropertyChangedEventArgs WalkSpeed = new PropertyChangedEventArgs(nameof(WalkSpeed));
        public static readonly PropertyChangedEventArgs WalkVarianceWhenNotOnNetwork = new PropertyChangedEventArgs(nameof(WalkVarianceWhenNotOnNetwork));
        public static readonly PropertyChangedEventArgs WheelchairAccessible = new PropertyChangedEventArgs(nameof(WheelchairAccessible));
        public static readonly PropertyChangedEventArgs WheelchairVehicleEquipmentId = new PropertyChangedEventArgs(nameof(WheelchairVehicleEquipmentId));
    }
}

namespace Core.Contract.Spitfire.Args
{
    /// <summary>
    /// Names of the wizard argument properties, raised in their change notifications.
    /// </summary>
    internal static class Property
    {
        /// <summary>
        /// Property uses the same nameof pattern. Eight of its names end in BothDirectionChecked
        /// (Car2 to Car6, CarSpeed, CycleSpeed and WalkSpeed), each a separate constant.
        /// </summary>
        public const string ApplyProjection = nameof(ApplyProjection);
        public const string Car2BothDirectionChecked = nameof(Car2BothDirectionChecked);
        public const string Car3BothDirectionChecked = nameof(Car3BothDirectionChecked);
        public const string Car4BothDirectionChecked = nameof(Car4BothDirectionChecked);
        public const string Car5BothDirectionChecked = nameof(Car5BothDirectionChecked);
        public const string Car6BothDirectionChecked = nameof(Car6BothDirectionChecked);
        public const string CarSpeedBothDirectionChecked = nameof(CarSpeedBothDirectionChecked);
        public const string ColumnMapper = nameof(ColumnMapper);
        public const string CycleSpeedBothDirectionChecked = nameof(CycleSpeedBothDirectionChecked);
        public const string DeduplicateServices = nameof(DeduplicateServices);
        /// <summary>
        /// Description here and PropName.Description carry the same text, "Description", in
        /// different forms: a string here and event args there.
        /// </summary>
        public const string Description = nameof(Description);
        public const string DirectionMapper = nameof(DirectionMapper);
        public const string EndDate = nameof(EndDate);
        public const string ExactRouteMatching = nameof(ExactRouteMatching);
        public const string FilesPaths = nameof(FilesPaths);
        public const string IsBlank = nameof(IsBlank);
        public const string MakeActive = nameof(MakeActive);
        public const string Name = nameof(Name);
        public const string Path = nameof(Path);
        public const string RoadTypeMapper = nameof(RoadTypeMapper);
        public const string SchemaValidation = nameof(SchemaValidation);
        public const string SelectedActionType = nameof(SelectedActionType);
        public const string SelectedImportType = nameof(SelectedImportType);
        public const string SelectedPTNetwork = nameof(SelectedPTNetwork);
        public const string SelectedVehicleType = nameof(SelectedVehicleType);
        public const string SourceFileType = nameof(SourceFileType);
        public const string StartDate = nameof(StartDate);
        public const string TXCVehicleTypeMapper = nameof(TXCVehicleTypeMapper);
        public const string TXCVersion = nameof(TXCVersion);
        public const string VehicleTypeMapper = nameof(VehicleTypeMapper);
        public const string WalkSpeedBothDirectionChecked = nameof(WalkSpeedBothDirectionChecked);
    }
}
