/*
 * Holds the fill and outline settings of an area style, seeded in the constructor from the current
 * theme or from the application settings. Each property setter returns early on an unchanged
 * value; otherwise it stores the value and sends two notifications, OnPropertyChanged with a
 * StyleProperties key and RaisePropertyChanged with the property expression. CopyFromStyleProperty
 * copies one property, named as a string, from another AreaStyle by assigning through those same
 * setters, so a copy notifies only when it changes something.
 */
using Core.Contract.Params;
using Core.Contract.Properties;
using Core.Themes;
using System;

namespace Core.Contract.Styles
{
    [Serializable]
    public class AreaStyle : Style
    {
        /// <summary>
        /// Fill colour as a string; the dark-theme default is "#55999999", otherwise the value
        /// comes from Settings.Default.
        /// </summary>
        private string _areaColor;
        private string _areaOutlineColor;
        /// <summary>
        /// Outline dash pattern; each instance gets its own array from the constructor.
        /// </summary>
        private double[] _areaOutlineDashStyle;
        private float _areaOutlineWidth;
        /// <summary>
        /// Not set in the constructor, so a new style starts with the outline hidden.
        /// </summary>
        private bool _isShowingOutline;

        #region Constructor
        public AreaStyle()
        {
            // The dark colours apply only when the theme is Dark and
            // ProjectionArgs.BackgroundEnabled is false; Dark with a background enabled, or any
            // other theme, takes the Settings defaults. Both are read once here, so a later theme
            // change does not alter an existing style.
            _areaColor = ThemeHelper.CurrentTheme == ThemeEnum.Dark && !ProjectionArgs.BackgroundEnabled ? "#55999999" : Settings.Default.DefaultAreaColor;
            _areaOutlineColor = ThemeHelper.CurrentTheme == ThemeEnum.Dark && !ProjectionArgs.BackgroundEnabled ? "#ffc0c0c0" : Settings.Default.DefaultAreaOutlineColor;
            _areaOutlineWidth = Settings.Default.DefaultAreaOutlineWidth;
            _areaOutlineDashStyle = new double[] { 1.0, 0.0 };
        }

        #endregion Constructor

        #region Properties

        public string AreaColor
        {
            get { return _areaColor; }
            set
            {
                // string.Equals is ordinal and accepts nulls, so null to null is a no-op while
                // "#ffc0c0c0" to "#FFC0C0C0" counts as a change.
                if (string.Equals(_areaColor, value)) { return; }
                _areaColor = value;
                OnPropertyChanged(StyleProperties.AreaColor);
                RaisePropertyChanged(() => AreaColor);
            }
        }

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

        public string AreaOutlineColor
        {
            get { return _areaOutlineColor; }
            set
            {
                if (string.Equals(_areaOutlineColor, value)) { return; }
                _areaOutlineColor = value;
                OnPropertyChanged(StyleProperties.AreaOutlineColor);
                RaisePropertyChanged(() => AreaOutlineColor);
            }
        }

        public double[] AreaOutlineDashStyle
        {
            get { return _areaOutlineDashStyle; }
            set
            {
                // Static Equals compares the arrays by reference, so a new array with the same
                // entries still notifies; this setter raises RaisePropertyChanged before
                // OnPropertyChanged, the reverse of the others.
                if (Equals(AreaOutlineDashStyle, value)) { return; }
                _areaOutlineDashStyle = value;
                RaisePropertyChanged(() => AreaOutlineDashStyle);
                OnPropertyChanged(StyleProperties.AreaOutlineDashStyle);
            }
        }

        public float AreaOutlineWidth
        {
            get { return _areaOutlineWidth; }
            set
            {
                // Exact float comparison: any difference, however small, notifies.
                if (_areaOutlineWidth == value) { return; }
                _areaOutlineWidth = value;
                OnPropertyChanged(StyleProperties.AreaOutlineWidth);
                RaisePropertyChanged(() => AreaOutlineWidth);
            }
        }

        #endregion Properties

        /// <summary>
        /// A null source or one of another type fails the cast and throws ArgumentException before
        /// any change. Names that match no case are ignored silently. Values go through the
        /// setters, so unchanged ones raise nothing, and the dash array is shared with the source
        /// rather than cloned.
        /// </summary>
        public override void CopyFromStyleProperty(Style source, string propertyName)
        {
            var areaStyle = source as AreaStyle;
            if (areaStyle == null) { throw new ArgumentException("Source style must be of type AreaStyle", nameof(source)); }

            switch (propertyName)
            {
                case nameof(AreaColor):
                    AreaColor = areaStyle.AreaColor;
                    break;
                case nameof(AreaOutlineDashStyle):
                    AreaOutlineDashStyle = areaStyle.AreaOutlineDashStyle;
                    break;
                case nameof(AreaOutlineColor):
                    AreaOutlineColor = areaStyle.AreaOutlineColor;
                    break;
                case nameof(AreaOutlineWidth):
                    AreaOutlineWidth = areaStyle.AreaOutlineWidth;
                    break;
                case nameof(IsShowingOutline):
                    IsShowingOutline = areaStyle.IsShowingOutline;
                    break;
                // Zoom and label properties are not declared in this class but are copied by the
                // same name-based switch.
                case nameof(MinZoomLevel):
                    MinZoomLevel = areaStyle.MinZoomLevel;
                    break;
                case nameof(MaxZoomLevel):
                    MaxZoomLevel = areaStyle.MaxZoomLevel;
                    break;
                case nameof(IsShowingLabels):
                    IsShowingLabels = areaStyle.IsShowingLabels;
                    break;
                case nameof(LabelColumnName):
                    LabelColumnName = areaStyle.LabelColumnName;
                    break;
                case nameof(LabelFontFamilyName):
                    LabelFontFamilyName = areaStyle.LabelFontFamilyName;
                    break;
                case nameof(LabelFontColor):
                    LabelFontColor = areaStyle.LabelFontColor;
                    break;
                case nameof(LabelFontSize):
                    LabelFontSize = areaStyle.LabelFontSize;
                    break;
                case nameof(XOffsetInPixel):
                    XOffsetInPixel = areaStyle.XOffsetInPixel;
                    break;
                case nameof(YOffsetInPixel):
                    YOffsetInPixel = areaStyle.YOffsetInPixel;
                    break;
                case nameof(LabelBackColor):
                    LabelBackColor = areaStyle.LabelBackColor;
                    break;
                case nameof(LabelOutlineWidth):
                    LabelOutlineWidth = areaStyle.LabelOutlineWidth;
                    break;
                case nameof(LabelOutlineColor):
                    LabelOutlineColor = areaStyle.LabelOutlineColor;
                    break;
            }
        }
    }
}
