/*
 * Central registry of message keys and of the shared messenger through which view models, windows
 * and the map control exchange messages without holding references to each other. Most members are
 * string constants whose text is the key, and a sender and a receiver pair up only when they use
 * the same value on the same Messenger instance. Two members are Guid keys created once per run
 * instead of strings. SendMessage is separate from the messenger: it shows or clears a busy
 * notification through NotificationHelper, keyed by a Guid that must be reused to clear it.
 */
using Core.Themes.Controls.Notification;
using GalaSoft.MvvmLight.Messaging;
using System;

namespace Core.Contract
{
    /// <summary>
    /// Being static, every key and the messenger are shared by the whole process. The keys are
    /// const, so the compiler copies their text into each assembly that uses them, and a changed
    /// value takes effect only in assemblies rebuilt against it.
    /// </summary>
    public static class AppMessager
    {
        #region WPFControlsMap

        /// <summary>
        /// Clears all selected feature on the map.
        /// </summary>
        public const string ClearSelectedFeatures = "ClearSelectedFeatures";

        /// <summary>
        /// Only the string value matters when a message is matched, and the constant's name is just
        /// a way to write it, so two constants with equal text would address the same recipients.
        /// </summary>
        public const string SendMousePositionFromMapControl = "SendMousePositionFromMapControl";

        public const string GetLastClickedMousePosition = "GetLastClickedMousePosition";
        /// <summary>
        /// A receiver that registers with a literal instead of this constant must repeat the text
        /// exactly as written here, because string tokens are compared character by character.
        /// </summary>
        public const string GetOredredSources = "GetOredredSources";

        #endregion WPFControlsMap

        #region DRT

        /// <summary>
        /// The value is "SendServiceTypeToWindow", not the constant's name, so anything that
        /// matches by text must use the value.
        /// </summary>
        public const string SendServiceTypeToServiceWindow = "SendServiceTypeToWindow";

        public const string CloseDRTRoutesWindow = "CloseDRTRoutesWindow";

        /// <summary>
        /// Its value, "GetPickUpAreaFeatureCollection", differs from the constant's name, so the
        /// key text cannot be inferred from the name.
        /// </summary>
        public const string SendFeatureCollectionToDRTRouteViewModel = "GetPickUpAreaFeatureCollection";

        public const string CloseDRTRouteInformationWindow = "CloseDRTRouteInformationWindow";

        public const string CloseOriginAccessibilityWindow = "CloseOriginAccessibilityWindow";

        #endregion DRT

        /// <summary>
        /// Created once with Guid.NewGuid when the class is initialised. The key stays the same for
        /// a whole run but is new on every start, so it cannot be stored and reused across runs,
        /// and as a Guid it never equals any of the string keys.
        /// </summary>
        public static Guid RefreshSource { get; } = Guid.NewGuid();

        /// <summary>
        /// A separate Guid from RefreshSource, so the two keys are distinct.
        /// </summary>
        public static Guid UpdateFeaturesCount { get; } = Guid.NewGuid();

        public const string TurnBackground = "TurnBackground";

        public const string ApplyProjection = "ApplyProjection";

        public const string DeleteProjection = "DeleteProjection";

        /// <summary>
        /// Origin and destination selections travel under separate keys, so a receiver registered
        /// for one does not get the other.
        /// </summary>
        public const string SendSelectedOriginToResultTabViewModel = "SendSelectedOriginToResultTabViewModel";

        public const string SendSelectedDestinationToResultTabViewModel = "SendSelectedDestinationToResultTabViewModel";

        public const string ChangeDestinationSearchWindowType = "ChangeDestinationSearchWindowType";

        public const string SendCurrentExtentToSpitfireTabViewModels = "SendCurrentExtentToSpitfireTabViewModels";

        public const string CloseODInformationWindow = "CloseODInformationWindow";

        public const string CloseODSearchWindow = "CloseODSearchWindow";

