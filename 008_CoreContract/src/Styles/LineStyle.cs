/*
 * Holds how lines are drawn: width, colour, dash patterns, an optional outline, rounded drawing, a
 * render mode and one-way marker settings. The constructor fills defaults, switching the line and
 * outline colours for a Dark theme with no background enabled. Each setter skips an unchanged
 * value, then stores it and calls OnPropertyChanged with a StyleProperties key followed by
 * RaisePropertyChanged; the two dash-pattern setters instead call OnPropertyChanged on every
 * assignment. CopyFromStyleProperty copies one property, chosen by name, from another LineStyle
 * through these setters.
 */
using Core.Common.Enumerations;
using Core.Contract.Params;
using Core.Contract.Properties;
using Core.Themes;
using System;

namespace Core.Contract.Styles
{
    [Serializable]
    public class LineStyle : Style
    {
        /// <summary>
        /// Starts as LayerRenderMode.Normal; not among the names CopyFromStyleProperty handles.
        /// </summary>
        private LayerRenderMode _lineRenderMode;
        private bool _isRounded;
        /// <summary>
        /// The three one-way fields are not set in the constructor, so they start null, and
        /// CopyFromStyleProperty does not copy them.
        /// </summary>
        private string _oneWayColumn;
        private string _oneWayColumnValue;
        private string _oneWayImagePath;
        private bool _isShowingOutline;
        private string _lineColor;
        private double[] _lineDashStyle;
        private string _lineOutlineColor;
        private double[] _lineOutlineDashStyle;
        private float _lineOutlineWidth;
        private float _lineWidth;

        #region Constructor

        public LineStyle()
        {
            _lineRenderMode = LayerRenderMode.Normal;
            // Dark colours apply only when the theme is Dark and ProjectionArgs.BackgroundEnabled
            // is false; for example Dark with a background uses Settings.Default.DefaultLineColor.
            // Both are read once here, so a later theme change leaves existing styles unchanged.
            _lineColor = ThemeHelper.CurrentTheme == ThemeEnum.Dark && !ProjectionArgs.BackgroundEnabled ? "#999999" : Settings.Default.DefaultLineColor;
            // Width comes from settings whatever the theme or background.
            _lineWidth = Settings.Default.DefaultLineWidth;
            // Line and outline patterns get separate arrays, so editing one in place cannot alter
            // the other.
            _lineDashStyle = new double[] { 1.0, 0.0 };
            _isShowingOutline = false;
            // Unlike the line colour, the non-dark outline colour is the fixed "#FF000000" rather
            // than a setting, and the outline width below is a fixed 1.0f.
            _lineOutlineColor = ThemeHelper.CurrentTheme == ThemeEnum.Dark && !ProjectionArgs.BackgroundEnabled ? "#F5F5F5" : "#FF000000";
            _lineOutlineWidth = 1.0f;
            _lineOutlineDashStyle = new double[] { 1.0, 0.0 };
        }

        #endregion Constructor

        #region Properties

        public LayerRenderMode LineRenderMode
        {
            get { return _lineRenderMode; }
            set
            {
                if (_lineRenderMode == value) { return; }
                _lineRenderMode = value;
                OnPropertyChanged(StyleProperties.LineRenderMode);
                RaisePropertyChanged(() => LineRenderMode);
            }
        }

        /// <summary>
        /// Not set in the constructor, so lines start with IsRounded false.
        /// </summary>
        public bool IsRounded
        {
            get { return _isRounded; }
            set
            {
                if (_isRounded == value) { return; }
                _isRounded = value;
                OnPropertyChanged(StyleProperties.IsRounded);
                RaisePropertyChanged(() => IsRounded);
            }
        }

        public string OneWayColumn
        {
            get { return _oneWayColumn; }
            set
            {
                // string.Equals is ordinal and null-safe: null to null returns early, while a
                // change only in letter case counts as new.
                if (string.Equals(_oneWayColumn, value)) { return; }
                _oneWayColumn = value;
                OnPropertyChanged(StyleProperties.OneWayColumn);
                RaisePropertyChanged(() => OneWayColumn);
            }
        }

        public string OneWayColumnValue
        {
            get { return _oneWayColumnValue; }
            set
            {
                if (string.Equals(_oneWayColumnValue, value)) { return; }
                _oneWayColumnValue = value;
                OnPropertyChanged(StyleProperties.OneWayColumnValue);
                RaisePropertyChanged(() => OneWayColumnValue);
            }
        }

        public string OneWayImagePath
        {
            get { return _oneWayImagePath; }
            set
            {
                if (string.Equals(_oneWayImagePath, value)) { return; }
                _oneWayImagePath = value;
                OnPropertyChanged(StyleProperties.OneWayImagePath);
                RaisePropertyChanged(() => OneWayImagePath);
            }
        }

        public float LineWidth
        {
            get { return _lineWidth; }
            set
            {
                // Floats are compared exactly, so any difference notifies.
                if (_lineWidth == value) { return; }
                _lineWidth = value;
                OnPropertyChanged(StyleProperties.LineWidth);
                RaisePropertyChanged(() => LineWidth);
            }
        }

        public string LineColor
        {
            get { return _lineColor; }
            set
            {
                if (string.Equals(_lineColor, value)) { return; }
                _lineColor = value;
                OnPropertyChanged(StyleProperties.LineColor);
                RaisePropertyChanged(() => LineColor);
            }
        }

