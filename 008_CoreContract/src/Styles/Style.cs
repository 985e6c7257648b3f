/*
 * Provides the base for layer drawing styles: label appearance, label offsets, a visible zoom
 * range and a display name, all as bindable properties. Setters store a value only when it
 * differs, then notify by string name and by expression. Some label setters also raise
 * DisplayTextStyleChanged through OnStyleChanged. Validation runs through IDataErrorInfo, where
 * both the indexer and IsValid treat a zoom level of -1 as missing. Subclasses add their own
 * settings and implement CopyFromStyleProperty to copy one named setting between styles.
 */
using System;
using System.ComponentModel;
using Core.Common.Enumerations;
using Core.Contract.Params;
using Core.Themes;
using PointMap.Wpf;

namespace Core.Contract.Styles
{
    [Serializable]
    public abstract class Style : ObservableObject,IDataErrorInfo
    {
        /// <summary>
        /// Marked NonSerialized, so the display name is not written and is null after
        /// deserialization.
        /// </summary>
        [NonSerialized] private string _displayName;
        private bool _isShowingLabels;
        private string _labelBackColor;
        private string _labelColumnName;
        private string _labelFontColor;
        private string _labelFontFamilyName;

        private float _labelFontSize;

        private LabelFontStyle _labelFontStyle;

        private string _labelOutlineColor;
        private float _labelOutlineWidth;
        /// <summary>
        /// The zoom levels are not set in the constructor and start at 0, which passes validation;
        /// only -1 is treated as missing.
        /// </summary>
        private int _maxZoomLevel;
        private int _minZoomLevel;
        private float _xOffsetInPixel;
        private float _yOffsetInPixel;
        /// <summary>
        /// Implementations copy the single setting named by propertyName from source. PointStyle
        /// throws when source is a different subtype.
        /// </summary>
        public abstract void CopyFromStyleProperty(Style source, string propertyName);

        protected Style()
        {
            _isShowingLabels = false;
            _labelColumnName = string.Empty;
            _labelFontFamilyName = "Arial";
            _labelFontSize = 8;
            _labelFontStyle = LabelFontStyle.Normal;
            // Label font and outline colors are #F5F5F5 under a light theme with the background
            // disabled and #000000 otherwise. The same test picks PointStyle's grey defaults.
            _labelFontColor = ThemeHelper.CurrentTheme == ThemeEnum.Light && !ProjectionArgs.BackgroundEnabled ? "#F5F5F5" : "#000000";
            _labelOutlineWidth = 0;
            _labelOutlineColor = ThemeHelper.CurrentTheme == ThemeEnum.Light && !ProjectionArgs.BackgroundEnabled ? "#F5F5F5" : "#000000";
            _xOffsetInPixel = 0;
            _yOffsetInPixel = 0;
            // A null back color is the starting state. Assigning null again counts as no change
            // under the setter's ordinal comparison.
            _labelBackColor = null;
        }