        public const string SendODContractToODInformationViewModel = "SendODContractToODInformationViewModel";

        public const string CompareResults = "CompareResults";

        public const string CloseClosestResultReportWindow = "CloseClosestResultReportWindow";

        public const string CloseResultComparisonWindow = "CloseResultComparisonWindow";

        public const string ClosestResultReport = "ClosestResultReport";

        /// <summary>
        /// Differs by one letter from SendSelectedFeatureDatatable further down, and the two are
        /// separate messages.
        /// </summary>
        public const string SendSelectedFeaturesDatatable = "SendSelectedFeaturesDatatable";

        /// <summary>
        /// The value uses the singular "Feature" while the name says "Features".
        /// </summary>
        public const string SendSelectedFeaturesDatatableWithSelectMode = "SendSelectedFeatureDatatableWithSelectMode";

        public const string SendIsBlankToITNImporterViewModel = "SendIsBlankToITNImporterViewModel";

        public const string SelectFeatureByPointShapeOnMapControl = "SelectFeatureByPointShapeOnMapControl";

        public const string ZoomToExtent = "ZoomToExtent";

        public const string ZoomToAll = "ZoomToAll";

        public const string BringMeToFront = "BringMeToFront";

        /// <summary>
        /// Distinct from GetAllHeaders and the other GetAll keys further down, so each has to be
        /// registered for on its own.
        /// </summary>
        public const string GetAllCensusHeaders = "GetAllCensusHeaders";

        public const string UpdateLegendAdornmentLayer = "UpdateLegendAdornmentLayer";

        public const string CloseGTFSImporterWindow = "CloseGTFSImporterWindow";

        public const string SendODCreateType = "SendODCreateType";

        public const string SendODSettingsToAddArea = "SendODSettingsToAddArea";

        public const string SendSpitfireExtensionsToODSettingsViewModel = "SendSpitfireExtensionsToODSettingsViewModel";

        public const string RefreshMapControl = "RefreshMapControl";

        public const string SetDrawShape = "SetDrawShape";

        public const string GetMapControlScales = "GetMapControlScales";

        public const string MapScalesUpdated = "MapScalesUpdated";

        public const string UpdateScalesFromSettings = "UpdateScalesFromSettings";

        public const string SelectFeature = "SelectFeature";
        public const string SendTrafficMasterImportingSourceToRoadNetworkTabViewModel = "SendTrafficMasterImportingSourceToRoadNetworkTabViewModel";

        /// <summary>
        /// Distinct from RefreshActiveLayer below, so registering for one does not deliver the
        /// other.
        /// </summary>
        public const string MapControlRefreshActiveLayer = "MapControlRefreshActiveLayer";

        public const string CloseSaveAsCIFViewModel = "CloseSaveAsCIFViewModel";

        public const string RefreshActiveLayer = "RefreshActiveLayer";

        public const string CloseSuspendedItemsWindow = "CloseSuspendedItemsWindow";

        public const string HideAboutWindow = "HideAboutWindow";

        public const string CloseOriginDestinationEditWindow = "CloseOriginDestinationEditWindow";

        public const string EditSelectedOD = "EditSelectedOD";

        public const string CloseBackUpRestoreWindow = "CloseBackUpRestoreWindow";

        public const string CloseSettingsWindow = "CloseSettingsWindow";

        /// <summary>
        /// The value is "PublishingLegendEditorView", which differs both from this name and from
        /// the value of ShowPublishingLegendEditorView, so opening and closing use separate keys.
        /// </summary>
        public const string ClosePublishingLegendEditorView = "PublishingLegendEditorView";

        public const string CloseLegendItemTextProperty = "CloseLegendItemTextProperty";

        public const string RefreshServiceSearchWindow = "RefreshServiceSearchWindow";

        public const string ShowApplicationNotification = "ShowApplicationNotification";