        public double[] LineDashStyle
        {
            get { return _lineDashStyle; }
            set
            {
                // Arrays are compared by reference: a different array notifies both ways, but
                // reassigning the same array, e.g. after changing an entry in place, still reaches
                // OnPropertyChanged below while skipping RaisePropertyChanged.
                if (value != _lineDashStyle)
                {
                    _lineDashStyle = value;
                    RaisePropertyChanged(() => LineDashStyle);
                }
                OnPropertyChanged(StyleProperties.LineDashStyle);
            }
        }

        /// <summary>
        /// Starts false from the constructor; toggling it leaves the outline colour, width and
        /// pattern as they were.
        /// </summary>
        public bool IsShowingOutline
        {
            get { return _isShowingOutline; }
            set
            {
                if (value == _isShowingOutline) { return; }
                _isShowingOutline = value;
                OnPropertyChanged(StyleProperties.IsShowingOutline);
                RaisePropertyChanged(() => IsShowingOutline);
            }
        }

        public string LineOutlineColor
        {
            get { return _lineOutlineColor; }
            set
            {
                if (string.Equals(_lineOutlineColor, value)) { return; }
                _lineOutlineColor = value;
                OnPropertyChanged(StyleProperties.LineOutlineColor);
                RaisePropertyChanged(() => LineOutlineColor);
            }
        }

        public float LineOutlineWidth
        {
            get { return _lineOutlineWidth; }
            set
            {
                if (_lineOutlineWidth == value) { return; }
                _lineOutlineWidth = value;
                OnPropertyChanged(StyleProperties.LineOutlineWidth);
                RaisePropertyChanged(() => LineOutlineWidth);
            }
        }

        public double[] LineOutlineDashStyle
        {
            get { return _lineOutlineDashStyle; }
            set
            {
                // Same reference rule as LineDashStyle: OnPropertyChanged runs on every
                // assignment, RaisePropertyChanged only for a new array.
                if (value != _lineOutlineDashStyle)
                {
                    _lineOutlineDashStyle = value;
                    RaisePropertyChanged(() => LineOutlineDashStyle);
                }
                OnPropertyChanged(StyleProperties.LineOutlineDashStyle);
            }
        }

        #endregion Properties

        /// <summary>
        /// A null source, or one that is not a LineStyle, throws ArgumentException before anything
        /// changes. Unknown names, and names without a case here such as LineRenderMode,
        /// IsShowingOutline and the one-way properties, leave this style as it is.
        /// </summary>
        public override void CopyFromStyleProperty(Style source, string propertyName)
        {
            var lineStyle = source as LineStyle;
            if (lineStyle == null) { throw new ArgumentException("Source style must be of type LineStyle", nameof(source)); }
            switch (propertyName)
            {
                case nameof(LineWidth):
                    LineWidth = lineStyle.LineWidth;
                    break;
                case nameof(LineColor):
                    LineColor = lineStyle.LineColor;
                    break;
                case nameof(LineDashStyle):
                    // Both dash-pattern copies share the source's array, and because their setters
                    // always call OnPropertyChanged, copying them notifies even when nothing
                    // differs.
                    LineDashStyle = lineStyle.LineDashStyle;
                    break;
                case nameof(LineOutlineColor):
                    LineOutlineColor = lineStyle.LineOutlineColor;
                    break;
                case nameof(LineOutlineWidth):
                    LineOutlineWidth = lineStyle.LineOutlineWidth;
                    break;
                case nameof(LineOutlineDashStyle):
                    LineOutlineDashStyle = lineStyle.LineOutlineDashStyle;
                    break;
                case nameof(IsRounded):
                    IsRounded = lineStyle.IsRounded;
                    break;
                // Zoom and label properties are not declared in this class but are copied by the
                // same name-based switch.
                case nameof(MinZoomLevel):
                    MinZoomLevel = lineStyle.MinZoomLevel;
                    break;
                case nameof(MaxZoomLevel):
                    MaxZoomLevel = lineStyle.MaxZoomLevel;
                    break;
                case nameof(IsShowingLabels):
                    IsShowingLabels = lineStyle.IsShowingLabels;
                    break;
                case nameof(LabelColumnName):
                    LabelColumnName = lineStyle.LabelColumnName;
                    break;
                case nameof(LabelFontFamilyName):
                    LabelFontFamilyName = lineStyle.LabelFontFamilyName;
                    break;
                case nameof(LabelFontColor):
                    LabelFontColor = lineStyle.LabelFontColor;
                    break;
                case nameof(LabelFontSize):
                    LabelFontSize = lineStyle.LabelFontSize;
                    break;
                case nameof(XOffsetInPixel):
                    XOffsetInPixel = lineStyle.XOffsetInPixel;
                    break;
                case nameof(YOffsetInPixel):
                    YOffsetInPixel = lineStyle.YOffsetInPixel;
                    break;
                case nameof(LabelBackColor):
                    LabelBackColor = lineStyle.LabelBackColor;
                    break;
                case nameof(LabelOutlineWidth):
                    LabelOutlineWidth = lineStyle.LabelOutlineWidth;
                    break;
                case nameof(LabelOutlineColor):
                    LabelOutlineColor = lineStyle.LabelOutlineColor;
                    break;
            }
        }
    }
}
