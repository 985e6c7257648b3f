using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Common.Enumerations;
using Core.Contract.Interfaces;
using Core.Contract.Params;
using Core.Contract.Styles;
using ThinkGeo.Core;
using Column = Core.Contract.Sector.Column;
using Style = Core.Contract.Styles.Style;

namespace Core.Contract.Sources
{
    /// <summary>
    /// A map source of vector features: the subclass says how its feature layer is made and what
    /// kind of geometry it holds; this class keeps the layer, its columns and its style.
    /// </summary>
    [Serializable]
    public abstract class VectorSource : ProjectionSource, IStylable
    {
        private Collection<Column> _columns;
        private bool _isTiling;
        private Style _style;
        [NonSerialized]
        private FeatureLayer _featureLayer;

        protected VectorSource(ProjectionArgs projectionArgs)
            : base(projectionArgs)
        {
            Styles = new List<Style>();
        }

        [field: NonSerialized]
        public event EventHandler<ItemsChangedEventArgs> StyleChanged;

        /// <summary>
        /// The attribute columns of the source; Initialise reads them from the feature layer.
        /// </summary>
        public Collection<Column> Columns
        {
            get { return _columns; }
            set
            {
                if (Equals(_columns, value)) return;
                _columns = value;
                OnPropertyChanged(nameof(Columns));
            }
        }

        public FeatureLayer FeatureLayer
        {
            get { return _featureLayer; }
            set { _featureLayer = value; }
        }

        public VectorType VectorType => GetVectorType();

        public bool IsTiling
        {
            get { return _isTiling; }
            set
            {
                if (_isTiling == value) return;
                _isTiling = value;
                OnPropertyChanged(nameof(IsTiling));
            }
        }

        public Style Style
        {
            get { return _style; }
            set
            {
                if (Equals(_style, value)) return;
                _style = value;
                OnPropertyChanged(nameof(Style));
                RaiseStyleChanged(new ItemsChangedEventArgs(new[] { this }, ItemsChangedEventArgs.ChangeTypes.Style));
            }
        }

        public List<Style> Styles { get; private set; }

        public abstract FeatureLayer CreateFeatureLayer();

        public abstract VectorType GetVectorType();

        /// <summary>
        /// The zoom levels that draw the features with Style.
        /// </summary>
        public ZoomLevelSet GetZoomLevelSet()
        {
            return StyleZoomLevels.Create(Style);
        }

        public void RaiseStyleChanged(ItemsChangedEventArgs args)
        {
            StyleChanged?.Invoke(this, args);
        }

        /// <summary>
        /// Creates the feature layer and reads its columns.
        /// </summary>
        public override void Initialise()
        {
            FeatureLayer = CreateFeatureLayer();
            try
            {
                FeatureLayer.Open();
                Columns = new Collection<Column>(FeatureLayer.QueryTools.GetColumns().Select(Column.Create).ToList());
            }
            finally
            {
                FeatureLayer.Close();
            }
            base.Initialise();
        }

        /// <summary>
        /// Every feature with all its columns, read from a new feature layer.
        /// </summary>
        public virtual FeatureCollection GetAllFeatures()
        {
            var layer = CreateFeatureLayer();
            try
            {
                return new FeatureCollection(layer);
            }
            finally
            {
                layer.Close();
            }
        }
    }
}
