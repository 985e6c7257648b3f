namespace Core.Contract.Sources {
    using System;
    using Common.Events;
    using Extensions;
    using GalaSoft.MvvmLight.Messaging;
    using Helpers;
    using Interfaces;
    using Params;
    using PointMap.Wpf;
    using ThinkGeo.Core;

    /// <summary>
    /// Base type of the map data sources that are drawn with a projection.
    /// </summary>
    [Serializable]
    public abstract class ProjectionSource : ObservableObject, IDataSource, IMapVisual, IProjectable, IDisposable,ILegend
    {
        /// <summary>
        /// The _display name.
        /// </summary>
        private string _displayName;

        /// <summary>
        /// The _drawing progress.
        /// </summary>
        private int _drawingProgress;

        private string _id;

        private bool isInitialized;

        /// <summary>
        /// The _is visible.
        /// </summary>
        private bool _isVisible = true;

        /// <summary>
        /// The _projection args.
        /// </summary>
        private ProjectionArgs projectionArgs;

        /// <summary>
        /// The _show in legend.
        /// </summary>
        private bool _showInLegend = true;

        private RectangleShape _extent;

        /// <summary>
        /// Initialises a new instance of the <see cref="ProjectionSource"/> class. 
        /// </summary>
        /// <param name="projectionArgs">
        /// The projection args.
        /// </param>
        protected ProjectionSource(ProjectionArgs projectionArgs)
        {
            // Assigned through the protected setter so the Extent and ProjectionArgs change
            // notifications fire as the source is built; IsInitialized starts false until
            // Initialise runs.
            ProjectionArgs = projectionArgs;
            IsInitialized = false;
        }

        /// <summary>
        /// Subclasses that override this without calling the base leave IsInitialized false, as
        /// RasterSource's override does.
        /// </summary>
        public virtual void Initialise()
        {
            IsInitialized = true;
        }

        /// <summary>
        /// The event's backing field is not serialized, so after deserialization no handler is
        /// attached until listeners subscribe again.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<ItemsChangedEventArgs> VisibilityChanged;

        public bool IsInitialized
        {
            get
            {
                return isInitialized;
            }
            set
            {
                if (isInitialized == value)
                {
                    return;
                }

                isInitialized = value;
                OnPropertyChanged(Reflect.GetProperty(() => IsInitialized));
            }
        }

        /// <summary>
        /// Gets or sets the iD.
        /// </summary>
        public string Id
        {
            // A missing id is created lazily as a new GUID on first read, so reading Id never
            // returns null and the value stays fixed once read.
            get { return _id ?? (_id = Guid.NewGuid().ToString()); }
            set
            {
                // Ordinal comparison: ids that differ only in case count as different.
                if (string.Equals(_id, value, StringComparison.Ordinal))
                {
                    return;
                }

                _id = value;
                OnPropertyChanged(Reflect.GetProperty(() => Id));
            }
        }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return _displayName;
            }

            set
            {
                if (value == _displayName)
                {
                    return;
                }

                _displayName = value;
                OnPropertyChanged(Reflect.GetProperty(() => DisplayName));
                // Both notification paths are raised, so listeners on either mechanism see the
                // change; the legend is then told to refresh because it shows this name.
                RaisePropertyChanged(() => DisplayName);
                PublishingLegendChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is visible.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }

            set
            {
                if (_isVisible == value)
                {
                    return;
                }

                _isVisible = value;
                OnPropertyChanged(Reflect.GetProperty(() => IsVisible));
                RaisePropertyChanged(() => IsVisible);
                // Besides the property notification, a VisibilityChanged event carrying this
                // source is raised so map listeners can redraw just this layer.
                RaiseVisibilityChanged(new ItemsChangedEventArgs(new[] { this }, ItemsChangedEventArgs.ChangeTypes.Visibility));
            }
        }

        /// <summary>
        /// Gets or sets the drawing progress.
        /// </summary>
        public int DrawingProgress
        {
            get
            {
                return _drawingProgress;
            }

            set
            {
                if (value == _drawingProgress)
                {
                    return;
                }

                _drawingProgress = value;
                OnPropertyChanged(Reflect.GetProperty(() => DrawingProgress));
                RaisePropertyChanged(() => DrawingProgress);
            }
        }

        /// <summary>
        /// The raise visibility changed.
        /// </summary>
        /// <param name="args">
        /// The args.
        /// </param>
        public void RaiseVisibilityChanged(ItemsChangedEventArgs args)
        {
            if (VisibilityChanged != null)
            {
                VisibilityChanged(this, args);
            }
        }

        public void NotifyExtentChange()
        {
            // Lets callers refresh bindings after the stored extent or the projection it depends
            // on has changed without replacing the rectangle.
            RaisePropertyChanged(() => Extent);
        }

        public RectangleShape Extent
        {
            get
            {
                // The stored extent is kept in the internal projection; each read projects it to
                // the WMS projection when a background is enabled and not ignored (as
                // InitiateProjection does), otherwise to the external projection, and returns null
                // when no extent is set.
                return _extent?.Project(new ProjectionArgs(ProjectionArgs.InternalProjection, ProjectionArgs.BackgroundEnabled && !ProjectionArgs.IgnoreBackGround ? ProjectionDefinitions.WmsProjectionId : ProjectionArgs.ExternalProjection));
            }
            set
            {
                if (Equals(_extent, value))
                {
                    return;
                }

                _extent = value;
                OnPropertyChanged(Reflect.GetProperty(() => Extent));
                RaisePropertyChanged(() => Extent);
            }
        }

        public ProjectionArgs ProjectionArgs
        {
            get
            {
                return projectionArgs;
            }

            protected set
            {
                if (Equals(projectionArgs, value))
                {
                    return;
                }

                projectionArgs = value;
                // The projected Extent depends on these args, so its notification is raised too.
                OnPropertyChanged(Reflect.GetProperty(() => Extent));
                OnPropertyChanged(Reflect.GetProperty(() => ProjectionArgs));
            }
        }

        public ProjectionConverter InitiateProjection()
        {
            // No converter is needed only when projection need not be applied and the background
            // is ignored or disabled; callers must accept a null return.
            if (ProjectionArgs.DontNeedProjectionApply())
            {
                if (ProjectionArgs.IgnoreBackGround
                    || !ProjectionArgs.BackgroundEnabled)
                {
                    return null;
                }
            }

            // The target is the WMS projection only when a background is enabled and not ignored;
            // the converter is opened here, before it is returned to the caller. Data already in
            // the WMS projection (or of SRID 0) needs none, and null is returned.
            var projMngr = ProjectionHelper.GetProj4Projection(new ProjectionArgs(ProjectionArgs.InternalProjection, ProjectionArgs.BackgroundEnabled && !ProjectionArgs.IgnoreBackGround ? ProjectionDefinitions.WmsProjectionId : ProjectionArgs.ExternalProjection));
            projMngr?.Open();
            return projMngr;
        }

        /// <summary>
        /// Gets or sets a value indicating whether show in legend.
        /// </summary>
        public bool ShowInLegend
        {
            get
            {
                return _showInLegend;
            }

            set
            {
                if (value == _showInLegend)
                {
                    return;
                }

                _showInLegend = value;
                OnPropertyChanged(Reflect.GetProperty(() => ShowInLegend));
                RaisePropertyChanged(() => ShowInLegend);
                // The legend is told to refresh because this flag decides whether the layer
                // appears in it.
                PublishingLegendChanged();
            }
        }

        public void PublishingLegendChanged()
        {
            AppMessager.Messenger.Send(new NotificationMessage("PublishingLegendChanged"));
        }

        public void Dispose()
        {
            // Detaches every event handler so subscribers do not keep this source alive.
            this.RemoveAllEventHandlers();
        }
    }
}
