/*
 * Extends the ThinkGeo WPF MapView into a map that mirrors a bindable SourceCollection as overlays
 * and adds select, draw and measure interaction on top. Assigning Layers rebuilds one overlay per
 * vector or raster source, keyed by the source Id. From then on, collection and item events add,
 * move, remove, redraw or hide single overlays, and tile progress is tracked in DrawingStack. The
 * InteractionMode setter swaps the TrackOverlay and its track shape, and OnDragEnded routes each
 * finished track into feature selection or into the edit and marker overlays. Selected and
 * highlighted features are FeatureCollections drawn through two private overlays that
 * RefreshSelection and RefreshHighlight rebuild. The window-taking constructor also registers the
 * messenger handlers and key hooks through which the rest of the program drives the control.
 */
#region Using Directives


using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Core.Common.Enumerations;
using Core.Common.Events;
using Core.Contract;
using Core.Contract.Cache;
using Core.Contract.Exceptions;
using Core.Contract.Extensions;
using Core.Contract.Interfaces;
using Core.Contract.Params;
using Core.Contract.Properties;
using static Core.Contract.ScaleSettings;
using Core.Contract.Sector;
using Core.Contract.Sources;
using Core.Contract.Spitfire;
using Core.Map.Overlays;
using Core.Service.Styles;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using PointMap.Geometry;
using PointMap.Memory;
using ThinkGeo.Core;
using ThinkGeo.UI.Wpf;
using TrackMode = ThinkGeo.Core.TrackMode;
using PointShape = ThinkGeo.Core.PointShape;
using ZoomLevel = ThinkGeo.Core.ZoomLevel;
using AppMessageCatalog = Core.Contract.AppMessager;

#endregion

namespace Core.Map
{
    /// <summary>
    /// MapControl based on ThinkGeo's MapControl.  It adds binable layer collection and commonly use methods for managing layers
    /// </summary>
    [Serializable]
    public class MapControl : MapView, INotifyPropertyChanged
    {
        /// <summary>
        /// Index-column values of the grid rows now highlighted. The list is kept between grid
        /// selection events, so HighlightFeaturesCommandExecute can add and remove ids step by step
        /// instead of rebuilding it.
        /// </summary>
        private readonly Collection<string> _highlightedFeatureIds = new Collection<string>();
        /// <summary>
        /// Keys under which the highlight, marker and selection overlays are stored in Overlays.
        /// Every Contains, indexer and Remove call on those overlays in this class uses these keys.
        /// </summary>
        public const string HighlightOverlayId = "HighlightOverlayId";
        public const string MarkerOverlayId = "MarkerOverlayId";
        public const string SelectionOverlayId = "SelectionOverlayId";
        private FeatureCollection _drawnFeatures;
        private DrawShape _drawShape;
        private bool _hasAreaLayer;
        private FeatureCollection _highlightedFeatures;
        /// <summary>
        /// Created once in Initiates and reused for the life of the control. ClearHighlighted only
        /// removes it from Overlays, and RefreshHighlight adds the same object back.
        /// </summary>
        private LayerOverlay _highlightOverlay;
        /// <summary>
        /// Created once in Initiates. RefreshSelection clears its layers, then adds it to Overlays
        /// only when there are selected features. DeselectFeatures queries its first layer.
        /// </summary>
        private LayerOverlay _selectionOverlay;
        private InteractionMode _interactionMode;
        private bool _isBusy;
        private PointShape _lastMouseClickPosition;
        private string _measurementAmount;
        private MeasureShape _measureShape;
        private PrivoraPoint _mouseWorldPositionGrid;
        private PrivoraPoint _mouseWorldPositionLatLon;
        /// <summary>
        /// Mode in effect before the most recent InteractionMode assignment. ToggleBackground
        /// passes it back to ChangeInteractionMode, so the track overlay is rebuilt as though that
        /// switch had just happened.
        /// </summary>
        private InteractionMode _oldIInteractionMode;
        private double _scale;
        private FeatureCollection _selectedFeatures;
        private DataTable _selectedFeaturesDataTable;
        /// <summary>
        /// Id of the source the current selection came from. RemoveSource clears the selection only
        /// when this source is removed, and MessageSelectedFeatureDatatable sends it paired with
        /// the property table.
        /// </summary>
        private string _selectionOverlaySourceId;
        /// <summary>
        /// Vector source queried by every Select overload and by DeselectFeatures. It is set by
        /// SelectedMapVisual, by SetSelectionSource and by AddSource for each unsectored vector
        /// source, so after UpdateLayers it holds the last such source added.
        /// </summary>
        private VectorSource _selectionSource;
        private string _selectionVisibilityText = "Hide";
        private SelectMode _selectMode;
        private SelectShape _selectShape;
        private bool _showPopup;
        /// <summary>
        /// Ratio of the scale in the background projection to the scale in the working projection.
        /// ToggleBackground measures it when the background turns on and inverts it when the
        /// background turns off. It starts at 1, so turning off before ever turning on keeps the
        /// scale unchanged.
        /// </summary>
        private double _estimatedWMSMissmatchScale = 1.0d;

        /// <summary>
        /// Assigning a new collection calls UpdateLayers, which removes every overlay and builds
        /// new ones from that collection.
        /// </summary>
        public static readonly DependencyProperty LayersProperty =
            DependencyProperty.Register("Layers", typeof (SourceCollection), typeof (MapControl),
                new UIPropertyMetadata(null, OnLayersPropertyChanged));

        /// <summary>
        /// A VectorSource value becomes the selection source. Any other value, including null,
        /// returns the map to Normal mode and drops the selection source.
        /// </summary>
        public static readonly DependencyProperty SelectedMapVisualProperty =
            DependencyProperty.Register("SelectedMapVisual", typeof (IMapVisual), typeof (MapControl),
                new UIPropertyMetadata(null, OnSelectedMapVisualPropertyChanged));

        public Core.Map.MapElement.NorthArrow NorthArrow { get; set; }

        public static readonly DependencyProperty IsSelectionInfoPanelVisibleProperty =
            DependencyProperty.Register("IsSelectionInfoPanelVisible", typeof (bool), typeof (MapControl),
                new UIPropertyMetadata(false));

        /// <summary>
        /// Working projection id. While it is 0, OnMouseMove leaves both coordinate readouts at
        /// their last values.
        /// </summary>
        public static readonly DependencyProperty ProjectionProperty =
            DependencyProperty.Register("Projection", typeof (int), typeof (MapControl),
                new UIPropertyMetadata((int) 0));

        /// <summary>
        /// Interactive by default. Static changes which tools OnLoaded shows and stops extent
        /// changes from being written back to Layers.CurrentExtent.
        /// </summary>
        public static readonly DependencyProperty ViewModeProperty =
            DependencyProperty.Register("ViewMode", typeof (ViewMode), typeof (MapControl),
                new UIPropertyMetadata(ViewMode.Interactive));

        /// <summary>
        /// Only this constructor registers the AppMessager handlers and the window's preview key
        /// hooks. A control built with the parameterless constructor alone ignores all
        /// notifications and never shows the Ctrl or Alt selection cursors.
        /// </summary>
        public MapControl(Window mainWindow) : this()
        {
            SetupMessengers();
            mainWindow.PreviewKeyDown += MainWindowOnKeyDown;
            mainWindow.PreviewKeyUp += MainWindowOnKeyUp;
        }

        /// <summary>
        /// Initiates creates the feature collections and overlays that most properties read.
        /// Getters such as HasDrawnFeatures would throw on a null collection if it had not run.
        /// </summary>
        public MapControl()
        {
            Initiates();
            MapFocusMode = MapFocusMode.Center;
        }

        public Guid CurrentLayerSourceId { get; set; }

        /// <summary>
        /// Names of overlays whose tiles are still being drawn. The progress handler adds names,
        /// Overlay_Drawn and CleanupDrawingStack remove them, and every change raises IsDrawing.
        /// </summary>
        public ObservableCollection<string> DrawingStack { get; set; }

        public MapControlInstanceType InstanceType { get; set; }

        public RectangleShape LastExtent { get; set; }

        /// <summary>
        /// Set on each left or right mouse-button press. SelectFeatures reads it to ignore tracks
        /// that were ended with the secondary button.
        /// </summary>
        public MapMouseButton LastMouseClickButton { get; set; }

        public ObservableCollection<Layer> SelectedLayers { get; set; }

        /// <summary>
        /// Feature layer of the first polygon vector source in Layers, as set by
        /// SourceCollectionChanged. Boundary selection uses it as the layer whose nearest area
        /// bounds the query.
        /// </summary>
        public FeatureLayer TopMostAreaLayer { get; set; }

        /// <summary>
        /// A new command is built on each read. It can execute only when the requested mode differs
        /// from the current one.
        /// </summary>
        public ICommand ChangeInteractionModeCommand => new RelayCommand<InteractionMode>(
            delegate(InteractionMode mode) { InteractionMode = mode; },
            delegate(InteractionMode mode) { return InteractionMode != mode; });

        public RelayCommand<ViewMode> ChangeViewModeCommand
        {
            get { return new RelayCommand<ViewMode>(ChangeViewModeCommandExecute); }
        }

        /// <summary>
        /// Like the other command properties, this one builds a new RelayCommand on every get. No
        /// instance is kept between reads, and the CanExecute delegate reads current state each
        /// time.
        /// </summary>
        public RelayCommand ClearDrawingCommand
        {
            get { return new RelayCommand(ClearDrawingCommandExecute, () => ClearDrawingCommandsCanExecute); }
        }

        public RelayCommand ClearMeasurementCommand
        {
            get { return new RelayCommand(ClearMeasurementCommandExecute, () => ClearMeasurementCommandsCanExecute); }
        }

        public RelayCommand ClearSelectionCommand
        {
            get { return new RelayCommand(ClearSelectionCommandExecute, () => SelectionCommandsCanExecute); }
        }

        /// <summary>
        /// Collapses draw shapes into vector types. Rectangle, polygon, circle and ellipse all give
        /// Polygon, so the DrawShape setter keeps the drawing when switching among them. Any value
        /// not listed gives Null.
        /// </summary>
        public VectorType DrawnVectorType
        {
            get
            {
                switch (DrawShape)
                {
                    case DrawShape.Rectangle:
                    case DrawShape.Polygon:
                    case DrawShape.Circle:
                    case DrawShape.Ellipse:
                        return VectorType.Polygon;
                    case DrawShape.Polyline:
                        return VectorType.Polyline;
                    case DrawShape.Point:
                        return VectorType.Point;
                    default:
                        return VectorType.Null;
                }
            }
        }

        public bool HasDrawnFeatures
        {
            get { return DrawnFeatures.Any(); }
        }

        public bool HasHighlightedFeatures
        {
            get { return HighlightedFeatures.Any(); }
        }

        /// <summary>
        /// Null-safe, unlike HasDrawnFeatures and HasHighlightedFeatures, because SelectedFeatures
        /// can be replaced by messages and queries.
        /// </summary>
        public bool HasSelectedFeatures
        {
            get { return SelectedFeatures != null && SelectedFeatures.Any(); }
        }

        /// <summary>
        /// OnDragEnded discards a finished Select track when this is false.
        /// </summary>
        public bool HasSelectionLayer
        {
            get { return _selectionSource != null; }
        }

        public RelayCommand<System.Windows.Controls.SelectionChangedEventArgs> HighlightFeaturesCommand
        {
            get { return new RelayCommand<System.Windows.Controls.SelectionChangedEventArgs>(HighlightFeaturesCommandExecute); }
        }

        /// <summary>
        /// True while at least one overlay is still reporting tile progress.
        /// </summary>
        public bool IsDrawing
        {
            get { return DrawingStack.Any(); }
        }

        /// <summary>
        /// Null until InitiateMarker or ConvertToMarkupPoint has added the marker overlay. Also
        /// null if the object under that key is not a SimpleMarkerOverlay.
        /// </summary>
        public SimpleMarkerOverlay SimpleMarkerOverlay
        {
            get
            {
                SimpleMarkerOverlay simpleMarkerOverlay = null;
                if (Overlays.Contains(MarkerOverlayId))
                    simpleMarkerOverlay = Overlays[MarkerOverlayId] as SimpleMarkerOverlay;

                return simpleMarkerOverlay;
            }
        }

        public RelayCommand<bool> VisibilityDrawingCommand
        {
            get
            {
                return new RelayCommand<bool>(VisibilityDrawingCommandExecute,
                    delegate { return ClearDrawingCommandsCanExecute; });
            }
        }

        public RelayCommand<RectangleShape> ZoomToExtentCommand
        {
            get
            {
                return new RelayCommand<RectangleShape>(ZoomToExtentCommandExecute,
                    ZoomToExtentCommandCanExecute);
            }
        }

        public RelayCommand<MouseButtonEventArgs> ZoomToFeatureCommand
        {
            get
            {
                return new RelayCommand<MouseButtonEventArgs>(ZoomToFeatureCommandExecute,
                    ZoomToFeatureCommandCanExecute);
            }
        }

        public RelayCommand ZoomToPreviousCommand
        {
            get { return new RelayCommand(ZoomToPreviousCommandExecute); }
        }

        public RelayCommand ZoomToSelectedFeaturesCommand
        {
            get
            {
                return new RelayCommand(ZoomToSelectedFeaturesCommandExecute,
                    () => ZoomToSelectedFeaturesCommandCanExecute);
            }
        }

        private bool ClearDrawingCommandsCanExecute
        {
            get { return HasDrawingLayer(); }
        }

        /// <summary>
        /// Reads whichever TrackOverlay is current at the moment, since each InteractionMode change
        /// can replace it.
        /// </summary>
        private bool ClearMeasurementCommandsCanExecute
        {
            get { return TrackOverlay.TrackShapeLayer.InternalFeatures.Any(); }
        }

        private bool SelectionCommandsCanExecute
        {
            get { return HasSelectedFeatures; }
        }

        private bool ZoomToSelectedFeaturesCommandCanExecute
        {
            get { return HasSelectedFeatures; }
        }

        public FeatureCollection DrawnFeatures
        {
            get { return _drawnFeatures; }
            set
            {
                if (value == _drawnFeatures) return;
                _drawnFeatures = value;
                RaisePropertyChanged(nameof(DrawnFeatures));
            }
        }

