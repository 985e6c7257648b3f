/*
 * Wraps one or more raster image files as a single projected map source. The constructor names the
 * source, stores the paths and calls Initialise. Initialise loads one raster layer per path if
 * none exist yet, stores the union of their bounding boxes as Extent, and gives every layer's
 * image source the same converter from InitiateProjection. Style changes are reported both as a
 * property change and through StyleChanged.
 */
namespace Core.Contract.Sources {
    using System;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using Common.Enumerations;
    using Helpers;
    using Interfaces;
    using Params;
    using Styles;
    using ThinkGeo.Core;
    using Style = Core.Contract.Styles.Style;

    /// <summary>
    /// The raster map source.
    /// </summary>
    [Serializable]
    public class RasterSource : ProjectionSource, IFileSource
    {
        /// <summary>
        /// The _filepath.
        /// </summary>
        private readonly string[] _filePaths;

        /// <summary>
        /// The _image layer.
        /// </summary>
        [NonSerialized]
        private RasterLayer[] _gdiPlusRasterLayers;

        /// <summary>
        /// The _is queryable.
        /// </summary>
        private bool isQueryable;

        /// <summary>
        /// The _is tiling.
        /// </summary>
        private bool isTiling;

        /// <summary>
        /// The _raster type.
        /// </summary>
        private SpitfireExtensions rasterType;

        /// <summary>
        /// The _style.
        /// </summary>
        private Style style;

        /// <summary>
        /// Initialises a new instance of the <see cref="RasterSource"/> class. 
        /// </summary>
        /// <param name="filePaths">
        /// The file path.
        /// </param>
        /// <param name="projectionArgs">
        /// The projection args.
        /// </param>
        public RasterSource(string[] filePaths, ProjectionArgs projectionArgs)
            : base(projectionArgs)
        {
            // The array needs at least one path: a single path names the source after that file
            // without its extension (maps/tile01.tif gives tile01), and two or more paths give the
            // fixed collection label.
            DisplayName = filePaths.Length > 1 ? "(Raster Image Collection)" : Path.GetFileNameWithoutExtension(filePaths[0]);
            _filePaths = filePaths;

            IsQueryable = false;
            ProjectionArgs = projectionArgs;
            // Must come after _filePaths is assigned, because Initialise loads the layers from
            // those paths.
            Initialise();
        }

        /// <summary>
        /// The backing field is not serialized, so a deserialized instance starts with null here,
        /// and the next Initialise call rebuilds the layers from the paths.
        /// </summary>
        public RasterLayer[] NativeImageRasterLayers
        {
            get
            {
                return _gdiPlusRasterLayers;
            }

            set
            {
                // Arrays compare by reference, so assigning a different array that holds the same
                // layers still counts as a change.
                if (Equals(NativeImageRasterLayers, value))
                {
                    return;
                }

                _gdiPlusRasterLayers = value;
                OnPropertyChanged(Reflect.GetProperty(() => NativeImageRasterLayers));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is queryable.
        /// </summary>
        public bool IsQueryable
        {
            get
            {
                return isQueryable;
            }

            set
            {
                if (isQueryable == value)
                {
                    return;
                }

                isQueryable = value;
                OnPropertyChanged(Reflect.GetProperty(() => IsQueryable));
            }
        }

        #region Public Methods

        /// <summary>
        /// Opens each layer only while its bounding box is read and then closes it, and returns one
        /// rectangle enclosing all the boxes; for example, boxes spanning x 0–10 and x 5–20 give x
        /// 0–20. NativeImageRasterLayers must be set before this is called.
        /// </summary>
        public RectangleShape CalculateExtend()
        {
            var boundingBoxes = new Collection<BaseShape>();
            foreach (var image in NativeImageRasterLayers)
            {
                image.Open();
                boundingBoxes.Add(image.GetBoundingBox());
                image.Close();
            }

            return ThinkGeo.Core.MapUtil.GetBoundingBoxOfItems(boundingBoxes);
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Loads one layer per stored path, in path order; a load failure is not caught and stops
        /// the whole call.
        /// </summary>
        internal RasterLayer[] CreateFeatureLayer()
        {
            var rasterLayers = new Collection<RasterLayer>();
            foreach (var filePath in _filePaths)
            {
                var rasterLayer = RasterFileHelper.Load(filePath);
                rasterLayers.Add(rasterLayer);
            }

            return rasterLayers.ToArray();
        }

        #endregion

        #region MyFields1RasterType

        /// <summary>
        /// Gets or sets the raster type.
        /// </summary>
        public SpitfireExtensions Type
        {
            get
            {
                return rasterType;
            }

            set
            {
                if (rasterType == value)
                {
                    return;
                }

                rasterType = value;
                OnPropertyChanged(Reflect.GetProperty(() => Type));
            }
        }

        #endregion

        #region MyFields5Style

        /// <summary>
        /// Reuses existing layers and loads them only when none are set, then recomputes Extent on
        /// every call.
        /// </summary>
        public override void Initialise()
        {
            if (NativeImageRasterLayers == null)
            {
                NativeImageRasterLayers = CreateFeatureLayer();
            }

            // The extent is read before any converter is assigned in this call; the Extent getter
            // does its own projection from the internal projection.
            Extent = CalculateExtend();
            // May be null when no reprojection is needed, and then every layer receives null;
            // otherwise the single opened converter is shared by all layers.
            var lyprojMngr = InitiateProjection();
            foreach (var image in NativeImageRasterLayers)
            {
                image.ImageSource.ProjectionConverter = lyprojMngr;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is tiling.
        /// </summary>
        public bool IsTiling
        {
            get
            {
                return isTiling;
            }

            set
            {
                if (isTiling == value)
                {
                    return;
                }

                isTiling = value;
                OnPropertyChanged(Reflect.GetProperty(() => IsTiling));
            }
        }

        /// <summary>
        /// Gets or sets the style.
        /// </summary>
        public Style Style
        {
            get
            {
                return style;
            }

            set
            {
                // Compared with ==, which means reference identity unless Style overloads the
                // operator, so only a different instance counts as a change and raises
                // StyleChanged.
                if (style == value)
                {
                    return;
                }

                style = value;
                OnPropertyChanged(Reflect.GetProperty(() => Style));
                // Raised after the property change notification, with this source as the only
                // changed item.
                RaiseStyleChanged(new ItemsChangedEventArgs(new[] { this }, ItemsChangedEventArgs.ChangeTypes.Style));
            }
        }

        /// <summary>
        /// The raise style changed.
        /// </summary>
        /// <param name="args">
        /// The args.
        /// </param>
        public void RaiseStyleChanged(ItemsChangedEventArgs args)
        {
            if (StyleChanged != null)
            {
                StyleChanged(this, args);
            }
        }

        /// <summary>
        /// Not serialized, so subscribers are not carried into a deserialized copy and must
        /// subscribe again.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<ItemsChangedEventArgs> StyleChanged;

        #endregion

        #region f

        /// <summary>
        /// Gets the files.
        /// </summary>
        public string[] Files
        {
            get
            {
                // Returns the stored array itself, not a copy.
                return _filePaths;
            }
        }

        #endregion
    }
}