        public const string SendDialogManagerToTimeTableInformationViewModel = "SendDialogManagerToTimeTableInformationViewModel";

        public const string RefreshServiceInformationWindow = "RefreshServiceInformationWindow";

        public const string ClearTimeTableDataGrid = "ClearTimeTableDataGrid";

        public const string SendStopContractToRouteInformationViewModel = "SendStopContractToRouteInformationViewModel";

        public const string AddStopFromRouteInformation = "AddStopFromRouteInformation";

        public const string SendRouteHeaderContractToRouteInformationViewModel = "SendRouteHeaderContractToRouteInformationViewModel";

        public const string SendPTNetworkIdToServicesSearch = "SendPTNetworkIdToServicesSearch";

        public const string CloseRouteHeaderInformationWindow = "CloseRouteHeaderInformationWindow";

        public const string CloseServiceInformationSearchWindow = "CloseServiceInformationSearchWindow";

        public const string SendServiceContractToServiceInformationViewModel = "SendServiceContractToServiceInformationViewModel";

        public const string SendDRTServiceContractToServiceInformationViewModel = "SendDRTServiceContractToServiceInformationViewModel";

        public const string CloseServiceInformationWindow = "CloseServiceInformationWindow";

        public const string CloseDRTServiceInformationWindow = "CloseDRTServiceInformationWindow";

        public const string SendCurrentExtentPTNetwork = "SendCurrentExtentPTNetwork";

        public const string SaveCurrentExtent = "SaveCurrentExtent";

        public const string SendSelectedFeatureToSpitfireDatabaseTabViewModel = "SendSelectedFeatureToSpitfireDatabaseTabViewModel";

        public const string CloseStopInformationSearchWindow = "CloseStopInformationSearchWindow";

        public const string SelectSingleClosestFeature = "SelectSingleClosestFeature";

        public const string CloseStopInformationWindow = "CloseStopInformationWindow";

        public const string SendStopContractToStopInformationViewModel = "SendStopContractToStopInformationViewModel";

        public const string SendPTNetworkIdToStopsSearch = "SendPTNetworkIdToStopsSearch";

        public const string SendCurrentExtentRoadNetwork = "SendCurrentExtentRoadNetwork";

        public const string SaveCurrentExtentRoadNetwork = "SaveCurrentExtentRoadNetwork";

        /// <summary>
        /// Clears the drawn and selected features.
        /// </summary>
        public const string MapControlClearDrawnAndSelectedFeatures = "MapControlClearDrawnAndSelectedFeatures";

        public const string RequestSendDrawnFeatureToRoadNetworkFeaturePropertiesModel = "RequestSendDrawnFeatureToRoadNetworkFeaturePropertiesModel";

        public const string SendSelectedFeatureToRoadNetworkFeaturePropertiesModel = "SendSelectedFeatureToRoadNetworkFeaturePropertiesModel";

        /// <summary>
        /// The request and send keys for the road network feature properties model are three
        /// different texts and therefore three separate messages.
        /// </summary>
        public const string RequestSendSelectedFeatureToRoadNetworkFeaturePropertiesModel = "RequestSendSelectedFeatureToRoadNetworkFeaturePropertiesModel";

        public const string MapControlGoToDrawingModeAndCopySelectedToDrawingArea = "MapControlGoToDrawingModeAndCopySelectedToDrawingArea";

        public const string CloseRoadEditWizard = "CloseRoadEditWizard";

        public const string AddOrUpdatRoadNetworkFeature = "AddOrUpdatRoadNetworkFeature";

        public const string SendRoadNetworkFeaturePropertiesModelToViewModel = "SendRoadNetworkFeaturePropertiesModelToViewModel";

        public const string UpdateActiveProjectSources = "UpdateActiveProjectSources";

        public const string UpdateSourceCollection = "UpdateSourceCollection";

        public const string RemoveDataSourceFromActiveHeaders = "RemoveDataSourceFromActiveHeaders";