        public DrawShape DrawShape
        {
            get { return _drawShape; }
            set
            {
                // The prior vector type is captured before the field changes, because
                // DrawnVectorType reads that field. Example: Polygon to Circle keeps VectorType
                // Polygon, so the drawing stays; Polygon to Point changes Polygon to Point, so
                // ClearDrawing runs.
                var priDrawnVectorType = DrawnVectorType;

                if (value == _drawShape) return;
                _drawShape = value;
                RaisePropertyChanged(nameof(DrawShape));
                // Outside Draw mode only the field and the notification change. The track shape is
                // left alone and nothing is cleared.
                if (InteractionMode != InteractionMode.Draw) return;
                ChangeTrackShape(_drawShape);

              
                if (priDrawnVectorType != DrawnVectorType)
                {
                    ClearDrawing();
                }
              
            }
        }

        public bool HasAreaLayer
        {
            get { return _hasAreaLayer; }
            set
            {
                if (value == _hasAreaLayer) return;
                _hasAreaLayer = value;
                RaisePropertyChanged(nameof(HasAreaLayer));
            }
        }

        public FeatureCollection HighlightedFeatures
        {
            get { return _highlightedFeatures; }
            internal set
            {
                if (value == _highlightedFeatures) return;
                _highlightedFeatures = value;
                RaisePropertyChanged(nameof(HighlightedFeatures));
            }
        }

        public InteractionMode InteractionMode
        {
            get { return _interactionMode; }
            set
            {
                // There is no equality check here. Assigning the mode already in effect still
                // rebuilds the track overlay, and RefreshMap relies on this.
                _oldIInteractionMode = _interactionMode;
                _interactionMode = value;
                RaisePropertyChanged(nameof(InteractionMode));
                // Called after the change is announced, with the new and the previous mode. It
                // clears tracked shapes whenever the previous mode was not Normal.
                ChangeInteractionMode(_interactionMode, _oldIInteractionMode);
                // The measurement readout belongs to Measure mode only, so any other mode blanks
                // it.
                if (_interactionMode != InteractionMode.Measure)
                    MeasurementAmount = string.Empty;

                // Sent on every assignment, including repeats, so listeners stay in step with the
                // mode.
                AppMessager.Messenger.Send(new NotificationMessage<InteractionMode>(_interactionMode,
                    AppMessageCatalog.UpdateInteractionMode));
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                if (value == _isBusy) return;
                _isBusy = value;
                RaisePropertyChanged(nameof(IsBusy));
            }
        }

        public bool IsSelectionInfoPanelVisible
        {
            get { return (bool) GetValue(IsSelectionInfoPanelVisibleProperty); }
            set { SetValue(IsSelectionInfoPanelVisibleProperty, value); }
        }

        public PointShape LastMouseClickPosition
        {
            get { return _lastMouseClickPosition; }
            set
            {
                if (value == _lastMouseClickPosition) return;
                _lastMouseClickPosition = value;
                // Only the main-window instance mirrors its clicks into CacheStorage.
                if (InstanceType == MapControlInstanceType.MainWindow)
                    CacheStorage.MainWindowMapLastMouseClickPosition = value;

                RaisePropertyChanged(nameof(LastMouseClickPosition));
            }
        }

        public SourceCollection Layers
        {
            get { return (SourceCollection) GetValue(LayersProperty); }
            set { SetValue(LayersProperty, value); }
        }

        public string MeasurementAmount
        {
            get { return _measurementAmount; }
            set
            {
                if (value == _measurementAmount) return;
                _measurementAmount = value;
                RaisePropertyChanged(nameof(MeasurementAmount));
            }
        }

        public MeasureShape MeasureShape
        {
            get { return _measureShape; }
            set
            {
                if (value == _measureShape) return;
                _measureShape = value;
                RaisePropertyChanged(nameof(MeasureShape));
                // The shape is applied to whatever TrackOverlay is current, even when the map is
                // not in Measure mode.
                ChangeTrackShape(_measureShape);
            }
        }

        public PrivoraPoint MouseWorldPositionGrid
        {
            get { return _mouseWorldPositionGrid; }
            set
            {
                if (value == _mouseWorldPositionGrid) return;
                _mouseWorldPositionGrid = value;
                RaisePropertyChanged(nameof(MouseWorldPositionGrid));
            }
        }

        public PrivoraPoint MouseWorldPositionLatLong
        {
            get { return _mouseWorldPositionLatLon; }
            set
            {
                if (value == _mouseWorldPositionLatLon) return;
                _mouseWorldPositionLatLon = value;
                RaisePropertyChanged(nameof(MouseWorldPositionLatLong));
            }
        }

        public int Projection
        {
            get { return (int) GetValue(ProjectionProperty); }
            set { SetValue(ProjectionProperty, value); }
        }

        /// <summary>
        /// Fed already rounded to whole units by OnCurrentExtentChanged and OnCurrentScaleChanged.
        /// </summary>
        public double Scale
        {
            get { return _scale; }
            set
            {
                if (value.Equals(_scale)) return;
                _scale = value;
                RaisePropertyChanged(nameof(Scale));
            }
        }

        public FeatureCollection SelectedFeatures
        {
            get { return _selectedFeatures; }
            internal set
            {
                if (value == _selectedFeatures) return;
                _selectedFeatures = value;
                RaisePropertyChanged(nameof(SelectedFeatures));
            }
        }

        public DataTable SelectedFeaturesDataTable
        {
            get { return _selectedFeaturesDataTable; }
            private set
            {
                if (value == _selectedFeaturesDataTable) return;
                _selectedFeaturesDataTable = value;
                RaisePropertyChanged(nameof(SelectedFeaturesDataTable));
                // Each new table triggers the outgoing table messages. An empty table or an empty
                // selection sends nothing. RefreshSelection assigns it from inside a Task.Run.
                MessageSelectedFeatureDatatable();
            }
        }

        public IMapVisual SelectedMapVisual
        {
            get { return (IMapVisual) GetValue(SelectedMapVisualProperty); }
            set { SetValue(SelectedMapVisualProperty, value); }
        }

        public string SelectionVisibilityText
        {
            get { return _selectionVisibilityText; }
            set
            {
                if (value == _selectionVisibilityText) return;
                _selectionVisibilityText = value;
                RaisePropertyChanged(nameof(SelectionVisibilityText));
            }
        }

        public SelectMode SelectMode
        {
            get { return _selectMode; }
            set
            {
                if (value == _selectMode) return;
                _selectMode = value;
                RaisePropertyChanged(nameof(SelectMode));
                AppMessager.Messenger.Send(new NotificationMessage<SelectMode>(SelectMode,
                    AppMessageCatalog.UpdateSelectMode));
            }
        }

        public SelectShape SelectShape
        {
            get { return _selectShape; }
            set
            {
                if (value == _selectShape) return;
                _selectShape = value;
                RaisePropertyChanged(nameof(SelectShape));
                // Selection tracking changes at once. ChangeTrackShape also turns ShowPopup off
                // for any shape other than Single.
                ChangeTrackShape(_selectShape);
            }
        }

        public bool ShowPopup
        {
            get { return _showPopup; }
            set
            {
                if (value == _showPopup) return;

                _showPopup = value;

                // Turning the popup on forces single-click selection. The SelectShape setter's
                // ChangeTrackShape turns it off again for any other shape, which keeps the two
                // paired.
                if (value)
                    SelectShape = SelectShape.Single;

                RaisePropertyChanged(nameof(ShowPopup));
            }
        }

        public ViewMode ViewMode
        {
            get { return (ViewMode) GetValue(ViewModeProperty); }
            set { SetValue(ViewModeProperty, value); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised by ClearSelection and RefreshSelection with the current selection and the popup
        /// flag.
        /// </summary>
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        /// <summary>
        /// Builds a marker at the given world point with the point icon, loaded from a relative
        /// resource path, and zero offsets. ConvertToMarkupPoint builds the same marker inline.
        /// </summary>
        public static Marker GetMarker(double x, double y)
        {
            return new Marker(x, y)
            {
                ImageSource = new BitmapImage(new Uri("..\\..\\Resources\\Images\\Icons\\point_16.png", UriKind.RelativeOrAbsolute)),
                YOffset = 0,
                XOffset = 0
            };
        }

        /// <summary>
        /// Style set built from settings. The point symbol shape is parsed from the
        /// SelectionPointShape string, and Enum.Parse throws if that string names no member. Points
        /// use size SelectionPointSize, lines are 6 wide and areas are filled, all in the given
        /// color. Level01 applies up to Level20, so every zoom level draws it.
        /// </summary>
        private static ZoomLevelSet GetLayerStyle(GeoColor color)
        {
            float pointSize = Settings.Default.SelectionPointSize;
            var pointShape = (Core.Common.Enumerations.PointShape) Enum.Parse(
                typeof (Core.Common.Enumerations.PointShape), Settings.Default.SelectionPointShape);

            return new ZoomLevelSet
            {
                ZoomLevel01 =
                {
                    DefaultPointStyle = PointStyle.CreateSimplePointStyle(StyleHelper.GetPointSymbolType(pointShape), color, pointSize),
                    DefaultLineStyle = LineStyle.CreateSimpleLineStyle(color, 6f, false),
                    DefaultAreaStyle = AreaStyle.CreateSimpleAreaStyle(color),
                    ApplyUntilZoomLevel = ApplyUntilZoomLevel.Level20
                }
            };
        }

        /// <summary>
        /// Static because the dependency property metadata needs a static callback; it forwards to
        /// the instance's UpdateLayers.
        /// </summary>
        private static void OnLayersPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as MapControl)?.UpdateLayers();
        }

        /// <summary>
        /// HasSelectionLayer is raised by hand because it is computed from the private field rather
        /// than stored.
        /// </summary>
        private static void OnSelectedMapVisualPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var mapControl = d as MapControl;
            if (mapControl == null)
                return;

            if (e.NewValue is VectorSource vectorSource)
            {
                mapControl._selectionSource = vectorSource;
            }
            else
            {
                mapControl.InteractionMode = InteractionMode.Normal;
                mapControl._selectionSource = null;
            }

            mapControl.RaisePropertyChanged(nameof(HasSelectionLayer));
        }

        private static bool ZoomToExtentCommandCanExecute(RectangleShape extent)
        {
            return extent != null;
        }

        #region From ChangeInteractionMode

        /// <summary>
        /// Both extent and scale changes feed Scale, rounded to whole units. Example: 25000.6
        /// becomes 25001, and the setter stays silent when the rounded value has not changed.
        /// </summary>
        protected override void OnCurrentExtentChanged(CurrentExtentChangedMapViewEventArgs e)
        {
            base.OnCurrentExtentChanged(e);
            Scale = Math.Round(CurrentScale, 0);
        }

        protected override void OnCurrentScaleChanged(CurrentScaleChangedMapViewEventArgs e)
        {
            base.OnCurrentScaleChanged(e);
            Scale = Math.Round(e.NewScale, 0);
        }

        protected override void OnMapClick(MapClickMapViewEventArgs e)
        {
            base.OnMapClick(e);
            LastMouseClickPosition = e.WorldLocation;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            LastMouseClickButton = MapMouseButton.Left;
        }

        /// <summary>
        /// Converts the cursor to world coordinates for the two readouts. MouseWorldPositionGrid is
        /// in the working projection, rounded to 2 decimals; MouseWorldPositionLatLong is projected
        /// to 4326 and rounded to 6 decimals.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            
            PointShape point = ToWorldCoordinate(e.GetPosition(this));
            var mousePosition = new PrivoraPoint(point.X, point.Y);

            // With no working projection set, nothing can be projected, so the readouts keep their
            // last values.
            if (Projection == 0)
                return;
            
            PrivoraPoint latLonPosition = null;
            // With the background on, the map is drawn in the background projection. The point is
            // therefore projected from that projection both to 4326 and to the working projection.
            // With it off, the point is already in Projection and only the 4326 conversion is
            // needed.
            if (ProjectionArgs.BackgroundEnabled)
            {
                latLonPosition = mousePosition.Project(
                    new ProjectionArgs(
                        ProjectionDefinitions.WmsProjectionId, 4326));

                mousePosition = mousePosition.Project(
                    new ProjectionArgs(
                        ProjectionDefinitions.WmsProjectionId, Projection));
            }
            else
            {
                latLonPosition = mousePosition.Project(
                    new ProjectionArgs(Projection, 4326));
            }

