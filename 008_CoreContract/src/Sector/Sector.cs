using System;
using System.Collections.Generic;
using System.Globalization;
using Core.Contract.Helpers;
using Core.Contract.Interfaces;
using Core.Contract.Sources;
using Core.Contract.Styles;
using PointMap.Wpf;
using ThinkGeo.Core;
using Style = Core.Contract.Styles.Style;

namespace Core.Contract.Sector
{
    /// <summary>
    /// A group of a filterable source's features, drawn as a layer of its own with its own style
    /// and visibility. Each kind of sector selects its features with a condition on the parent's
    /// table (SQL Server, or DataTable.Select for an in-memory source: both read the same syntax).
    /// </summary>
    [Serializable]
    public abstract class Sector : ObservableObject, IMapVisual, IStylable
    {
        private string _id;
        private string _displayName;
        private bool _isVisible = true;
        private int _drawingProgress;
        private RectangleShape _extent;
        private bool _isTiling;
        private Style _style;
        [NonSerialized]
        private FeatureLayer _featureLayer;

        protected Sector(IFilterable parent)
        {
            Parent = parent;
            Styles = new List<Style>();
        }

        [field: NonSerialized]
        public event EventHandler<ItemsChangedEventArgs> VisibilityChanged;

        [field: NonSerialized]
        public event EventHandler<ItemsChangedEventArgs> StyleChanged;

        public IFilterable Parent { get; private set; }

        public string Id
        {
            get { return _id ?? (_id = Guid.NewGuid().ToString()); }
            set
            {
                if (string.Equals(_id, value, StringComparison.Ordinal)) return;
                _id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                if (value == _displayName) return;
                _displayName = value;
                OnPropertyChanged(nameof(DisplayName));
            }
        }

        /// <summary>
        /// The parent's extent unless one is set for the sector.
        /// </summary>
        public RectangleShape Extent
        {
            get { return _extent ?? Parent.Extent; }
            set
            {
                if (Equals(_extent, value)) return;
                _extent = value;
                OnPropertyChanged(nameof(Extent));
            }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                if (_isVisible == value) return;
                _isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
                VisibilityChanged?.Invoke(this, new ItemsChangedEventArgs(new[] { this }, ItemsChangedEventArgs.ChangeTypes.Visibility));
            }
        }

        public int DrawingProgress
        {
            get { return _drawingProgress; }
            set
            {
                if (value == _drawingProgress) return;
                _drawingProgress = value;
                OnPropertyChanged(nameof(DrawingProgress));
            }
        }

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

        /// <summary>
        /// The layer holding this sector's features; built by Initialise.
        /// </summary>
        public FeatureLayer FeatureLayer
        {
            get { return _featureLayer; }
            set { _featureLayer = value; }
        }

        /// <summary>
        /// The condition on the parent's table that selects this sector's features.
        /// </summary>
        public abstract string Condition { get; }

        /// <summary>
        /// The zoom levels that draw the sector with its Style, or else with its parent's.
        /// </summary>
        public ZoomLevelSet GetZoomLevelSet()
        {
            return StyleZoomLevels.Create(Style ?? (Parent as IStylable)?.Style);
        }

        public void RaiseStyleChanged(ItemsChangedEventArgs args)
        {
            StyleChanged?.Invoke(this, args);
        }

        /// <summary>
        /// Builds the sector's layer from its parent; an existing layer is kept unless
        /// <paramref name="reload"/> is true.
        /// </summary>
        public void Initialise(bool reload)
        {
            if (FeatureLayer != null && !reload) return;

            if (Parent is InMemoryVectorSource inMemory)
            {
                FeatureLayer = inMemory.CreateFeatureLayer(Condition);
                return;
            }

            var layer = ((VectorSource)Parent).CreateFeatureLayer();
            if (layer is SqlServerFeatureLayer sqlLayer)
            {
                sqlLayer.WhereClause = (string.IsNullOrEmpty(sqlLayer.WhereClause) ? "WHERE " : sqlLayer.WhereClause + " AND ") + "(" + Condition + ")";
            }
            FeatureLayer = layer;
        }

