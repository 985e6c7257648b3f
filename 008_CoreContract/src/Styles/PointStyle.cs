/*
 * Describes how point features are drawn, adding fill, outline, size, shape, image and glyph
 * settings to the label and zoom settings of the Style base. The constructor seeds values from
 * Settings.Default and the current theme. Each setter stores a value only when it differs, then
 * notifies by name and by expression. CopyFromStyleProperty copies one named setting from another
 * PointStyle through those same setters, so the usual notifications fire. The render mode drives
 * the computed IsUsingImage flag.
 */
using System;
using System.Linq.Expressions;
using Core.Common.Enumerations;
using Core.Contract.Params;
using Core.Contract.Properties;
using Core.Themes;

namespace Core.Contract.Styles
{
    /// <summary>
    /// Marks the type for binary serialization, so every field here, including the glyph text, is
    /// written with the object.
    /// </summary>
    [Serializable]
    public class PointStyle : Style
    {
        private string _pointColor;
        private string _pointImagePath;
        private string _pointOutlineColor;
        private float _pointOutlineWidth;
        private LayerRenderMode _pointRenderMode;
        private PointShape _pointShape;
        private float _pointSize;

        public PointStyle()
        {
            // Defaults to shape rendering, so IsUsingImage starts false while PointImagePath is
            // still null.
            _pointRenderMode = LayerRenderMode.SimpleShape;
            _pointSize = Settings.Default.DefaultPointSize;
            // A light theme with the background disabled gets the fixed grey #FF999999, and the
            // outline color below uses the same test. Any other combination, such as a dark theme
            // or a light one with the background on, takes the configured default.
            _pointColor = ThemeHelper.CurrentTheme == ThemeEnum.Light && !ProjectionArgs.BackgroundEnabled ? "#FF999999" : Settings.Default.DefaultPointColor;
            // Enum.Parse matches the setting text to a PointShape member name, case-sensitively by
            // default. It throws if the text names no member, so a bad setting makes construction
            // fail.
            _pointShape = (PointShape)Enum.Parse(typeof(PointShape), Settings.Default.DefaultPointShape);
            _pointOutlineColor = ThemeHelper.CurrentTheme == ThemeEnum.Light && !ProjectionArgs.BackgroundEnabled ? "#FF999999" : Settings.Default.DefaultPointOutlineColor;
            _pointOutlineWidth = Settings.Default.DefaultPointOutlineWidth;
        }

        /// <summary>
        /// The field initializer runs before the constructor body, so every new instance starts
        /// with the glyph text A.
        /// </summary>
        private string _GlyphContent = "A";

        public string GlyphContent
        {
            get => _GlyphContent;
            set
            {
                if (string.Equals(_GlyphContent, value, StringComparison.Ordinal))
                {
                    return;
                }
                _GlyphContent = value;
                OnPropertyChanged("GlyphContent");
            }
        }        
        
        /// <summary>
        /// get or set point rendering mode.
        /// </summary>
        public LayerRenderMode PointRenderMode
        {
            get => _pointRenderMode;
            set
            {
                // Exact equality; an equal value returns before any notification.
                if (_pointRenderMode == value) return;
                _pointRenderMode = value;
                // IsUsingImage has no backing field and is derived from this mode, so its change
                // is announced here alongside the mode, once by string name and again by
                // expression.
                OnPropertyChanged("IsUsingImage");
                OnPropertyChanged("PointRenderMode");
                RaisePropertyChanged(() => PointRenderMode);
                RaisePropertyChanged(() => IsUsingImage);
            }
        }

        /// <summary>
        /// get or set point size.
        /// </summary>
        public float PointSize
        {
            get => _pointSize;
            set
            {
                // Float comparison is exact, so any nonzero difference, even 2 versus 2.001,
                // stores the value and notifies.
                if (_pointSize == value) return;
                _pointSize = value;
                OnPropertyChanged("PointSize");
                RaisePropertyChanged(() => PointSize);
            }
        }

        /// <summary>
        /// get or set point color.
        /// </summary>
        public string PointColor
        {
            get => _pointColor;

            set
            {
                // String == compares contents ordinally, so the same color in different case,
                // #ff999999 versus #FF999999, counts as a new value.
                if (value == _pointColor) return;
                _pointColor = value;
                OnPropertyChanged("PointColor");
                RaisePropertyChanged(() => PointColor);
            }
        }

        /// <summary>
        /// get or set point shape.
        /// </summary>
        public PointShape PointShape
        {
            get => _pointShape;
            set
            {
                if (_pointShape == value) return;
                _pointShape = value;
                OnPropertyChanged("PointShape");
                RaisePropertyChanged(() => PointShape);
            }
        }