        public string DisplayName
        {
            get => _displayName;
            set
            {
                if (string.Equals(_displayName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _displayName = value;
                OnPropertyChanged("DisplayName");
            }
        }

        public bool IsShowingLabels
        {
            get => _isShowingLabels;
            set
            {
                if (_isShowingLabels == value)
                {
                    return;
                }
                _isShowingLabels = value;
                OnPropertyChanged("IsShowingLabels");
                RaisePropertyChanged(() => IsShowingLabels);
            }
        }

        public string LabelColumnName
        {
            get => _labelColumnName;
            set
            {
                if (string.Equals(_labelColumnName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _labelColumnName = value;
                OnPropertyChanged("LabelColumnName");
                RaisePropertyChanged(() => LabelColumnName);
            }
        }

        public string LabelFontFamilyName
        {
            get => _labelFontFamilyName;
            set
            {
                if (string.Equals(_labelFontFamilyName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _labelFontFamilyName = value;
                OnPropertyChanged("LabelFontFamilyName");
                RaisePropertyChanged(() => LabelFontFamilyName);
                // Only the font family, size, font color, outline width, outline color and back
                // color setters call OnStyleChanged. Font style, offsets, label visibility and
                // column name notify property listeners only.
                OnStyleChanged();
            }
        }

        public float LabelFontSize
        {
            get => _labelFontSize;
            set
            {
                if (_labelFontSize == value)
                {
                    return;
                }
                _labelFontSize = value;
                OnPropertyChanged("LabelFontSize");
                RaisePropertyChanged(() => LabelFontSize);
                OnStyleChanged();
            }
        }

        public LabelFontStyle LabelFontStyle
        {
            get => _labelFontStyle;
            set
            {
                if (_labelFontStyle == value)
                {
                    return;
                }
                _labelFontStyle = value;
                OnPropertyChanged("LabelFontStyle");
                RaisePropertyChanged(() => LabelFontStyle);
            }
        }

        public string LabelFontColor
        {
            get => _labelFontColor;
            set
            {
                if (string.Equals(_labelFontColor, value, StringComparison.Ordinal))
                {
                    return;
                }
                _labelFontColor = value;
                OnPropertyChanged("LabelFontColor");
                RaisePropertyChanged(() => LabelFontColor);
                OnStyleChanged();
            }
        }

        public float LabelOutlineWidth
        {
            get => _labelOutlineWidth;

            set
            {
                if (_labelOutlineWidth == value)
                {
                    return;
                }
                _labelOutlineWidth = value;
                OnPropertyChanged("LabelOutlineWidth");
                RaisePropertyChanged(() => LabelOutlineWidth);
                OnStyleChanged();
            }
        }

        public string LabelOutlineColor
        {
            get => _labelOutlineColor;
            set
            {
                if (string.Equals(_labelOutlineColor, value, StringComparison.Ordinal))
                {
                    return;
                }
                _labelOutlineColor = value;
                OnPropertyChanged("LabelOutlineColor");
                RaisePropertyChanged(() => LabelOutlineColor);
                OnStyleChanged();
            }
        }

        public float XOffsetInPixel
        {
            get => _xOffsetInPixel;
            set
            {
                if (_xOffsetInPixel == value)
                {
                    return;
                }
                _xOffsetInPixel = value;
                OnPropertyChanged("XOffsetInPixel");
                RaisePropertyChanged(() => XOffsetInPixel);
            }
        }

        public float YOffsetInPixel
        {
            get => _yOffsetInPixel;
            set
            {
                if (_yOffsetInPixel == value)
                {
                    return;
                }
                _yOffsetInPixel = value;
                OnPropertyChanged("YOffsetInPixel");
                RaisePropertyChanged(() => YOffsetInPixel);
            }
        }

        public string LabelBackColor
        {
            get => _labelBackColor;
            set
            {
                if (string.Equals(_labelBackColor, value, StringComparison.Ordinal))
                {
                    return;
                }
                _labelBackColor = value;
                OnPropertyChanged("LabelBackColor");
                RaisePropertyChanged(() => LabelBackColor);
                OnStyleChanged();
            }
        }

        public int MinZoomLevel
        {
            get => _minZoomLevel;

            set
            {
                if (_minZoomLevel == value)
                {
                    return;
                }
                _minZoomLevel = value;
                // LevelRange and IsValid are computed from both levels and have no fields, so they
                // are announced here and again in MaxZoomLevel's setter.
                OnPropertyChanged("LevelRange");
                OnPropertyChanged("IsValid");
                OnPropertyChanged("MinZoomLevel");
                RaisePropertyChanged(() => MinZoomLevel);
            }
        }

        public int MaxZoomLevel
        {
            get => _maxZoomLevel;
            set
            {
                if (_maxZoomLevel == value)
                {
                    return;
                }
                _maxZoomLevel = value;
                OnPropertyChanged("LevelRange");
                OnPropertyChanged("IsValid");
                OnPropertyChanged("MaxZoomLevel");
                RaisePropertyChanged(() => MaxZoomLevel);
            }
        }

        /// <summary>
        /// Formats the range for display; with MinZoomLevel 5 and MaxZoomLevel 18 it gives ( 5 : 18
        /// ).
        /// </summary>
        public string LevelRange => "( " + MinZoomLevel + " : " + MaxZoomLevel + " )";

        public bool IsValid => GetIsValid();

        /// <summary>
        /// The IDataErrorInfo object-level error is always empty; every message comes per property
        /// through the indexer.
        /// </summary>
        public string Error => string.Empty;

        /// <summary>
        /// Returns the message for one property, empty when the property is valid or not checked.
        /// </summary>
        public string this[string columnName] => CheckValidation(columnName);

        /// <summary>
        /// The field: target applies NonSerialized to the event's backing delegate field, so
        /// subscribers are not serialized with the style. After deserialization the event has no
        /// handlers until code subscribes again.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler DisplayTextStyleChanged;
        protected virtual void OnStyleChanged()
        {
            // The null-conditional call does nothing when no handler is attached. Otherwise it
            // passes this style as sender with empty event args.
            DisplayTextStyleChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Virtual so subclasses can check their own properties. This version checks only the two
        /// zoom levels and returns an empty string for every other name.
        /// </summary>
        protected virtual string CheckValidation(string columnName)
        {
            string msg = string.Empty;

            switch (columnName)
            {
                case nameof(MaxZoomLevel):
                    // -1 marks an unset level: MaxZoomLevel -1 returns the required message, while
                    // 0 or 20 returns an empty string.
                    if (MaxZoomLevel == -1)
                    {
                        msg = "MaxZoomLevel is required.";
                    }
                    break;
                 case nameof(MinZoomLevel):
                    if (MinZoomLevel == -1)
                    {
                        msg = "MinZoomLevel is required.";
                    }
                    break;
            }
            return msg;
        }

        protected virtual bool GetIsValid()
        {
            // Both levels must differ from -1. For example, Min 0 with Max 20 is valid, but Min -1
            // with Max 20 is not. Overrides can add further conditions.
            return MaxZoomLevel != -1 && MinZoomLevel != -1;
        }
    }
}