        public const string RemovePRODRFromLayerManager = "RemovePRODRFromLayerManager";

        public const string FillPRODRHeaders = "FillPRODRHeaders";

        public const string UpdateCensusHeaderOnResultTab = "UpdateCensusHeaderOnResultTab";

        public const string GetAllHeaders = "GetAllHeaders";

        public const string StartImportWizard = "StartImportWizard";

        public const string StartImportDemographicFile = "StartImportDemographicFile";

        public const string CreateProject = "CreateProject";

        public const string UpdateInformationUpdateModel = "UpdateInformationUpdateModel";

        public const string UpdateHeaders = "UpdateHeaders";

        public const string ZoomToLastExtent = "ZoomToLastExtent";

        public const string LayerManagerSelectItem = "LayerManagerSelectItem";

        /// <summary>
        /// SendMessage does not use this key, because it reports busy text straight to
        /// NotificationHelper.
        /// </summary>
        public const string BusyContent = "BusyContent";

        public const string AddProjectSource = "AddProjectSource";

        public const string RemoveProjectSourceById = "RemoveProjectSourceById";

        public const string DemographicReport = "DemographicReport";

        public const string UpdateResultHeaderModel = "UpdateResultHeaderModel";

        public const string NewRoadNetwork = "NewRoadNetwork";

        public const string NewOrigin = "NewOrigin";

        public const string NewDestination = "NewDestination";

        public const string ShowDataReportView = "ShowDataReportView";

        public const string ShowPublishingLegendEditorView = "ShowPublishingLegendEditorView";

        public const string SendCopyProdrParamsToTabs = "SendCopyProdrParamsToTabs";

        public const string UpdateSingleHeader = "UpdateSingleHeader";

        /// <summary>
        /// The five Loaded keys that follow are separate texts, one per name, so a receiver must
        /// register for each one it needs.
        /// </summary>
        public const string CensusLoaded = "CensusLoaded";

        public const string PTNetworkLoaded = "PTNetworkLoaded";

        public const string RoadNetworkLoaded = "RoadNetworkLoaded";

        public const string OriginsLoaded = "OriginsLoaded";

        public const string DestinationsLoaded = "DestinationsLoaded";

        public const string ShowProgressReporterHelper = "ShowProgressReporterHelper";

        /// <summary>
        /// Clears the sources.
        /// </summary>
        public const string ClearSources = "ClearSources";

        public const string ReportByResultVisualArgs = "ReportByResultVisualArgs";

        public const string ResultVisualReportType = "ResultVisualReportType";

        /// <summary>
        /// The headers-updated keys for destinations, origins, PT network and results each have
        /// their own text. PTNetworkHeaderUpdated and ResultHeaderUpdated are singular, unlike the
        /// first two.
        /// </summary>
        public const string DestinationHeadersUpdated = "DestinationHeadersUpdated";

        public const string OriginHeadersUpdated = "OriginHeadersUpdated";

        public const string PTNetworkHeaderUpdated = "PTNetworkHeaderUpdated";

        public const string ResultHeaderUpdated = "ResultHeaderUpdated";

        public const string RoadNetworkUpdated = "RoadNetworkUpdated";

        public const string RoadNetworkTrafficMasterUpdate = "RoadNetworkTrafficMasterUpdate";

        public const string UpdatePTNetworknLayerId = "UpdatePTNetworknLayerId";

        public const string SendODSettings = "SendODSettings";

        public const string SendDrawingFeaturesToODViewModel = "SendDrawingFeaturesToODViewModel";

        public const string SendSelectedHeadersToODImporter = "SendSelectedHeadersToODImporter";

        public const string UpdateAccessionImporterModel = "UpdateAccessionImporterModel";

        public const string UpdateAcccessionImporterType = "UpdateAcccessionImporterType";

        public const string GetAllDestinationHeaders = "GetAllDestinationHeaders";