        /// <summary>
        /// get or set point outline color.
        /// </summary>
        public string PointOutlineColor
        {
            get => _pointOutlineColor;

            set
            {
                if (value == _pointOutlineColor) return;
                _pointOutlineColor = value;
                OnPropertyChanged("PointOutlineColor");
                RaisePropertyChanged(() => PointOutlineColor);
            }
        }

        /// <summary>
        /// get or set point outline width.
        /// </summary>
        public float PointOutlineWidth
        {
            get => _pointOutlineWidth;
            set
            {
                if (_pointOutlineWidth == value) return;
                _pointOutlineWidth = value;
                OnPropertyChanged("PointOutlineWidth");
                RaisePropertyChanged(() => PointOutlineWidth);
            }
        }

        /// <summary>
        /// get the determine whether PointRenderMode is LayerRenderMode.Image.
        /// </summary>
        public bool IsUsingImage => PointRenderMode == LayerRenderMode.Image;

        /// <summary>
        /// get or set point image path.
        /// </summary>
        public string PointImagePath
        {
            get => _pointImagePath;

            set
            {
                if (string.Equals(_pointImagePath, value, StringComparison.Ordinal))
                {
                    return;
                }
                _pointImagePath = value;
                OnPropertyChanged("PointImagePath");
                RaisePropertyChanged(() => PointImagePath);
            }
        }

        /// <summary>
        /// Copies exactly one setting, chosen by property name, from source onto this style.
        /// Assignments go through the setters, so notifications fire only when the copied value
        /// differs.
        /// </summary>
        public override void CopyFromStyleProperty(Style source, string propertyName)
        {
            // A null source and a source of another Style subtype both fail this cast and raise
            // ArgumentException before anything is copied.
            var pointStyle = source as PointStyle;
            if (pointStyle == null)
            {
                throw new ArgumentException("Source style must be of type PointStyle", nameof(source));
            }

            // Names with no case here, such as GlyphContent, LabelFontStyle or DisplayName, match
            // nothing and leave the style unchanged.
            switch (propertyName)
            {
                case nameof(PointRenderMode):
                    PointRenderMode = pointStyle.PointRenderMode;
                    break;
                case nameof(PointSize):
                    PointSize = pointStyle.PointSize;
                    break;
                case nameof(PointColor):
                    PointColor = pointStyle.PointColor;
                    break;
                case nameof(PointShape):
                    PointShape = pointStyle.PointShape;
                    break;
                case nameof(PointOutlineColor):
                    PointOutlineColor = pointStyle.PointOutlineColor;
                    break;
                case nameof(PointOutlineWidth):
                    PointOutlineWidth = pointStyle.PointOutlineWidth;
                    break;
                case nameof(PointImagePath):
                    PointImagePath = pointStyle.PointImagePath;
                    // Copying an image path also switches this style to image rendering. The path
                    // is set first, so it is already in place when the mode change notifies
                    // IsUsingImage. Example: a source with path p and mode SimpleShape leaves this
                    // style with path p and mode Image.
                    PointRenderMode = LayerRenderMode.Image;
                    break;
                // The remaining cases copy settings declared on the base Style.
                case nameof(MinZoomLevel):
                    MinZoomLevel = pointStyle.MinZoomLevel;
                    break;
                case nameof(MaxZoomLevel):
                    MaxZoomLevel = pointStyle.MaxZoomLevel;
                    break;
                case nameof(IsShowingLabels):
                    IsShowingLabels = pointStyle.IsShowingLabels;
                    break;
                case nameof(LabelColumnName):
                    LabelColumnName = pointStyle.LabelColumnName;
                    break;
                case nameof(LabelFontFamilyName):
                    LabelFontFamilyName = pointStyle.LabelFontFamilyName;
                    break;
                case nameof(LabelFontColor):
                    LabelFontColor = pointStyle.LabelFontColor;
                    break;
                case nameof(LabelFontSize):
                    LabelFontSize = pointStyle.LabelFontSize;
                    break;
                case nameof(XOffsetInPixel):
                    XOffsetInPixel = pointStyle.XOffsetInPixel;
                    break;
                case nameof(YOffsetInPixel):
                    YOffsetInPixel = pointStyle.YOffsetInPixel;
                    break;
                case nameof(LabelBackColor):
                    LabelBackColor = pointStyle.LabelBackColor;
                    break;
                case nameof(LabelOutlineWidth):
                    LabelOutlineWidth = pointStyle.LabelOutlineWidth;
                    break;
                case nameof(LabelOutlineColor):
                    LabelOutlineColor = pointStyle.LabelOutlineColor;
                    break;
            }
        }
    }
}