        /// <summary>
        /// The parent's column as it appears in a condition.
        /// </summary>
        protected static string Quote(Column column)
        {
            return "[" + column.Name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// A value as it appears in a condition: a number as is, anything else as quoted text.
        /// </summary>
        protected static string Literal(Column column, string value)
        {
            double number;
            if (DataTypeHelper.IsNumericType(column.TypeName)
                && double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return number.ToString(CultureInfo.InvariantCulture);
            }
            return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
        }
    }

    /// <summary>
    /// A column of a source's table that sectors are built on.
    /// </summary>
    [Serializable]
    public class Column
    {
        public string Name { get; set; }

        /// <summary>
        /// The column's type name, e.g. "System.String".
        /// </summary>
        public string TypeName { get; set; }

        public static Column Create(FeatureSourceColumn featureSourceColumn)
        {
            return new Column { Name = featureSourceColumn.ColumnName, TypeName = featureSourceColumn.TypeName };
        }
    }

    /// <summary>
    /// The features whose value in the parent's column equals one value (the parent's Column when
    /// the condition is read).
    /// </summary>
    [Serializable]
    public class ValueFilter : Sector
    {
        public ValueFilter(IFilterable parent, string value)
            : base(parent)
        {
            Value = value;
            DisplayName = value;
        }

        public string Value { get; private set; }

        public override string Condition
        {
            get { return Quote(Parent.Column) + " = " + Literal(Parent.Column, Value); }
        }
    }

    /// <summary>
    /// The features whose value in the parent's column lies between two bounds.
    /// </summary>
    [Serializable]
    public class RangeFilter : Sector, IRange
    {
        public RangeFilter(IFilterable parent, double lowerValue, double upperValue)
            : base(parent)
        {
            LowerValue = lowerValue;
            UpperValue = upperValue;
            // Ranges cut from one span take their lower bound, so a value on a cut falls in one.
            IsLowerValueGreaterThanOrEqualTo = true;
            DisplayName = lowerValue.ToString(CultureInfo.CurrentCulture) + " - " + upperValue.ToString(CultureInfo.CurrentCulture);
        }

        public double LowerValue { get; set; }
        public double UpperValue { get; set; }
        public bool IsLowerValueGreaterThanOrEqualTo { get; set; }
        public bool IsUpperValueLessThanOrEqualTo { get; set; }
        public string LowerOperator => IsLowerValueGreaterThanOrEqualTo ? ">=" : ">";
        public string UpperOperator => IsUpperValueLessThanOrEqualTo ? "<=" : "<";

        public override string Condition
        {
            get
            {
                return Quote(Parent.Column) + " " + LowerOperator + " " + LowerValue.ToString(CultureInfo.InvariantCulture)
                    + " AND " + Quote(Parent.Column) + " " + UpperOperator + " " + UpperValue.ToString(CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>
    /// The features for which "column operator value" holds.
    /// </summary>
    [Serializable]
    public class FilterFilter : Sector, IFilter
    {
        public FilterFilter(IFilterable parent, Column column, string filterOperator, string value)
            : base(parent)
        {
            Column = column;
            FilterOperator = filterOperator;
            Value = value;
            DisplayName = column.Name + " " + filterOperator + " " + value;
        }

        public Column Column { get; set; }
        public string FilterOperator { get; set; }
        public string Value { get; set; }

        public override string Condition
        {
            get { return Quote(Column) + " " + FilterOperator + " " + Literal(Column, Value); }
        }
    }

    /// <summary>
    /// The features a condition written by the user selects.
    /// </summary>
    [Serializable]
    public class ScriptFilter : Sector
    {
        public ScriptFilter(IFilterable parent, string script)
            : base(parent)
        {
            Script = script;
            DisplayName = script;
        }

        public string Script { get; private set; }

        public override string Condition
        {
            get { return Script; }
        }
    }
}