        public const string GetAllOriginHeaders = "GetAllOriginHeaders";

        public const string GetAllPTNetworkHeaders = "GetAllPTNetworkHeaders";

        public const string GetAllRoadNetworks = "GetAllRoadNetworks";

        public const string GetAllResults = "GetAllResults";

        public const string GetAllProjects = "GetAllProjects";

        public const string MessageToDestinationImporter = "MessageToDestinationImporter";

        public const string MessageToOriginImporter = "MessageToOriginImporter";

        public const string MessageToPTNetworkImporter = "MessageToPTNetworkImporter";

        /// <summary>
        /// ProjectChanged and ActiveProjectChanged (below) are distinct keys, so a receiver
        /// registered for one is not sent the other.
        /// </summary>
        public const string ProjectChanged = "ProjectChanged";

        public const string UpdateHasActdiveLayer = "UpdateHasActdiveLayer";

        public const string ShowHideDistanceTextbox = "ShowHideDistanceTextbox";

        /// <summary>
        /// The value drops the "MapControl" prefix ("ClearDrawnFeatures"), unlike
        /// MapControlClearDrawnAndSelectedFeatures, whose value keeps it.
        /// </summary>
        public const string MapControlClearDrawnFeatures = "ClearDrawnFeatures";

        /// <summary>
        /// Not the same key as SendSelectedFeaturesDatatable above, whose text has the plural
        /// "Features".
        /// </summary>
        public const string SendSelectedFeatureDatatable = "SendSelectedFeatureDatatable";

        public const string SendSelectedFeature = "SendSelectedFeature";

        public const string PTNetworkSources = "PTNetworkSources";

        public const string ParamsWizardWindow = "ParamsWizardWindow";

        public const string ActiveProjectChanged = "ActiveProjectChanged";

        public const string CloseWindowsBoundToMe = "CloseWindowsBoundToMe";

        public const string SetDialogResultValue = "SetDialogResultValue";

        public const string OpenNewProjectWindow = "OpenNewProjectWindow";

        public const string PublishingLegendChanged = "PublishingLegendChanged";

        public const string InvalidateRequerySuggested = "InvalidateRequerySuggested";

        public const string ClearActiveHeaderId = "ClearActiveHeaderId";

        public const string ShutDownApplication = "ShutDownApplication";

        public const string ZoomToStopPoint = "ZoomToStopPoint";

        public const string PublishingUsedWms = "PublishingUsedWms";

        public const string ChangeShape = "ChangeShape";

        /// <summary>
        /// ChangeInteractionMode and UpdateInteractionMode further down are separate keys.
        /// </summary>
        public const string ChangeInteractionMode = "ChangeInteractionMode";

        public const string UpdateSelectMode = "UpdateSelectMode";

        public const string UpdateDRTRouteServiceId = "UpdateDRTRouteServiceId";

        public const string UpdateInteractionMode = "UpdateInteractionMode";

        public const string CheckDatabaseSize = "CheckDatabaseSize";

        private static DateTime _lastExceptionTime;

        /// <summary>
        /// A dedicated instance rather than MvvmLight's Messenger.Default, so recipients registered
        /// here receive only messages sent through this same instance, and registrations made on
        /// Messenger.Default are not reached. Being static readonly, it lives for the whole
        /// process.
        /// </summary>
        public static readonly Messenger Messenger = new Messenger();

        /// <summary>
        /// Never touches Messenger. A null or empty message releases the notification for key, and
        /// any other text shows it. For example, SendMessage(k, "Loading") followed by
        /// SendMessage(k, null) with the same k shows and then clears one notification, and a
        /// release only targets the key it is given.
        /// </summary>
        public static void SendMessage(Guid key, string message)
        {
            if (string.IsNullOrEmpty(message))
            {
                NotificationHelper.ReleaseBusy(key);
            }
            else
            {
                NotificationHelper.NotifyBusy(key, message, "");
            }
        }
    }
}