            MouseWorldPositionGrid = new PrivoraPoint(Math.Round(mousePosition.XCoord, 2), Math.Round(mousePosition.YCoord, 2));
             MouseWorldPositionLatLong = new PrivoraPoint(Math.Round(latLonPosition.XCoord, 6), Math.Round(latLonPosition.YCoord, 6));
        }

        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonDown(e);
            LastMouseClickButton = MapMouseButton.Right;
        }

        #endregion

        #region NewDrawMode

        public void ActivateDrawingMode()
        {
            // The features are copied to an array before ClearSelection. DrawnFeatures gets a
            // collection of its own holding them, so clearing the selection leaves it as it is.
            Feature[] deselectedFeatures = SelectedFeatures.ToArray();

            DrawnFeatures = new FeatureCollection(deselectedFeatures, SelectedFeatures.Columns);

            ClearSelection();

            //Switch mode
            EditOverlay.EditShapesLayer.InternalFeatures.Clear();
            foreach (var feature in deselectedFeatures)
            {
                EditOverlay.EditShapesLayer.InternalFeatures.Add(feature);
            }

            // The mode is set before the shape because the DrawShape setter changes the track
            // shape only while in Draw mode.
            InteractionMode = InteractionMode.Draw;
            DrawShape = DrawShape.Polyline;
           
            // The edit overlay is redrawn first so the copied shapes appear, then the whole map is
            // refreshed.
            Refresh(EditOverlay, OverlayRefreshType.Redraw);
            Refresh();
        }

        #endregion NewDrawMode

        /// <summary>
        /// Initialises the sector with false and styles its feature layer from the sector's own
        /// zoom-level set. The layer is added to the parent overlay under the sector Id, the key
        /// SourceCollectionItemsChanged uses to toggle its visibility.
        /// </summary>
        public void AddSector(LayerOverlay overlay, Sector sector)
        {
            sector.Initialise(false);
            sector.FeatureLayer.ZoomLevelSet = sector.GetZoomLevelSet();
            overlay.Layers.Add(sector.Id, sector.FeatureLayer);
        }

        /// <summary>
        /// Also called with the stored pair by ToggleBackground and, through the setter, by
        /// RefreshMap. A new or repeated mode always rebuilds the tracking setup here.
        /// </summary>
        public void ChangeInteractionMode(InteractionMode mode, InteractionMode priMode)
        {
            // Leaving any mode other than Normal wipes the tracked shapes, including a finished
            // measurement, and redraws the track overlay.
            if (priMode != InteractionMode.Normal)
            {
                //Refresh
                TrackOverlay.TrackShapeLayer.InternalFeatures.Clear();
                Refresh(TrackOverlay, OverlayRefreshType.Redraw);
            }


            // Select and Measure always get a new track overlay. Draw gets one only when the
            // previous mode was not Normal, so from Normal the existing overlay is reused. Print
            // leaves everything as it is, and a value outside the enum throws.
            switch (mode)
            {
                case InteractionMode.Normal:
                    TrackOverlay.TrackMode = TrackMode.None;
                    Cursor = Cursors.ScrollAll;
                    break;
                case InteractionMode.Select:
                    // On the new overlay the -= before += does nothing. The same pattern elsewhere
                    // keeps a reused overlay from calling OnDragEnded twice.
                    TrackOverlay = new TrackInteractiveOverlay();
                    TrackOverlay.TrackEnded -= OnDragEnded;

                    TrackOverlay.TrackEnded += OnDragEnded;
                    Cursor = Core.Map.Resources.MapEmbeddedResources.Cross;
                    ChangeTrackShape(SelectShape);
                    break;
                case InteractionMode.Measure:
                    TrackOverlay.TrackShapeLayer.InternalFeatures.Clear();
                    // The measure overlay gets the map unit, the background flag and the working
                    // projection. Its MeasurementChanged event updates MeasurementAmount.
                    var measureTrackInteractiveOverlay = new MeasureTrackInteractiveOverlay(MapUnit,
                        ProjectionArgs.BackgroundEnabled, Projection);
                    measureTrackInteractiveOverlay.MeasurementChanged -= OnMeasurementChanged;
                    measureTrackInteractiveOverlay.MeasurementChanged += OnMeasurementChanged;
                    TrackOverlay = measureTrackInteractiveOverlay;

                    TrackOverlay.TrackEnded -= OnDragEnded;

                    TrackOverlay.TrackEnded += OnDragEnded;
                    Cursor = Core.Map.Resources.MapEmbeddedResources.Cross;
                    ChangeTrackShape(MeasureShape);
                    break;
                case InteractionMode.Draw:
                    // Coming from Normal, the current overlay is kept. The handler is still
                    // detached and reattached, so it is registered exactly once.
                    if (priMode != InteractionMode.Normal)
                        TrackOverlay = new TrackInteractiveOverlay();

                    TrackOverlay.TrackEnded -= OnDragEnded;

                    TrackOverlay.TrackEnded += OnDragEnded;
                    Cursor = Cursors.Pen;
                    ChangeTrackShape(DrawShape);
                    break;
                case InteractionMode.Print:
                    break;
                default:
                    // Throws for values outside the InteractionMode enum; every defined mode has
                    // its own case.
                    throw new ArgumentOutOfRangeException("mode", mode, null);
            }
            Refresh(TrackOverlay, OverlayRefreshType.Redraw);
        }



        /// <summary>
        /// Messenger entry point. It acts only on the ChangeInteractionMode notification and goes
        /// through the setter, so all its side effects run.
        /// </summary>
        public void ChangeInteractionMode(NotificationMessage<InteractionMode> obj)
        {
            if (obj.Notification == AppMessageCatalog.ChangeInteractionMode)
                InteractionMode = obj.Content;
        }



        /// <summary>
        /// Sets the nearest zoom level to the scale and zooms to it
        /// </summary>
        /// <param name="scale"></param>
        public void ChangeScaleBasedOnNearestZoomLevel(double scale)
        {
            // The nearest zoom level is first rewritten to the exact scale, so the zoom-level set
            // holds a level at precisely that scale before ZoomToScale runs.
            ChangeScaleOfNearestZoomLevel(scale);

            ZoomToScale(scale);

            Refresh();
        }

        /// <summary>
        /// Cached tiles for all layers are dropped first, because a level's scale is about to
        /// change.
        /// </summary>
        private void ChangeScaleOfNearestZoomLevel(double scale)
        {
            MapCache.RemoveCache(Layers);

            var diffList = GetAllZoomLevels().Select(x => new
            {
                zoomlevel = x,
                diff = Math.Abs(x.Scale - scale)
            }).ToList();

            // The level with the smallest absolute difference is overwritten; on a tie the first
            // in GetAllZoomLevels order wins. Example: levels 50000, 25000 and 12500 with scale
            // 20000 give differences 30000, 5000 and 7500, so the 25000 level becomes 20000.
            diffList.First(x => x.diff == diffList.Select(y => y.diff).Min()).zoomlevel.Scale = scale;
        }

        /// <summary>
        /// The content must be a member name of the enum for the current mode, or Enum.Parse
        /// throws. In Normal or Print mode the message is ignored.
        /// </summary>
        public void ChangeShape(NotificationMessage<string> obj)
        {
            if (obj.Notification != AppMessageCatalog.ChangeShape)
                return;
            switch (InteractionMode)
            {
                case InteractionMode.Select:
                    SelectShape = (SelectShape) Enum.Parse(typeof (SelectShape), obj.Content);
                    break;
                case InteractionMode.Draw:
                    DrawShape = (DrawShape) Enum.Parse(typeof (DrawShape), obj.Content);
                    break;
                case InteractionMode.Measure:
                    MeasureShape = (MeasureShape) Enum.Parse(typeof (MeasureShape), obj.Content);
                    break;
            }
        }

        /// <summary>
        /// Empties the edit layer, all markers and DrawnFeatures, redrawing each overlay it
        /// touches. DrawnFeatures is emptied in place, so it stays the same instance.
        /// </summary>
        public void ClearDrawing()
        {
            if (EditOverlay.EditShapesLayer.InternalFeatures != null)
            {
                EditOverlay.EditShapesLayer.InternalFeatures.Clear();
                Refresh(EditOverlay, OverlayRefreshType.Redraw);
            }
            if (Overlays.Contains(MarkerOverlayId))
            {
                SimpleMarkerOverlay simpleMarkerOverlay = (SimpleMarkerOverlay) Overlays[MarkerOverlayId];
                simpleMarkerOverlay.Markers.Clear();
                Refresh(Overlays[MarkerOverlayId], OverlayRefreshType.Redraw);
            }

            DrawnFeatures.Clear();
        }

        /// <summary>
        /// Empties the collection in place and removes the highlight overlay. The overlay object
        /// stays in _highlightOverlay, ready for RefreshHighlight to add back.
        /// </summary>
        public void ClearHighlighted()
        {
            if (HighlightedFeatures == null) return;
            HighlightedFeatures.Clear();
            if (Overlays.Contains(HighlightOverlayId))
                Overlays.Remove(HighlightOverlayId);
        }

        /// <summary>
        /// Creates the marker overlay if it is missing, then empties it without a redraw.
        /// </summary>
        public void ClearMarkers()
        {
            InitiateMarker().Markers.Clear();
        }

        /// <summary>
        /// Clear marker and add an new one at the specific coordination.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void ClearMarkersAndDrawSingleMarkerPoint(double x, double y)
        {
            var simpleMarkerOverlay = InitiateMarker();
            simpleMarkerOverlay.Markers.Clear();
            var marker = GetMarker(x, y);
            simpleMarkerOverlay.Markers.Add(marker);
            // Only the marker overlay is redrawn. InitiateMarker guarantees it exists under
            // MarkerOverlayId.
            Refresh(Overlays[MarkerOverlayId], OverlayRefreshType.Redraw);
        }

        public void ClearMeasurement()
        {
            TrackOverlay.TrackShapeLayer.InternalFeatures.Clear();
            Refresh(TrackOverlay, OverlayRefreshType.Redraw);
        }

        /// <summary>
        /// Order matters. The selection is emptied and its overlay removed, then SelectionChanged
        /// is raised with the now-empty collection. Highlights are cleared next, since they are
        /// drawn from selected features. Last, an empty DataTable is assigned; it sends no messages
        /// because the selection is already empty.
        /// </summary>
        public void ClearSelection()
        {
            if (SelectedFeatures == null) return;
            SelectedFeatures.Clear();
            if (Overlays.Contains(SelectionOverlayId))
                Overlays.Remove(SelectionOverlayId);

            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(SelectedFeatures, ShowPopup));

            ClearHighlighted();
            SelectedFeaturesDataTable = new DataTable();
        }

        /// <summary>
        /// Builds a new overlay named after the visual Id, with a tile cache from MapCache for that
        /// Id, the progress and drawn handlers hooked, and visibility copied from the visual. It is
        /// not added to Overlays; each caller chooses the position.
        /// </summary>
        public LayerOverlay CreateLayerOverlay(IMapVisual visual)
        {
            LayerOverlay layerOverlay = new LayerOverlay
            {
                TileCache = (RasterTileCache) MapCache.CacheInitiate(visual.Id),
                Name = visual.Id
            };
            CoupleOverlay(layerOverlay);

            layerOverlay.IsVisible = visual.IsVisible;

            return layerOverlay;
        }

        /// <summary>
        /// True when the edit layer has shapes or the marker overlay has markers. The clear and
        /// visibility drawing commands are enabled from this.
        /// </summary>
        public bool HasDrawingLayer()
        {
            return (EditOverlay != null && EditOverlay.EditShapesLayer.InternalFeatures.Any()) ||
                   (Overlays.Contains(MarkerOverlayId) &&
                    ((SimpleMarkerOverlay) Overlays[MarkerOverlayId]).Markers.Any());
        }

        /// <summary>
        /// Rebuilds the highlights from scratch. Only selected features whose Id appears in
        /// featureIds are kept, so ids missing from the selection are ignored. The columns are
        /// copied from the selection so the highlight layer carries the same attributes.
        /// </summary>
        public void HighlightFeatures(IEnumerable<string> featureIds)
        {
            HighlightedFeatures.Clear();

            var highlightedFeatures = SelectedFeatures.Where(f => featureIds.Contains(f.Id)).ToList();

            HighlightedFeatures.AddFeatures(highlightedFeatures);

            HighlightedFeatures.Columns = SelectedFeatures.Columns;

            RefreshHighlight();
        }

        /// <summary>
        /// Redraw all layers and areas
        /// </summary>
        public void RedrawAllLayers()
        {
            if (Layers == null)
                return;

            // Each source's overlay is rebuilt in Layers order, then the whole map is redrawn once
            // more.
            foreach (var visual in Layers)
            {
                RedrawSource(visual);
            }

            Refresh(OverlayRefreshType.Redraw);
        }

        /// <summary>
        /// Redraw a single source
        /// </summary>
        public void RedrawSource(IMapVisual source)
        {
            // A source with no overlay is skipped, so this method only rebuilds overlays and never
            // adds a new source.
            if (!Overlays.Contains(source.Id))
                return;

            var overlay = (LayerOverlay) GetOverlay(source.Id);

            // The old overlay is closed, disposed and removed before its cache is dropped and a
            // replacement is created under the same Id.
            CloseOverlay(overlay);

            MapCache.RemoveCache(source);

            overlay = CreateLayerOverlay(source);            
            // A raster overlay goes back beneath the others, as when it was added.
            if (source is RasterSource)
                Overlays.Insert(0, source.Id, overlay);
            else
                Overlays.Add(source.Id, overlay);


            // A sectored source gets one layer per sector; any other vector source gets its
            // single feature layer, and a raster source its image layers.
            var vectorSource = source as VectorSource;
            if (vectorSource != null)
            {
                // The source is initialised again on every redraw, unlike AddSource, which
                // initialises only when the layer is missing.
                vectorSource.Initialise();
                var filterable = vectorSource as IFilterable;
                if (filterable != null && filterable.HasSectors)
                {
                    overlay.Layers.Clear();
                    filterable.Sectors.ToList().ForEach(s => AddSector(overlay, s));
                }
                else
                {
                    // The single feature layer is restyled from the source's zoom-level set and
                    // keyed by the source Id.
                    vectorSource.FeatureLayer.ZoomLevelSet = vectorSource.GetZoomLevelSet();
                    overlay.Layers.Add(vectorSource.Id, vectorSource.FeatureLayer);
                }
            }
            else if (source is RasterSource rasterSource)
            {
                rasterSource.Initialise();
                foreach (var nativeImageRasterLayer in rasterSource.NativeImageRasterLayers)
                {
                    overlay.Layers.Add(nativeImageRasterLayer);
                }
            }

            Refresh(overlay, OverlayRefreshType.Redraw);
        }
        

        /// <summary>
        /// An unknown id is a no-op.
        /// </summary>
        public void Refresh(string id)
        {
            var overlay = GetOverlay(id);
            if (overlay != null)
            {
                Refresh(overlay, OverlayRefreshType.Redraw);
            }
        }

        /// <summary>
        /// Adds the overlay back if ClearHighlighted removed it, then replaces its single layer.
        /// With no highlights the overlay stays empty but is still redrawn, so earlier highlights
        /// disappear from the map.
        /// </summary>
        public void RefreshHighlight()
        {
            if (!Overlays.Contains(HighlightOverlayId))
                Overlays.Add(HighlightOverlayId, _highlightOverlay);

            _highlightOverlay.Layers.Clear();

            if (HasHighlightedFeatures)
            {
                // A new in-memory layer is drawn in red over the highlight collection, with its
                // index built before it is added.
                var highlightedLayer = new InMemoryFeatureLayer(HighlightedFeatures.Columns, HighlightedFeatures)
                {
                    DrawingQuality = DrawingQuality.HighSpeed,
                    ZoomLevelSet = GetLayerStyle(GeoColors.Red)
                };

                highlightedLayer.BuildIndex();

                _highlightOverlay.Layers.Add(highlightedLayer);
                // Moved to the top so highlights draw above the selection, which RefreshSelection
                // also moves to the top.
                Overlays.MoveToTop(_highlightOverlay);
            }

            Refresh(_highlightOverlay, OverlayRefreshType.Redraw);
        }

        /// <summary>
        /// Highlights are dropped first, since they belong to the old selection. The selection
        /// overlay is removed and rebuilt, and re-added on top only when features exist, with its
        /// layer index built on a worker task. SelectionChanged fires in every case.
        /// </summary>
        public async Task RefreshSelection()
        {
            ClearHighlighted();
            RefreshHighlight();
            if (Overlays.Contains(SelectionOverlayId))
                Overlays.Remove(SelectionOverlayId);
            _selectionOverlay.Layers.Clear();
            if (HasSelectedFeatures)
            {
                var selectionLayer = new InMemoryFeatureLayer(SelectedFeatures.Columns, SelectedFeatures)
                {
                    DrawingQuality = DrawingQuality.HighSpeed,
                    ZoomLevelSet = GetLayerStyle(StyleHelper.GetColor(Settings.Default.SelectionColor).ToGeoColor())
                };
                await Task.Run(() => selectionLayer.BuildIndex());

                _selectionOverlay.Layers.Add(selectionLayer);
                Overlays.Add(SelectionOverlayId, _selectionOverlay);
                Overlays.MoveToTop(_selectionOverlay);
                Refresh(_selectionOverlay, OverlayRefreshType.Redraw);
            }
            
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(SelectedFeatures, ShowPopup));
            await Task.Run((Action) (() =>
            {
                // The table conversion and the first-feature message run on a worker task.
                // Assigning the table triggers MessageSelectedFeatureDatatable from there, and
                // SendSelectedFeature carries only the first feature.
                SelectedFeaturesDataTable = SelectedFeatures.ToDataTable(false);
                if (SelectedFeatures.Any())
                    MessageSelectedFeature(SelectedFeatures.First());
            }));
        }

        /// <summary>
        /// Ids are matched with SingleOrDefault, which throws if two sources share an Id. An
        /// unknown id returns with nothing changed.
        /// </summary>
        public void RefreshSource(string layerId)
        {
            var source = Layers.SingleOrDefault(x => x.Id == layerId);
            if (source == null)
                return;

            if (source is IFilterable filterable)
            {
                // Each sector's FeatureLayer is set to null before the redraw.
                if (filterable.HasSectors)
                    foreach (var sector in filterable.Sectors)
                        sector.FeatureLayer = null;
            }
            
            RedrawSource(source);
        }

        /// <summary>
        /// Redraws the source, then adjusts for the background overlay when it exists.
        /// </summary>
        public void RefreshSource(IDataSource source)
        {
            RedrawSource(source);

            // RedrawSource may have inserted a raster overlay at index 0. With the background
            // present, vector sources get Projection applied and MoveWMSToBottom is called.
            if(Overlays.Contains("WMSMapsOverlay"))
            {
              MapControlWmsHelper.ApplyProjectionToVectorSources(this, Projection); 
              MapControlWmsHelper.MoveWMSToBottom(this);
            }
        }

        /// <summary>
        /// Remove observing subscription for Layers' way of change
        /// </summary>
        public void RemoveLayersSubscriptions()
        {
            if (Layers == null) return;
            Layers.CollectionChanged -= SourceCollectionChanged;
            Layers.ItemsChanged -= SourceCollectionItemsChanged;
        }

        /// <summary>
        /// Removes every overlay, including the selection, highlight, marker and background ones.
        /// The redraw happens only once the control is loaded.
        /// </summary>
        public void Reset()
        {
            Overlays.Clear();
            RequestRefresh();
        }

        #region Select For Spitfire

        /// <summary>
        /// Returns the feature of the selection source nearest to the point, or null when position
        /// is null. It throws when there is no selection source, and that check runs before the
        /// null check on position. isRetry is set on the one retry after a SQL geometry error.
        /// </summary>
        public FeatureCollection Select(PointShape position, bool isRetry = false)
        {
            if (_selectionSource == null)
            {
                throw new CoreGenericException(
                    "Please select the parent layer instead of the sub-layer and try again.", Edition.Spitfire, null, true);
            }

            if ((position == null)) return null;
            var featureLayer = _selectionSource.FeatureLayer;
            // shouldClose records whether this call opened the layer. The finally block closes
            // only what was opened here and leaves a layer the caller had open as it was.
            bool shouldClose = !featureLayer.FeatureSource.IsOpen;

            // The projection converter is opened when the source has a projection. Nothing here
            // closes it again.
            if (featureLayer.FeatureSource.Projection != null && !featureLayer.FeatureSource.ProjectionConverter.IsOpen)
                featureLayer.FeatureSource.ProjectionConverter.Open();

            try
            {
                FeatureCollection featureCollection;

                if (shouldClose)
                    featureLayer.Open();

                var columns = featureLayer.QueryTools.GetColumns();
                // For a SQL Server source the geometry column is removed from the column list that
                // is passed to the query and stored with the result.
                switch (_selectionSource)
                {
                    case SQLServerVectorSource sqlServerVectorSource:
                        var geometryColumn = columns.FirstOrDefault(c => c.ColumnName == sqlServerVectorSource.GeometryColumnName);
                        if (geometryColumn != null)
                            columns.Remove(geometryColumn);
                        break;
                }

                featureCollection = new FeatureCollection(
                    GetNearestFeatureToPoint(featureLayer, position, columns.Select(f => f.ColumnName)), columns);

                return featureCollection;
            }
            catch(Exception ex)
            {
                // When the innermost exception carries the SQL geometry message, the whole select
                // runs once more from the start; any other failure, or the same one again, is
                // wrapped in CoreGenericException.
                if (IsSqlTypeGeometryException(ex) && !isRetry)
                    return Select(position, true);
                else
                throw new CoreGenericException(ex.Message, Edition.Spitfire, ex, false);
            }
            finally
            {
                if (shouldClose)
                    featureLayer.CloseWms();
            }
        }

        /// <summary>
        /// Gets the selected features(to SpitFire)
        /// </summary>
        /// <param name="position">The position.</param>
        /// <returns> The features</returns>
        private Collection<Feature> GetNearestFeatureToPoint(FeatureLayer featureLayer, PointShape position, IEnumerable<string> columnsNames)
        {
            // The search radius is the distance 20 screen pixels span at the current zoom. The
            // point goes to screen, then that pixel and the pixel 20 right and 20 down go back to
            // world, and their distance in metres bounds the query. Example: at 2 m per pixel the
            // diagonal is about 28.3 px, so about 57 m. At most one feature, the nearest within
            // that distance, is returned.
            var screenPosition = ToScreenCoordinate(position);
            var worldPosition = ToWorldCoordinate(new Point(screenPosition.X, screenPosition.Y));
            var worldPosition2 = ToWorldCoordinate(new Point(screenPosition.X + 20, screenPosition.Y + 20));
            var distance = worldPosition.GetDistanceTo(worldPosition2, GeographyUnit.Meter, DistanceUnit.Meter);
            return featureLayer.QueryTools.GetFeaturesNearestTo(position, GeographyUnit.Meter, 1, columnsNames, distance,
                DistanceUnit.Meter);
        }

        /// <summary>
        /// Queries the selection source once per tracked shape and adds each result to one
        /// collection. SelectMode chooses within or intersecting; any other mode leaves that
        /// shape's result null, so it adds nothing. An empty array returns an empty collection with
        /// null columns.
        /// </summary>
        public FeatureCollection Select(Feature[] shapeFeatures, bool isRetry = false)
        {
            if (_selectionSource == null)
            {
                throw new CoreGenericException(
                    "Please select the parent layer instead of the sub-layer and try again.", Edition.Spitfire, null, true);
            }

            FeatureCollection featureCollection = new FeatureCollection();

            foreach (var shapeFeature in shapeFeatures)
            {
                var featureLayer = _selectionSource.FeatureLayer;
                // The layer is opened and, in the finally block, closed again for each shape,
                // following the same shouldClose rule as the point overload.
                bool shouldClose = !featureLayer.FeatureSource.IsOpen;

                if (shouldClose)
                    featureLayer.Open();

                if (featureLayer.FeatureSource.Projection != null && !featureLayer.FeatureSource.ProjectionConverter.IsOpen)
                    featureLayer.FeatureSource.ProjectionConverter.Open();

                try
                {
                    // Columns are read on the first pass only, without the geometry column for SQL
                    // Server sources.
                    if (featureCollection.Columns == null)
                    {
                        var sqlServerVectorSource = _selectionSource as SQLServerVectorSource;

                        featureCollection.Columns = _selectionSource is SQLServerVectorSource ? new Collection<FeatureSourceColumn>(featureLayer.QueryTools.GetColumns()
                            .Where(c => c.ColumnName != sqlServerVectorSource.GeometryColumnName).ToList()) : featureLayer.QueryTools.GetColumns();
                    }

                    Collection<Feature> selectedFeatures = null;
                    switch (SelectMode)
                    {
                        case SelectMode.Inside:
                            selectedFeatures = featureLayer.QueryTools.GetFeaturesWithin(shapeFeature,
                                ReturningColumnsType.AllColumns);
                            break;
                        case SelectMode.Intersecting:
                            selectedFeatures = featureLayer.QueryTools.GetFeaturesIntersecting(shapeFeature,
                                ReturningColumnsType.AllColumns);
                            break;
                    }

                    if (selectedFeatures != null && selectedFeatures.Any())
                    {
                        // When the first Id parses as an integer, results are sorted by numeric
                        // Id, so 2 comes before 10. Otherwise the source order is kept.
                        bool isIdNumerical = Int32.TryParse(selectedFeatures[0].Id, out _);

                       
                        featureCollection.AddFeatures(!isIdNumerical
                            ? selectedFeatures
                            : selectedFeatures.OrderBy(f => Int32.Parse(f.Id)));
                    }
                }
                catch (Exception e)
                {
                    // A SQL geometry failure restarts the whole call once from the first shape
                    // with isRetry set, and results already gathered are dropped. Any other
                    // failure is wrapped.
                    if (IsSqlTypeGeometryException(e) && !isRetry)
                        return Select(shapeFeatures, true);
                        else
                    throw new CoreGenericException(e.Message, Edition.Spitfire, e, false);
                }
                finally
                {
                    if (shouldClose)
                        featureLayer.CloseWms();
                }
            }

            return featureCollection;
        }

        /// <summary>
        /// Walks to the innermost exception and looks for that exact message text. Only this match
        /// triggers the one retry in the Select overloads.
        /// </summary>
        private static bool IsSqlTypeGeometryException(Exception ex)
        {
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
            }
            return ex.Message.Contains("Not valid because of two overlapping edges in curve");
        }

        /// <summary>
        /// Selects the features inside the boundary feature nearest to the position
        /// </summary>
        /// <param name="position"></param>
        /// <param name="boundaryLayer"></param>
        /// <returns></returns>
        public FeatureCollection Select(PointShape position, FeatureLayer boundaryLayer, bool isRetry = false)  
        {
            // A missing boundary layer returns an empty collection, whereas the point overload
            // throws when there is no selection source.
            if (boundaryLayer == null)
            {
                return new FeatureCollection();
            }


            bool shouldClose = !boundaryLayer.FeatureSource.IsOpen;

            if (boundaryLayer.FeatureSource.Projection != null && !boundaryLayer.FeatureSource.ProjectionConverter.IsOpen)
                boundaryLayer.FeatureSource.ProjectionConverter.Open();

            try
            {
                if (shouldClose)
                    boundaryLayer.Open();

                // The single nearest boundary feature, in map units and without columns, since
                // only its shape is needed. It is passed to Select(Feature[]), so SelectMode
                // decides between inside and intersecting. No nearest feature gives an empty
                // result.
                var features = boundaryLayer.QueryTools.GetFeaturesNearestTo(position, MapUnit,
                    1, ReturningColumnsType.NoColumns);

                return Select(features.ToArray());
            }
            catch (Exception e)
            {
                if (IsSqlTypeGeometryException(e) && !isRetry)
                    return Select(position, boundaryLayer, true);
                else
                    throw new CoreGenericException(e.Message, Edition.Spitfire, e, false);
            }
            finally
            {
                if (shouldClose)
                    boundaryLayer.CloseWms();
            }
        }

        
        /// <summary>
        /// Clears the selection and selects the feature nearest the last click, with no message
        /// sent.
        /// </summary>
        public void SelectSingleClosestFeature()
        {
            SelectClosestFeature();
        }

        /// <summary>
        /// The extension chooses which column of the first selected feature is sent; for example,
        /// StopLocation sends its StopId value. The indexer throws for an extension missing from
        /// the dictionary.
        /// </summary>
        public void SelectSingleClosestFeature(SpitfireExtensions spitfireExtension)
        {
            SelectClosestFeature();

            var dictionary = new Dictionary<SpitfireExtensions, string>
            {
                {SpitfireExtensions.RoadNetwork, "RoadFeatureId"},
                {SpitfireExtensions.MPGenAssessment, "DestinationId"},
                {SpitfireExtensions.MPGenPbl, "OriginId"},
                {SpitfireExtensions.StopLocation, "StopId"}
            };

            // SelectedFeatures is already set when SelectClosestFeature returns, because
            // UpdateSelectedFeaturesAndRefresh assigns it before its first await. An empty
            // selection sends nothing, and a missing column throws.
            if (SelectedFeatures == null || !SelectedFeatures.Any()) return;
            if (!SelectedFeatures.First().ColumnValues.ContainsKey(dictionary[spitfireExtension]))
                throw new CoreGenericException(
                    "Problem on Loading details, please select your layer and select again.", Edition.Spitfire, null, false);

            var selectedId = SelectedFeatures.First().ColumnValues[dictionary[spitfireExtension]];

            KeyValuePair<SpitfireExtensions, string> pair =
                new KeyValuePair<SpitfireExtensions, string>(spitfireExtension, selectedId);
            AppMessager.Messenger.Send(
                new NotificationMessage<KeyValuePair<SpitfireExtensions, string>>(pair,
                    AppMessageCatalog.SendSelectedFeatureToSpitfireDatabaseTabViewModel));
        }

        #endregion Select For Spitfire

        /// <summary>
        /// Unlike the SelectedMapVisual path, this raises no HasSelectionLayer notification.
        /// </summary>
        public void SetSelectionSource(VectorSource vectorSource)
        {
            _selectionSource = vectorSource;
        }

        /// <summary>
        /// Acts only on the TurnBackground notification. The background is removed every time and
        /// added back only when enabled, so a repeated true rebuilds it.
        /// </summary>
        public void ToggleBackground(NotificationMessage<bool> obj)
        {
            if (obj.Notification == "TurnBackground")
            {
                ProjectionArgs.BackgroundEnabled = obj.Content;
                MapControlWmsHelper mapControlWmsHelper = new MapControlWmsHelper(this, Projection);
                mapControlWmsHelper.RemoveBackground();


                // Only the enabled case adds the background back; the disabled case leaves it
                // removed.
                if (ProjectionArgs.BackgroundEnabled)
                {
                    mapControlWmsHelper.AddBackground();
                }


                if (Overlays.Any())
                {
                    // Direction: turning on goes from Projection to the background projection, and
                    // turning off goes back.
                    ProjectionArgs projectionChangedArgs = ProjectionArgs.BackgroundEnabled
                        ? new ProjectionArgs(Projection, ProjectionDefinitions.WmsProjectionId)
                        : new ProjectionArgs(ProjectionDefinitions.WmsProjectionId, Projection);

                    mapControlWmsHelper.ApplyProjectionToVectorSources();

                    

                    // Example: at 1:10000 the extent measured in the background projection is
                    // 1:12000, so the ratio is 1.2 and the new scale is 12000. Turning off later
                    // uses 1/1.2, which brings 12000 back to 10000.
                    if(ProjectionArgs.BackgroundEnabled)
                    {
                        _estimatedWMSMissmatchScale = GetMissmatchScaleWMS(projectionChangedArgs);
                    }
                    else
                    {
                        _estimatedWMSMissmatchScale = 1 / _estimatedWMSMissmatchScale;
                    }

                    // The centre is taken from the extent before zooming, projected the same way
                    // as the layers.
                    PointShape newCenterPoint = CurrentExtent.Project(projectionChangedArgs).GetCenterPoint();
                    double newScale = _estimatedWMSMissmatchScale * CurrentScale;
                     
                    ChangeScaleOfNearestZoomLevel(newScale);
                    ZoomTo(newCenterPoint, newScale);
                    mapControlWmsHelper.ProjectSelectionAndHighlight(projectionChangedArgs);

                    // Rebuilds the interaction setup with the stored pair. When that previous mode
                    // was not Normal, tracked shapes are cleared as well.
                    ChangeInteractionMode(_interactionMode, _oldIInteractionMode); 
                }

               
            }
        }

        /// <summary>
        /// Projects the current extent and computes the scale it would have at the control's actual
        /// size and 96 DPI, then divides by the current scale.
        /// </summary>
        private double GetMissmatchScaleWMS(ProjectionArgs args)
        {
            var drawingExtent = CurrentExtent.Project(args);
            var wmsScale = MapUtil.GetScale(MapUnit, drawingExtent, ActualWidth, ActualHeight, 96);

            
            return wmsScale / CurrentScale;
        }



        #region Update methods   

        /// <summary>
        /// Rebuilds DrawnFeatures from the edit layer if it has shapes, otherwise from the markers;
        /// edit shapes take precedence. Each feature gets a 1-based Id and index column, so the
        /// third shape becomes Id "3" with IndexColumnName:3.
        /// </summary>
        public void UpdateDrawnFeatures()
        {
            DrawnFeatures.Clear();
            if (EditOverlay.EditShapesLayer.InternalFeatures.Any())
            {
                DrawnFeatures.Columns = new Collection<FeatureSourceColumn>
                {
                    new FeatureSourceColumn(Settings.Default.IndexColumnName, "System.Integer", 8)
                };

                int i = 0;
                foreach (Feature feature in EditOverlay.EditShapesLayer.InternalFeatures)
                {
                    i++;
                    DrawnFeatures.Add(
                        new Feature(feature.GetWellKnownBinary(),
                            i.ToString(CultureInfo.InvariantCulture),
                            new List<string>
                            {
                                Settings.Default.IndexColumnName + ":" +
                                i.ToString(CultureInfo.InvariantCulture),
                            }));
                }
            }
            else if (SimpleMarkerOverlay != null && SimpleMarkerOverlay.Markers.Any())
            {
                DrawnFeatures.Columns = new Collection<FeatureSourceColumn>
                {
                    new FeatureSourceColumn(Settings.Default.IndexColumnName, "System.Integer", 8),
                    new FeatureSourceColumn("Label", "System.String", 50)
                };

                int i = 0;
                foreach (var marker in SimpleMarkerOverlay.Markers.ToList())
                {
                    i++;
                    // A marker without content is skipped but still uses up its number, so markers
                    // 1 and 3 can be present without a 2.
                    if (marker.Content == null) continue;
                    // The label is read from the first child of the content grid, the TextBox that
                    // ConvertToMarkupPoint places there.
                    DrawnFeatures.Add(
                        new Feature(marker.Position.X, marker.Position.Y, i.ToString(CultureInfo.InvariantCulture),
                            new List<string>
                            {
                                Settings.Default.IndexColumnName + ":" + i.ToString(CultureInfo.InvariantCulture),
                                "Label:" + ((TextBox) ((Grid) marker.Content).Children[0]).Text
                            }));
                }
            }

            // The collection instance has not changed, so these notifications are raised by hand
            // to make bindings re-read it.
            RaisePropertyChanged(nameof(DrawnFeatures));
            RaisePropertyChanged(nameof(HasDrawnFeatures));
        }

        /// <summary>
        /// Full rebuild. Every overlay is removed first, including the selection, highlight, marker
        /// and background ones.
        /// </summary>
        public void UpdateLayers()
        {
            Overlays.Clear();

            // With no collection the map is simply left empty.
            if (Layers == null) return;

            foreach (var visual in Layers)
            {
                AddSource(visual);
            }


            // The handlers are detached before being attached, so repeated calls on the same
            // collection never handle an event twice.
            RemoveLayersSubscriptions();
            Layers.CollectionChanged += SourceCollectionChanged;
            Layers.ItemsChanged += SourceCollectionItemsChanged;

            // Zoom only if the extent is actually set.            
            MapTools.ScaleLine.IsEnabled = true;
            if (Layers?.CurrentExtent == null) return;
            CurrentExtent = Layers.CurrentExtent;
            Refresh(OverlayRefreshType.Redraw);
        }
        /// <summary>
        /// The marker overlay follows the edit overlay's visibility when it exists.
        /// </summary>
        public void VisibilityDrawing(bool isChecked)
        {
            EditOverlay.IsVisible = isChecked;
            Refresh(EditOverlay, OverlayRefreshType.Redraw);
            if (!Overlays.Contains(MarkerOverlayId))
                return;
            Overlays[MarkerOverlayId].IsVisible = EditOverlay.IsVisible;
            Refresh(Overlays[MarkerOverlayId], OverlayRefreshType.Redraw);
        }
        /// <summary>
        /// The extent is applied only once the control is loaded. RequestRefresh runs in every case
        /// and itself does nothing before load.
        /// </summary>
        public void ZoomToExtent(RectangleShape extent)
        {
            if (extent != null && IsLoaded)
            {
                CurrentExtent = extent;
            }
            RequestRefresh();
        }

        /// <summary>
        /// The union of the selected bounding boxes is fitted to the control's width and height
        /// with GetDrawingExtent before zooming.
        /// </summary>
        public void ZoomToSelection()
        {
            if (SelectedFeatures.Count < 1)
            {
                return;
            }

            Collection<BaseShape> boundingBoxes = new Collection<BaseShape>();
            foreach (var feature in SelectedFeatures)
            {
                boundingBoxes.Add(feature.GetBoundingBox());
            }
            var envelope = MapUtil.GetBoundingBoxOfItems(boundingBoxes);
            var drawingExtent = MapUtil.GetDrawingExtent(envelope, (float)ActualWidth, (float)ActualHeight);
            ZoomToExtent(drawingExtent);
        }

        #endregion Update methods

        #region Raise property changed

        /// <summary>
        /// The twenty levels in order. ChangeScaleOfNearestZoomLevel breaks ties by this order, and
        /// an override changes the set it searches.
        /// </summary>
        protected virtual List<ZoomLevel> GetAllZoomLevels()
        {
            return new List<ZoomLevel>
            {
                ZoomLevelSet.ZoomLevel01,
                ZoomLevelSet.ZoomLevel02,
                ZoomLevelSet.ZoomLevel03,
                ZoomLevelSet.ZoomLevel04,
                ZoomLevelSet.ZoomLevel05,
                ZoomLevelSet.ZoomLevel06,
                ZoomLevelSet.ZoomLevel07,
                ZoomLevelSet.ZoomLevel08,
                ZoomLevelSet.ZoomLevel09,
                ZoomLevelSet.ZoomLevel10,
                ZoomLevelSet.ZoomLevel11,
                ZoomLevelSet.ZoomLevel12,
                ZoomLevelSet.ZoomLevel13,
                ZoomLevelSet.ZoomLevel14,
                ZoomLevelSet.ZoomLevel15,
                ZoomLevelSet.ZoomLevel16,
                ZoomLevelSet.ZoomLevel17,
                ZoomLevelSet.ZoomLevel18,
                ZoomLevelSet.ZoomLevel19,
                ZoomLevelSet.ZoomLevel20
            };
        }

        /// <summary>
        /// The handler is copied to a local first, so a subscriber detaching between the check and
        /// the call cannot cause a null call.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Raise property changed

        #region private

        /// <summary>
        /// Drops cached tiles and initialises the source only if it has not been yet. Vector
        /// overlays are added on top and raster overlays at index 0, beneath everything. Any other
        /// source type adds nothing and returns null.
        /// </summary>
        private LayerOverlay AddSource(IDataSource source)
        {
            LayerOverlay layerOverlay = null;
            MapCache.RemoveCache(source);

            switch (source)
            {
                case VectorSource vectorSource:
                {
                    if(vectorSource.FeatureLayer == null)
                        vectorSource.Initialise();

                    var vectorLayerOverlay = layerOverlay = CreateLayerOverlay(vectorSource);

                        // A sectored source has its overlay added first, then one layer per
                        // sector. An unsectored source gets its single feature layer and a tile
                        // type taken from IsTiling.
                        if (vectorSource is IFilterable filterable && filterable.HasSectors)
                        {
                            Overlays.Add(vectorSource.Id, vectorLayerOverlay);
                            foreach (var sector in filterable.Sectors)
                            {
                                AddSector(vectorLayerOverlay, sector);
                            }
                        }
                        else
                        {
                            vectorSource.FeatureLayer.ZoomLevelSet = vectorSource.GetZoomLevelSet();
                            vectorLayerOverlay.Layers.Add(vectorSource.Id, vectorSource.FeatureLayer);
                            vectorLayerOverlay.TileType = vectorSource.IsTiling
                                ? TileType.SingleTile
                                : TileType.MultiTile;

                            Overlays.Add(vectorSource.Id, vectorLayerOverlay);
                            // Every unsectored vector source added becomes the selection source,
                            // so the last one added wins.
                            _selectionSource = vectorSource;
                        }

                    break;
                }
                case RasterSource rasterSource:
                {
                    if (rasterSource.NativeImageRasterLayers == null)
                        rasterSource.Initialise();

                    var rasterLayerOverlay = layerOverlay = CreateLayerOverlay(rasterSource);
                    foreach (var nativeImageRasterLayer in rasterSource.NativeImageRasterLayers)
                    {
                        rasterLayerOverlay.Layers.Add(nativeImageRasterLayer);
                    }

                    Overlays.Insert(0, rasterSource.Id, rasterLayerOverlay);
                    break;
                }

                
            }

            return layerOverlay;
        }

        /// <summary>
        /// Single and Boundary both track a single point; SelectFeatures tells them apart
        /// afterwards.
        /// </summary>
        private void ChangeTrackShape(SelectShape shape)
        {
            switch (shape)
            {
                case SelectShape.Rectangle:
                    TrackOverlay.TrackMode = TrackMode.Rectangle;
                    break;
                case SelectShape.Polygon:
                    TrackOverlay.TrackMode = TrackMode.Polygon;
                    break;
                case SelectShape.Polyline:
                    TrackOverlay.TrackMode = TrackMode.Line;
                    break;
                case SelectShape.Circle:
                    TrackOverlay.TrackMode = TrackMode.Circle;
                    break;
                case SelectShape.Ellipse:
                    TrackOverlay.TrackMode = TrackMode.Ellipse;
                    break;
                case SelectShape.Single:
                case SelectShape.Boundary:
                    TrackOverlay.TrackMode = TrackMode.Point;
                    break;
            }

            // Reads the property rather than the argument. Any shape other than Single turns the
            // popup off.
            if (SelectShape != SelectShape.Single)
            {
                ShowPopup = false;
            }
        }

        /// <summary>
        /// A Point track later becomes a labelled marker in OnDragEnded rather than an edit shape.
        /// A shape not listed leaves TrackMode unchanged.
        /// </summary>
        private void ChangeTrackShape(DrawShape shape)
        {
            switch (shape)
            {
                case DrawShape.Rectangle:
                    TrackOverlay.TrackMode = TrackMode.Rectangle;
                    break;
                case DrawShape.Polygon:
                    TrackOverlay.TrackMode = TrackMode.Polygon;
                    break;
                case DrawShape.Polyline:
                    TrackOverlay.TrackMode = TrackMode.Line;
                    break;
                case DrawShape.Circle:
                    TrackOverlay.TrackMode = TrackMode.Circle;
                    break;
                case DrawShape.Ellipse:
                    TrackOverlay.TrackMode = TrackMode.Ellipse;
                    break;
                case DrawShape.Point:
                    TrackOverlay.TrackMode = TrackMode.Point;
                    break;
            }
        }

        /// <summary>
        /// No point option exists for measuring. A shape not listed leaves TrackMode unchanged.
        /// </summary>
        private void ChangeTrackShape(MeasureShape shape)
        {
            switch (shape)
            {
                case MeasureShape.Rectangle:
                    TrackOverlay.TrackMode = TrackMode.Rectangle;
                    break;
                case MeasureShape.Polygon:
                    TrackOverlay.TrackMode = TrackMode.Polygon;
                    break;
                case MeasureShape.Polyline:
                    TrackOverlay.TrackMode = TrackMode.Line;
                    break;
                case MeasureShape.Circle:
                    TrackOverlay.TrackMode = TrackMode.Circle;
                    break;
                case MeasureShape.Ellipse:
                    TrackOverlay.TrackMode = TrackMode.Ellipse;
                    break;
            }
        }

        private void ChangeViewMode(ViewMode viewMode)
        {
            SetValue(ViewModeProperty, viewMode);
        }

        private void ChangeViewModeCommandExecute(ViewMode viewMode)
        {
            ChangeViewMode(viewMode);
        }

        /// <summary>
        /// Removes stack entries whose layer or sector is not strictly between 0 and 100 percent.
        /// Example: a layer at 100, or reset to 0, drops out, while one at 40 stays.
        /// </summary>
        private void CleanupDrawingStack()
        {
            var drawingIds =
                Layers.Where(l => l.DrawingProgress > 0 && l.DrawingProgress < 100).Select(l => l.Id).ToList();
            foreach (var filterable in Layers.Where(l => (l) is IFilterable).OfType<IFilterable>())
            {
                drawingIds.AddRange(filterable.Sectors.Where(s => s.DrawingProgress > 0 && s.DrawingProgress < 100)
                    .Select(s => s.Id));
            }

            // Ids are checked against both the sources and every sector of filterable sources.
            DrawingStack.Where(id => !drawingIds.Contains(id)).ToList().ForEach(id => DrawingStack.Remove(id));
        }

        private void ClearDrawingCommandExecute()
        {
            ClearDrawing();
        }

        /// <summary>
        /// Every plain NotificationMessage reaches each handler registered for that type, so each
        /// handler first checks its own notification string.
        /// </summary>
        private void ClearDrawnAndSelectedFeatures(NotificationMessage notificationMessage)
        {
            if (notificationMessage.Notification != AppMessageCatalog.MapControlClearDrawnAndSelectedFeatures)
                return;
            ClearDrawing();
            ClearSelection();
        }

        private void ClearDrawnFeatures(NotificationMessage notificationMessage)
        {
            if (notificationMessage.Notification != AppMessageCatalog.MapControlClearDrawnFeatures)
                return;
            ClearDrawing();
        }

        private void ClearMeasurementCommandExecute()
        {
            ClearMeasurement();
        }

        /// <summary>
        /// Unlike ClearSelection alone, the command also tells other listeners that the selection
        /// was cleared.
        /// </summary>
        private void ClearSelectionCommandExecute()
        {
            ClearSelection();
            AppMessager.Messenger.Send(new NotificationMessage(AppMessageCatalog.ClearSelectedFeatures));
        }

        /// <summary>
        /// The overlay is closed and disposed before it leaves the collection.
        /// </summary>
        private void CloseOverlay(Overlay overlay)
        {
            overlay.Close();
            overlay.Dispose();
            Overlays.Remove(overlay);
        }

        /// <summary>
        /// Editing a marker label rebuilds DrawnFeatures so the Label column follows the text.
        /// </summary>
        private void ContentTextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateDrawnFeatures();
        }

        /// <summary>
        /// Adds a draggable marker at the last click with an editable label. When this method
        /// creates the marker overlay, drag and draw events are hooked to UpdateDrawnFeatures, as
        /// in InitiateMarker.
        /// </summary>
        private void ConvertToMarkupPoint()
        {
            SimpleMarkerOverlay simpleMarkerOverlay;
            if (!Overlays.Contains(MarkerOverlayId))
            {
                simpleMarkerOverlay = new SimpleMarkerOverlay
                {
                    DragMode = MarkerDragMode.DragMarker
                };
                simpleMarkerOverlay.MarkerDragged += (s, args) => { UpdateDrawnFeatures(); };
                simpleMarkerOverlay.Drawing += (s, args) => { UpdateDrawnFeatures(); };
                Overlays.Add(MarkerOverlayId, simpleMarkerOverlay);
            }

            simpleMarkerOverlay = (SimpleMarkerOverlay) Overlays[MarkerOverlayId];
            Marker marker = new Marker(LastMouseClickPosition)
            {
                ImageSource = new BitmapImage(new Uri("..\\..\\Resources\\Images\\Icons\\point_16.png", UriKind.RelativeOrAbsolute)),
                YOffset = 0,
                XOffset = 0
            };

            // The grid sits 30 units above the marker. It holds the label TextBox as its first
            // child, which UpdateDrawnFeatures reads, and a small triangle below it.
            var grid = new Grid
            {
                Height = 25,
                Margin = new Thickness(0, -30, 0, 0),
                VerticalAlignment = VerticalAlignment.Top,
                Effect = new DropShadowEffect
                {
                    BlurRadius = 5,
                    ShadowDepth = 1
                }
            };

            var content = new TextBox
            {
                BorderThickness = new Thickness(0),
                Background = Brushes.White,
                Foreground = Brushes.Black,
                Text = "label",
                VerticalAlignment = VerticalAlignment.Stretch,
                Margin = new Thickness(0, 0, 0, 5),
                FontSize = 10,
                MinHeight = 0,
                Padding = new Thickness(1),
                Height = 20,
                MinWidth = 20,
                MaxLength = 50,
                Focusable = true
            };

            var polygon = new Polygon
            {
                Points = PointCollection.Parse("0,0 3,5 6,0"),
                Fill = Brushes.White,
                VerticalAlignment = VerticalAlignment.Bottom,
                Margin = new Thickness(10, 0, 0, 0)
            };

            grid.Children.Add(content);
            grid.Children.Add(polygon);

            // Focus is given once the box loads, so typing goes straight into the new label.
            content.Loaded += (sender, args) =>
            {
                var thisContent = sender as TextBox;
                thisContent.Focus();
            };

            // Text changes rebuild DrawnFeatures, and the handler is attached exactly once.
            content.TextChanged -= ContentTextChanged;
            content.TextChanged += ContentTextChanged;
            marker.Content = grid;
            simpleMarkerOverlay.Markers.Add(marker);
            Refresh(Overlays[MarkerOverlayId], OverlayRefreshType.Redraw);
        }

        /// <summary>
        /// Removing before adding means a second call on the same overlay never doubles the
        /// progress or drawn handlers.
        /// </summary>
        private void CoupleOverlay(TileOverlay overlay)
        {
            overlay.DrawTilesProgressChanged -= OverlayDrawTilesProgressChanged;
            overlay.DrawTilesProgressChanged += OverlayDrawTilesProgressChanged;
            overlay.Drawn -= Overlay_Drawn;
            overlay.Drawn += Overlay_Drawn;
        }

        /// <summary>
        /// Replies with the last world click position, which may be null if no click has happened
        /// yet.
        /// </summary>
        private void GetMouseLastClickedPosition(NotificationMessage obj)
        {
            if (obj.Notification != AppMessageCatalog.GetLastClickedMousePosition)
                return;
            AppMessager.Messenger.Send(new NotificationMessage<PointShape>(LastMouseClickPosition,
                AppMessageCatalog.SendMousePositionFromMapControl));
        }

        private Overlay GetOverlay(string key)
        {
            return Overlays.Contains(key) ? Overlays[key] : null;
        }

        private void GoToDrawingMode(NotificationMessage notificationMessage)
        {
            if (notificationMessage.Notification !=
                AppMessageCatalog.MapControlGoToDrawingModeAndCopySelectedToDrawingArea)
                return;
            ActivateDrawingMode();
        }

        /// <summary>
        /// Rows are DataRowViews of the selection table. Their index-column value is matched
        /// against feature Ids in HighlightFeatures. Remove drops one occurrence per deselected
        /// row.
        /// </summary>
        private void HighlightFeaturesCommandExecute(System.Windows.Controls.SelectionChangedEventArgs args)
        {
            foreach (var removedItem in
                args.RemovedItems.Cast<object>().Select(item => ((DataRowView) item).Row))
            {
                _highlightedFeatureIds
                    .Remove(removedItem[Settings.Default.IndexColumnName].ToString());
            }

            // Rows with an empty index value are never added.
            var addedItems = args.AddedItems.Cast<object>().Select(item => ((DataRowView) item).Row)
                .Where(row => row[Settings.Default.IndexColumnName].ToString() != "");
            foreach (var addedItem in addedItems)
            {
                _highlightedFeatureIds.Add(addedItem[Settings.Default.IndexColumnName].ToString());
            }

            HighlightFeatures(_highlightedFeatureIds);
        }

        /// <summary>
        /// Creates the marker overlay on first use, with drag and draw hooked to
        /// UpdateDrawnFeatures, and returns it.
        /// </summary>
        private SimpleMarkerOverlay InitiateMarker()
        {
            if (!Overlays.Contains(MarkerOverlayId))
            {
                SimpleMarkerOverlay simpleMarkerOverlay = new SimpleMarkerOverlay
                {
                    DragMode = MarkerDragMode.DragMarker
                };
                simpleMarkerOverlay.MarkerDragged += (s, args) => { UpdateDrawnFeatures(); };
                simpleMarkerOverlay.Drawing += (s, args) => { UpdateDrawnFeatures(); };
                Overlays.Add(MarkerOverlayId, simpleMarkerOverlay);
            }

            return (SimpleMarkerOverlay) Overlays[MarkerOverlayId];
        }

        /// <summary>
        /// Runs first in the parameterless constructor. It disables the pan-zoom bar and scale
        /// line, which OnLoaded and UpdateLayers turn back on.
        /// </summary>
        private void Initiates()
        {
            MapTools.PanZoomBar.IsEnabled = false;
            MapTools.ScaleLine.IsEnabled = false;

            NorthArrow = new MapElement.NorthArrow(this);

            SelectedFeatures = new FeatureCollection();
            HighlightedFeatures = new FeatureCollection();
            DrawnFeatures = new FeatureCollection();
            DrawingStack = new ObservableCollection<string>();
            SelectedLayers = new ObservableCollection<Layer>();
            MapUnit = GeographyUnit.Meter;
            Cursor = Cursors.ScrollAll;
            // Selection and highlight overlays are created here but are placed in Overlays only
            // when there is something to show.
            _selectionOverlay = new LayerOverlay
            {ImageFormat = RasterTileFormat.Png, TileType = TileType.MultiTile};
            _highlightOverlay = new LayerOverlay
            { ImageFormat = RasterTileFormat.Png, TileType = TileType.MultiTile };

            Loaded += OnLoaded;
            // While the view is Interactive, each extent change is written to
            // Layers.CurrentExtent, which UpdateLayers and OnLoaded read back.
            CurrentExtentChanged += (s, e) =>
            {

                if (Layers != null && ViewMode == ViewMode.Interactive)
                    Layers.CurrentExtent = e.NewExtent;
            };
            DrawingStack.CollectionChanged += (s, e) => { RaisePropertyChanged("IsDrawing"); };
        }

        /// <summary>
        /// Acts only in Select mode. Ctrl+D clears the selection. Ctrl alone shows the add cursor
        /// and Alt the remove cursor, matching SelectFeatures, where Ctrl merges and Alt deselects.
        /// </summary>
        private void MainWindowOnKeyDown(object sender, KeyEventArgs e)
        {
            if (InteractionMode == InteractionMode.Select)
            {
                // The modifier test is an exact match, so Ctrl with Shift held as well changes
                // nothing.
                if (Keyboard.Modifiers == ModifierKeys.Control)
                {
                    if (e.Key == Key.D)
                    {
                        ClearSelection();
                        return;
                    }
                    Cursor = Core.Map.Resources.MapEmbeddedResources.CrossPlus;
                }
                else if (Keyboard.Modifiers == ModifierKeys.Alt)
                {
                    Cursor = Core.Map.Resources.MapEmbeddedResources.CrossMinus;
                }
            }
        }

        /// <summary>
        /// Any key release in Select mode restores the plain cross cursor.
        /// </summary>
        private void MainWindowOnKeyUp(object sender, KeyEventArgs e)
        {
            if (InteractionMode == InteractionMode.Select)
            {
                Cursor = Core.Map.Resources.MapEmbeddedResources.Cross;
            }
        }

        /// <summary>
        /// Sends the first selected feature to listeners.
        /// </summary>
        private static void MessageSelectedFeature(Feature feature)
        {
            AppMessager.Messenger.Send(new NotificationMessage<Feature>(feature,
                AppMessageCatalog.SendSelectedFeature));
        }

        /// <summary>
        /// Sends the full table, then a Property/Value table made from the first row, paired with
        /// the source Id. Example: columns Name and Type with a first row of A and B give the rows
        /// (Name, A) and (Type, B).
        /// </summary>
        private void MessageSelectedFeatureDatatable()
        {
            if (_selectedFeatures != null && _selectedFeatures.Count > 0 && SelectedFeaturesDataTable.Rows.Count > 0)
            {
                DataTable dataTableProperties = new DataTable();
                dataTableProperties.Columns.Add("Property", typeof(string));
                dataTableProperties.Columns.Add("Value", typeof(string));
                var row = SelectedFeaturesDataTable.Rows[0];
                foreach (DataColumn column in SelectedFeaturesDataTable.Columns)
                {
                    dataTableProperties.Rows.Add(new object[] { column.ColumnName, row[column.ColumnName].ToString() });
                }

                AppMessager.Messenger.Send(new NotificationMessage<DataTable>(SelectedFeaturesDataTable,
                    AppMessageCatalog.SendSelectedFeaturesDatatable));

                Pair<string, DataTable> pair = new Pair<string, DataTable>(_selectionOverlaySourceId,
                    dataTableProperties);
                AppMessager.Messenger.Send(new NotificationMessage<Pair<string, DataTable>>(pair,
                    AppMessageCatalog.SendSelectedFeatureDatatable));
            }
        }

        /// <summary>
        /// newIndex is a position in Layers.
        /// </summary>
        private void MoveSource(IMapVisual source, int newIndex)
        {
            // One is added when the background overlay exists. Example: Layers index 2 becomes
            // Overlays index 3. The background is then moved to the bottom, the map redrawn and
            // the working set re-evaluated.
            int overlayNewIndex = newIndex;
            if (Overlays.Contains("WMSMapsOverlay"))
            {
                overlayNewIndex++;
            }

            Overlays.MoveTo(Overlays.IndexOf(Overlays[source.Id]), overlayNewIndex);

            MapControlWmsHelper.MoveWMSToBottom(this);

            Refresh(OverlayRefreshType.Redraw);

            Memory.ReEvaluateWorkingSet();
        }

        /// <summary>
        /// Handles every finished track. The tracked shapes are copied before the track layer can
        /// be cleared.
        /// </summary>
        private async void OnDragEnded(object sender, TrackEndedTrackInteractiveOverlayEventArgs e)
        {
            var features = TrackOverlay.TrackShapeLayer.InternalFeatures.ToArray();
            if (!features.Any()) return;

            // Only Measure keeps its tracked shape on screen, with its readout.
            if (InteractionMode != InteractionMode.Measure)
                TrackOverlay.TrackShapeLayer.InternalFeatures.Clear();
            try
            {
                switch (InteractionMode)
                {
                    // C# tries cases in order, so without a selection layer a Select track falls
                    // into this group and is discarded before the plain Select case.
                    case InteractionMode.Select when !HasSelectionLayer:
                    case InteractionMode.Normal:
                    case InteractionMode.Measure:
                    case InteractionMode.Print:
                        break;
                    case InteractionMode.Select:
                    {
                            // Input is blocked and the wait cursor shown until SelectFeatures
                            // completes. Both are restored in the finally block, even on failure.
                            IsManipulationEnabled = false;
                            Mouse.OverrideCursor = Cursors.Wait;
                        try
                        {
                            await SelectFeatures(features);
                        }
                        finally
                        {
                            Mouse.OverrideCursor = null;
                            IsManipulationEnabled = true;
                        }
                        break;
                    }
                    case InteractionMode.Draw:
                    {
                        // With an empty edit layer a new EditOverlay is created, whose Drawing
                        // event rebuilds DrawnFeatures.
                        if (!EditOverlay.EditShapesLayer.InternalFeatures.Any())
                        {
                            EditOverlay = new Core.Map.Overlays.EditOverlay();
                            EditOverlay.Drawing += (s, args) => { UpdateDrawnFeatures(); };
                        }
                        // A point draw becomes a labelled marker. Other shapes go into the edit
                        // layer, and control points are recalculated and both overlays redrawn
                        // after each shape.
                        if (DrawShape == DrawShape.Point)
                        {
                            ConvertToMarkupPoint();
                        }
                        else
                        {
                            foreach (var feature in features)
                            {
                                EditOverlay.EditShapesLayer.InternalFeatures.Add(feature);
                                EditOverlay.CalculateAllControlPoints();
                                Refresh(new Overlay[] {EditOverlay, TrackOverlay}, OverlayRefreshType.Redraw);
                            }
                        }
                        break;
                    }
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            finally
            {
                // Sent in every case, including failures, after the track is handled.
                AppMessager.Messenger.Send(new NotificationMessage(AppMessageCatalog.InvalidateRequerySuggested));
            }
        }

        /// <summary>
        /// Static views show the north arrow and scale line without the pan-zoom bar. Interactive
        /// views show the bar and restore Layers.CurrentExtent, falling back to the full Extent.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            MapTools.Logo.Visibility = Visibility.Collapsed;
            if (ViewMode == ViewMode.Static)
            {
                MapTools.PanZoomBar.IsEnabled = false;
                NorthArrow.IsVisible = true;
                MapTools.ScaleLine.IsEnabled = true;
            }
            else
            {
                MapTools.PanZoomBar.IsEnabled = true;
                NorthArrow.IsVisible = false;
                if (Layers != null)
                {
                    CurrentExtent = Layers.CurrentExtent ?? Layers.Extent;
                }
            }

            // When a zoom-level item is selected in settings, the custom scales replace the zoom
            // levels before the first refresh.
            if (Core.Contract.DefaultSettings.Settings.ScaleSettings.SelectedZoomLevelItem != null)
                UpdateZoomStep(Core.Contract.DefaultSettings.Settings.ScaleSettings.Scales);

            Refresh();
        }

        private void OnMeasurementChanged(object sender, MeasurementChangedEventArgs args)
        {
            MeasurementAmount = args.ToMetricString(false);
        }

        /// <summary>
        /// Runs when an overlay finishes drawing. Stale entries are cleaned up and this overlay's
        /// name removed. Progress is reset to 0 on the matching source, or, when the name matches a
        /// sector Id, on all sectors of that parent and on the parent itself.
        /// </summary>
        private void Overlay_Drawn(object sender, DrawnOverlayEventArgs e)
        {
            CleanupDrawingStack();
            TileOverlay tileOverlay = sender as TileOverlay;
            if (tileOverlay == null) return;
            var overlayName = tileOverlay.Name;

            if (DrawingStack.Contains(overlayName))
                DrawingStack.Remove(tileOverlay.Name);
            if (Layers.Any(l => l.Id == overlayName))
            {
                Layers.First(l => l.Id == overlayName).DrawingProgress = 0;
                return;
            }

            foreach (var filterable in Layers.Where(l => (l) is IFilterable))
            {
                if (((IFilterable)filterable).Sectors.All(s => s.Id != tileOverlay.Name)) continue;
                foreach (var sector in ((IFilterable)filterable).Sectors)
                {
                    sector.DrawingProgress = 0;
                }
                filterable.DrawingProgress = 0;
                break;
            }
        }

        /// <summary>
        /// Names are matched against source Ids first, then sector Ids. A matching source gets the
        /// percentage directly.
        /// </summary>
        private void OverlayDrawTilesProgressChanged(object sender, DrawTilesProgressChangedTileOverlayEventArgs e)
        {
            if (Layers == null)
                return;
            var overlayName = ((TileOverlay)sender).Name;
            if (!DrawingStack.Contains(overlayName))
                DrawingStack.Add(overlayName);
            if (Layers.Any(l => l.Id == overlayName))
            {
                Layers.First(l => l.Id == overlayName).DrawingProgress = e.ProgressPercentage;
                return;
            }
            foreach (var filterable in Layers.Where(l => (l) is IFilterable))
            {
                // For a sector the percentage goes to that sector while its parent is held at 0.
                if (((IFilterable)filterable).Sectors.All(s => s.Id != overlayName)) continue;
                ((IFilterable)filterable).Sectors.First(s => s.Id == overlayName).DrawingProgress =
                    e.ProgressPercentage;
                filterable.DrawingProgress = 0;
                break;
            }
        }


        /// <summary>
        /// Redraws the named source's overlay only when that Id is in Layers.
        /// </summary>
        private void RefreshActiveOverlay(NotificationMessage<string> notificationMessage)
        {
            if (notificationMessage.Notification != AppMessageCatalog.MapControlRefreshActiveLayer)
                return;

            if(Layers.Any(x => x.Id == notificationMessage.Content))
                Refresh(notificationMessage.Content);
        }

        /// <summary>
        /// Assigning Select and then the previous mode runs ChangeInteractionMode twice, since the
        /// setter has no equality check. The track overlay and its handlers are rebuilt, tracked
        /// shapes are cleared, and the mode is broadcast twice.
        /// </summary>
        private void RefreshMap(NotificationMessage obj)
        {
            if (obj.Notification != AppMessageCatalog.RefreshMapControl) return;
            var priInteractionMode = InteractionMode;
            InteractionMode = InteractionMode.Select;
            InteractionMode = priInteractionMode;
        }

        /// <summary>
        /// Builds a one-feature collection whose columns are named after the feature's column keys,
        /// then adds it to the selection. It shares the SelectSingleClosestFeature notification
        /// string with two other handlers, which are registered for different message types.
        /// </summary>
        private void RefreshSelectedStopFeature(NotificationMessage<Feature> obj)
        {
            if (obj.Notification != AppMessageCatalog.SelectSingleClosestFeature)
                return;
            var feature = obj.Content;
            var newFeatures = new Collection<Feature>
            {
                feature
            };
            var featureCollection = new FeatureCollection(newFeatures, null);
            featureCollection.Columns = new Collection<FeatureSourceColumn>();
            foreach (var columnValue in feature.ColumnValues)
            {
                featureCollection.Columns.Add(new FeatureSourceColumn(columnValue.Key));
            }

            UpdateSelectedFeaturesAndRefresh(featureCollection);
        }

        /// <summary>
        /// After an add, a lone source zooms to its own extent. With a single overlay and a stored
        /// extent, the map zooms there. Otherwise only the new overlay is redrawn.
        /// </summary>
        private void RefreshZoom(IMapVisual source, Overlay overlay)
        {
            if (Layers.Count == 1)
            {
                ZoomToExtent(source.Extent);
            }
            else if (Overlays.Count == 1 && (Layers.CurrentExtent) != null)
            {
                ZoomToExtent(Layers.CurrentExtent);
            }
            else
            {
                Refresh(overlay, OverlayRefreshType.Redraw);
            }
        }

        /// <summary>
        /// Closes the source's overlay and clears the selection only if it came from this source.
        /// Highlights and drawings are always cleared, then cached tiles for the Id are dropped.
        /// </summary>
        private void RemoveSource(IMapVisual source)
        {
            CloseOverlay(GetOverlay(source.Id));

            if (source.Id == _selectionOverlaySourceId)
            {
                ClearSelection();
            }

            ClearHighlighted();
            ClearDrawing();

            MapCache.RemoveCache(source.Id);
        }

        /// <summary>
        /// Before load there is nothing to redraw, so the call is skipped.
        /// </summary>
        private void RequestRefresh()
        {
            if (!IsLoaded)
                return;
            Refresh(OverlayRefreshType.Redraw);
        }

        /// <summary>
        /// Replies with the requesting extension paired with the current extent.
        /// </summary>
        private void SaveCurrentExtent(NotificationMessage<SpitfireExtensions> notificationMessage)
        {
            if (notificationMessage.Notification != AppMessageCatalog.SaveCurrentExtent)
                return;

            Pair<SpitfireExtensions, RectangleShape> pair =
                new Pair<SpitfireExtensions, RectangleShape>(notificationMessage.Content, CurrentExtent);
            AppMessager.Messenger.Send(
                new NotificationMessage<Pair<SpitfireExtensions, RectangleShape>>(pair,
                    AppMessageCatalog.SendCurrentExtentToSpitfireTabViewModels));
        }

        private void SaveCurrentExtentRoadNetwork(NotificationMessage notificationMessage)
        {
            if (notificationMessage.Notification != AppMessageCatalog.SaveCurrentExtentRoadNetwork)
                return;
            AppMessager.Messenger.Send(new NotificationMessage<RectangleShape>(CurrentExtent,
                AppMessageCatalog.SendCurrentExtentRoadNetwork));
        }

        /// <summary>
        /// The old selection is cleared first, so the result replaces it. When there has been no
        /// click, Select returns null and only a refresh follows.
        /// </summary>
        private void SelectClosestFeature()
        {
            ClearSelection();

            SelectShape = SelectShape.Single;

            FeatureCollection newFeatures = Select(LastMouseClickPosition);

            UpdateSelectedFeaturesAndRefresh(newFeatures);
        }

        /// <summary>
        /// Replaces the selection with the message's collection as it is and attributes it to the
        /// current selection source.
        /// </summary>
        private async void SelectFeature(NotificationMessage<FeatureCollection> message)
        {
            if (message.Notification != AppMessageCatalog.SelectFeature)
                return;
            SelectedFeatures = message.Content;
            _selectionOverlaySourceId = _selectionSource.Id;

            await RefreshSelection();
        }

        /// <summary>
        /// Clears the selection, then selects the feature nearest the given point.
        /// </summary>
        private void SelectFeatureByPointShapeOnMapControl(NotificationMessage<PointShape> obj)
        {
            if (obj.Notification != AppMessageCatalog.SelectFeatureByPointShapeOnMapControl)
                return;
            ClearSelection();
            UpdateSelectedFeaturesAndRefresh(Select(obj.Content));
        }

        /// <summary>
        /// Acts only for tracks ended with the primary button, which is the right button when the
        /// system swaps buttons.
        /// </summary>
        private async Task SelectFeatures(Feature[] features)
        {
            if (!SystemParameters.SwapButtons)
            {
                if (LastMouseClickButton != MapMouseButton.Left) return;
            }
            else
            {
                if (LastMouseClickButton != MapMouseButton.Right) return;
            }

            // Alt removes the features hit by each tracked shape, running one worker task per
            // shape in turn.
            if (Keyboard.Modifiers == ModifierKeys.Alt)
            {
                foreach (var feature in features)
                {
                    await Task.Run((Action)(() => DeselectFeatures(feature)));
                }
            }
            else
            {
                FeatureCollection newFeatures = null;
                // Area and line shapes query by the tracked features. Single takes the feature
                // nearest the last click. Boundary takes the features of the nearest area in
                // TopMostAreaLayer. Each query runs on a worker task.
                switch (SelectShape)
                {
                    case SelectShape.Rectangle:
                    case SelectShape.Polygon:
                    case SelectShape.Circle:
                    case SelectShape.Ellipse:
                    case SelectShape.Polyline:
                        newFeatures = await Task.Run(() => Select(features));
                        break;
                    case SelectShape.Single:
                        if (LastMouseClickPosition != null)
                            newFeatures = await Task.Run((Func<FeatureCollection>) 
                                (() => Select(LastMouseClickPosition)));
                        break;
                    case SelectShape.Boundary:
                        if (LastMouseClickPosition != null)
                            newFeatures = await Task.Run((Func<FeatureCollection>)
                                (() => Select(LastMouseClickPosition, TopMostAreaLayer)));
                        break;
                }

                // An empty or null result leaves the selection unchanged, but the selection is
                // still refreshed below.
                if (newFeatures?.Any() == true)
                {
                    // Ctrl merges only when both collections have the same column names in any
                    // order. Example: {Id, Name} and {Name, Id} merge, while {Id, Name} and {Id,
                    // Type} replace.
                    if (Keyboard.Modifiers == ModifierKeys.Control && HasSelectedFeatures)
                    {
                        await Task.Run((Action)(() =>
                        {
                            //Get bool if the features are very identical
                            bool haveSameColumnsAndValues = false;
                            if (SelectedFeatures.Columns.Count == newFeatures.Columns.Count)
                            {
                                var newFeaturesColumnNames = newFeatures.Columns.Select(c => c.ColumnName).ToHashSet();
                                haveSameColumnsAndValues =
                                    SelectedFeatures.Columns.All(c => newFeaturesColumnNames.Contains(c.ColumnName));
                            }

                            if (haveSameColumnsAndValues)
                            {
                                SelectedFeatures.AddFeatures(newFeatures);
                                return;
                            }
                            SelectedFeatures = newFeatures;
                        }));

                    }
                    else
                    {
                        SelectedFeatures = newFeatures;
                    }
                }
            }

            // Set after every track, deselection included, so the selection stays tied to the
            // current source.
            _selectionOverlaySourceId = _selectionSource.Id;

            await RefreshSelection();
        }

        /// <summary>
        /// Removes from the selection the features hit by the shape, building a new collection with
        /// the same columns. Nothing happens when the selection overlay has no layer.
        /// </summary>
        private void DeselectFeatures(Feature shapeFeature)
        {
            if (_selectionSource == null)
            {
                throw new CoreGenericException(
                    "Please select the parent layer instead of the sub-layer and try again.", Edition.Spitfire, null, true);
            }

            FeatureLayer featureLayer = (FeatureLayer) _selectionOverlay.Layers.FirstOrDefault();
            if (featureLayer != null)
            {
                // For a source that is not in-memory, with more than 10000 selected features, the
                // source layer is queried instead of the selection layer.
                if (!(_selectionSource.FeatureLayer is InMemoryFeatureLayer) && SelectedFeatures.Count > 10000)
                {
                    featureLayer = _selectionSource.FeatureLayer;
                }

                bool shouldClose = !featureLayer.FeatureSource.IsOpen;

                 try
                {
                    if (shouldClose)
                        featureLayer.Open();

                    if (featureLayer.FeatureSource.Projection != null && !featureLayer.FeatureSource.ProjectionConverter.IsOpen)
                        featureLayer.FeatureSource.ProjectionConverter.Open();

                    if (HasSelectedFeatures && featureLayer != null)
                    {
                        List<Feature> features = null;
                        // A point removes the single nearest feature within the 20-pixel radius.
                        // Other shapes follow SelectMode, and any other mode throws.
                        switch (shapeFeature.GetShape())
                        {
                            case PointShape pointShape:
                                features = GetNearestFeatureToPoint(featureLayer, pointShape, Enumerable.Empty<string>()).ToList();
                                break;
                            default:
                                switch (SelectMode)
                                {
                                    case SelectMode.Inside:
                                        features = featureLayer.QueryTools.GetFeaturesWithin(shapeFeature,
                                            ReturningColumnsType.NoColumns).ToList();
                                        break;
                                    case SelectMode.Intersecting:
                                        features = featureLayer.QueryTools.GetFeaturesIntersecting(shapeFeature,
                                            ReturningColumnsType.NoColumns).ToList();
                                        break;
                                    default: throw new ArgumentException();
                                }
                                break;
                        }

                        if (features != null && features.Any())
                        {
                            // Ids go into a hash set so the filter is one lookup per selected
                            // feature.
                            var nominatedToRemoveHashSet = new HashSet<string>(features.Select(s => s.Id));

                            SelectedFeatures = new FeatureCollection(
                                SelectedFeatures.Where(s => !nominatedToRemoveHashSet.Contains(s.Id)),SelectedFeatures.Columns);
                        }
                    }
                }
                catch (Exception e)
                {
                    throw new CoreGenericException(e.Message, Edition.Spitfire, e, false);
                }
                finally
                {
                    if (shouldClose)
                        featureLayer.CloseWms();
                }
            }
        }

        /// <summary>
        /// Messenger wrappers: each checks the notification before forwarding to the public
        /// overload.
        /// </summary>
        private void SelectSingleClosestFeature(NotificationMessage<SpitfireExtensions> message)
        {
            if (message.Notification != AppMessageCatalog.SelectSingleClosestFeature)
                return;

            SelectSingleClosestFeature(message.Content);
        }

        private void SelectSingleClosestFeature(NotificationMessage message)
        {
            if (message.Notification != AppMessageCatalog.SelectSingleClosestFeature)
                return;

            SelectSingleClosestFeature();
        }

        private void SetDrawShape(NotificationMessage<DrawShape> obj)
        {
            if (obj.Notification != AppMessageCatalog.SetDrawShape) return;
            DrawShape = obj.Content;
        }

        /// <summary>
        /// Registrations are keyed by exact message type, and every handler of a type runs for each
        /// message of that type. Nine handlers here take plain NotificationMessage, and each
        /// filters by its notification string.
        /// </summary>
        private void SetupMessengers()
        {
            AppMessager.Messenger.Register<NotificationMessage<SpitfireExtensions>>(this,
                SelectSingleClosestFeature);

            AppMessager.Messenger.Register<NotificationMessage>(this, GetMouseLastClickedPosition);
            AppMessager.Messenger.Register<NotificationMessage>(this, SelectSingleClosestFeature);

            AppMessager.Messenger.Register<NotificationMessage<RectangleShape>>(this, ZoomToExtent);
            AppMessager.Messenger.Register<NotificationMessage<DrawShape>>(this, SetDrawShape);
            AppMessager.Messenger.Register<NotificationMessage<FeatureCollection>>(this, SelectFeature);
            AppMessager.Messenger.Register<NotificationMessage<PointShape>>(this, SelectFeatureByPointShapeOnMapControl);
            AppMessager.Messenger.Register<NotificationMessage>(this, ZoomToAll);
            AppMessager.Messenger.Register<NotificationMessage>(this, ClearDrawnFeatures);
            AppMessager.Messenger.Register<NotificationMessage>(this, ClearDrawnAndSelectedFeatures);
            AppMessager.Messenger.Register<NotificationMessage>(this, SaveCurrentExtentRoadNetwork);
            AppMessager.Messenger.Register<NotificationMessage<SpitfireExtensions>>(this,
                SaveCurrentExtent);
            AppMessager.Messenger.Register<NotificationMessage>(this, GoToDrawingMode);
            AppMessager.Messenger.Register<NotificationMessage<string>>(this,
                RefreshActiveOverlay);
            AppMessager.Messenger.Register<NotificationMessage<Feature>>(this,
                RefreshSelectedStopFeature);
            AppMessager.Messenger.Register<NotificationMessage>(this, RefreshMap);
            AppMessager.Messenger.Register<NotificationMessage<bool>>(this, ToggleBackground);
            AppMessager.Messenger.Register<NotificationMessage<StopContract>>(this, ZoomToPoint);
            AppMessager.Messenger.Register<NotificationMessage<string>>(this, ChangeShape);
            AppMessager.Messenger.Register<NotificationMessage<InteractionMode>>(this, ChangeInteractionMode);
            AppMessager.Messenger.Register<NotificationMessage>(this, UpdateScalesFromSettings);
        }

        /// <summary>
        /// Only the first new or old item is handled. Add builds an overlay then zooms, Move
        /// reorders, Remove detaches the source's handlers and removes its overlay, Replace
        /// redraws, and Reset does nothing.
        /// </summary>
        private void SourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Null for actions that carry no items; the null-conditional index keeps the cast safe
            // then.
            IDataSource newSource = e.NewItems?[0] as IDataSource;
            IDataSource oldSource = e.OldItems?[0] as IDataSource;

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    RefreshZoom(newSource, AddSource(newSource));
                    break;
                case NotifyCollectionChangedAction.Move:
                    MoveSource(newSource, e.NewStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // The source's own event handlers are removed before its overlay is closed.
                    oldSource.RemoveAllEventHandlers();
                    RemoveSource(oldSource);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    // A replacing vector source takes over the old one's feature layer before the
                    // redraw.
                    if (newSource is VectorSource vectorSource)
                    {
                        if(oldSource is VectorSource oldVectorSource)
                        {
                           vectorSource.FeatureLayer = oldVectorSource.FeatureLayer;
                        }
                    }
                    RedrawSource(newSource);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    break;
            }

            // After any change the first polygon source becomes TopMostAreaLayer and HasAreaLayer
            // turns true. With no polygon source both keep their previous values.
            if (Layers.OfType<VectorSource>().All(s => s.VectorType != VectorType.Polygon)) return;
            HasAreaLayer = true;
            TopMostAreaLayer =
                Layers.OfType<VectorSource>().First(s => s.VectorType == VectorType.Polygon).FeatureLayer;
        }

        /// <summary>
        /// For visibility, a sector toggles its layer inside the parent's overlay, while any other
        /// visual toggles its whole overlay. Caches are dropped in both cases. For style, the cache
        /// is dropped and the overlay redrawn for each visual.
        /// </summary>
        private void SourceCollectionItemsChanged(object sender, ItemsChangedEventArgs e)
        {
            switch (e.ChangeType)
            {
                case ItemsChangedEventArgs.ChangeTypes.Visibility:
                    var listOfChanges1 = new List<string>();
                    foreach (var enumerableAffectedVisual in e.AffectedVisuals)
                    {
                        if (enumerableAffectedVisual is Sector)
                        {
                            var sector = (Sector) enumerableAffectedVisual;
                            var id = sector.Parent.Id;
                            var layer = (LayerOverlay) GetOverlay(id);
                            listOfChanges1.Add(sector.Parent.Id);
                            layer.Layers[sector.Id].IsVisible = enumerableAffectedVisual.IsVisible;
                            MapCache.RemoveCache(id);
                        }
                        else
                        {
                            listOfChanges1.Add(enumerableAffectedVisual.Id);
                            GetOverlay(enumerableAffectedVisual.Id).IsVisible = enumerableAffectedVisual.IsVisible;
                            MapCache.RemoveCache(enumerableAffectedVisual.Id);
                        }
                    }

                    // Distinct makes each overlay redraw once. Example: two sectors of the same
                    // parent add its Id twice, but it is redrawn once.
                    listOfChanges1.Distinct().ToList()
                        .ForEach(id =>
                        {
                            var overlay = GetOverlay(id);

                            Refresh(overlay, OverlayRefreshType.Redraw);
                        });
                    break;
                case ItemsChangedEventArgs.ChangeTypes.Style:
                    foreach (var enumerableAffectedVisual in e.AffectedVisuals)
                    {
                        MapCache.RemoveCache(enumerableAffectedVisual);
                        var overlay = GetOverlay(enumerableAffectedVisual.Id);

                        Refresh(overlay, OverlayRefreshType.Redraw);
                    }

                    break;
            }
        }

        /// <summary>
        /// Update Scales when the _selectedZoomLevelItem refreshed, so the scale list in the DefaultSettings view also refreshed.
        /// </summary>
        private void UpdateScalesFromSettings(NotificationMessage message)
        {
            if (message.Notification != AppMessageCatalog.UpdateScalesFromSettings) return;

            if (Core.Contract.DefaultSettings.Settings.ScaleSettings.SelectedZoomLevelItem == null) return;

            UpdateZoomStep(Core.Contract.DefaultSettings.Settings.ScaleSettings.Scales);
            Refresh();
        }

        /// <summary>
        /// Null skips straight to the refresh. The assignment happens before the first await, so
        /// callers see SelectedFeatures updated as soon as this returns.
        /// </summary>
        private async void UpdateSelectedFeaturesAndRefresh(FeatureCollection newFeatures)
        {
            if (newFeatures != null)
            {
                // The new columns replace the current ones even when features are appended to an
                // existing selection. An empty selection is replaced by the new collection
                // outright.
                SelectedFeatures.Columns = newFeatures.Columns;
                if (!SelectedFeatures.Any())
                {
                    SelectedFeatures = newFeatures;
                    
                }
                else
                {
                    SelectedFeatures.AddFeatures(newFeatures);
                }

                _selectionOverlaySourceId = _selectionSource.Id;
            }
            await RefreshSelection();
        }

        /// <summary>
        /// Does nothing for null or empty input. Cached tiles are dropped before the zoom levels
        /// change.
        /// </summary>
        private void UpdateZoomStep(IList<ScaleItem> scaleItems)
        {
            if (scaleItems == null || !scaleItems.Any())
                return;


            if (Layers != null)
                MapCache.RemoveCache(Layers);
            
            // The items are assigned in order to the levels of a new set, with their scales and
            // names. The map's minimum and maximum scales become the smallest and largest item
            // values.
            var zoomLevelSet = new ZoomLevelSet();
            var zoomLevels = zoomLevelSet.GetZoomLevels();
            
            for (var i = 0; i < zoomLevels.Count; i++)
            {
                var scale = scaleItems[i];
                zoomLevels[i].Scale = scale.Value;
                zoomLevels[i].Name = scale.LevelName;
            }
            ZoomLevelSet = zoomLevelSet;
            MinimumScale = scaleItems.Min(s => s.Value);
            MaximumScale = scaleItems.Max(s => s.Value);
        }

        private void VisibilityDrawingCommandExecute(bool isChecked)
        {
            VisibilityDrawing(isChecked);
        }

        /// <summary>
        /// Zooms to the full extent of all sources.
        /// </summary>
        private void ZoomToAll(NotificationMessage obj)
        {
            if (obj.Notification != AppMessageCatalog.ZoomToAll) return;
            ZoomToExtent(Layers.Extent);
        }

        private void ZoomToExtent(NotificationMessage<RectangleShape> obj)
        {
            if (obj.Notification != AppMessageCatalog.ZoomToExtent) return;
            var extent = obj.Content;

            ZoomToExtent(extent);
        }

        private void ZoomToExtentCommandExecute(RectangleShape extent)
        {
            ZoomToExtent(extent);
        }

        /// <summary>
        /// Zooms to the union of the highlighted features' bounding boxes, fitted to the control
        /// size.
        /// </summary>
        private void ZoomToFeature()
        {
            Collection<BaseShape> boundingBoxes = new Collection<BaseShape>();
            foreach (var feature in HighlightedFeatures)
            {
                boundingBoxes.Add(feature.GetBoundingBox());
            }
            var envelope = MapUtil.GetBoundingBoxOfItems(boundingBoxes);
            var drawingExtent = MapUtil.GetDrawingExtent(envelope, (float)ActualWidth, (float)ActualHeight);
            ZoomToExtent(drawingExtent);
        }

        private bool ZoomToFeatureCommandCanExecute(MouseButtonEventArgs args)
        {
            return HasHighlightedFeatures;
        }

        private void ZoomToFeatureCommandExecute(MouseButtonEventArgs args)
        {
            ZoomToFeature();
        }

        /// <summary>
        /// Zooms to a 2000-unit square centred on the stop in Projection units, projected into the
        /// background projection when it is on. Example: a stop at 500000, 180000 spans 499000 to
        /// 501000 and 179000 to 181000.
        /// </summary>
        private void ZoomToPoint(NotificationMessage<StopContract> obj)
        {
            if (obj.Notification != AppMessageCatalog.ZoomToStopPoint ||
                obj.Content == null)
                return;
            ClearHighlighted();
            var stopContract = obj.Content;

            ProjectionArgs args = new ProjectionArgs(Projection,
                ProjectionArgs.BackgroundEnabled ? ProjectionDefinitions.WmsProjectionId : Projection);

            // The top-left corner takes the larger Y, so the square runs from YCoord + 1000 at the
            // top down to YCoord - 1000.
            RectangleShape rectangleShape =
                new RectangleShape(stopContract.XCoord - 1000, stopContract.YCoord + 1000, stopContract.XCoord + 1000,
                    stopContract.YCoord - 1000).Project(args);

            ZoomToExtent(rectangleShape);

            var feature = new Feature(stopContract.XCoord, stopContract.YCoord);
            feature.ColumnValues.Add("StopId", Convert.ToString(stopContract.StopId));
            feature.ColumnValues.Add("Code", Convert.ToString(stopContract.Code));
            feature.ColumnValues.Add("PTNetworkId", Convert.ToString(stopContract.PTNetworkId));
            feature = feature.Project(args);
            // The three columns are appended once, so the highlight layer can carry the stop's values.
            HighlightedFeatures.Add(feature);
            // Highlights were cleared first, so the stop is the only one shown, carrying its three
            // Ids.
            if (HighlightedFeatures.Columns == null)
                HighlightedFeatures.Columns = new Collection<FeatureSourceColumn>();
            foreach (var columnName in new[] { "StopId", "Code", "PTNetworkId" })
                if (HighlightedFeatures.Columns.All(c => c.ColumnName != columnName))
                    HighlightedFeatures.Columns.Add(new FeatureSourceColumn(columnName));
            RefreshHighlight();
        }

        private void ZoomToPreviousCommandExecute()
        {
            ZoomToPreviousExtent();
        }

        private void ZoomToSelectedFeaturesCommandExecute()
        {
            ZoomToSelection();
        }

        #endregion private
    }
}
