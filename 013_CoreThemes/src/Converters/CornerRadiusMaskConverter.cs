/*
 * A value converter that keeps only the corners of an incoming CornerRadius that are picked by
 * CornerRadiusMask and sets every other corner to 0. It also serves as its own markup extension,
 * so XAML can create it inline with the mask set.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Core.Themes.Converters
{
    public class CornerRadiusMaskConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// CornerRadius mask. Each corner whose mask value is not 1 will be masked.
        /// </summary>
        public CornerRadius CornerRadiusMask { get; set; }
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning the instance lets the extension stand directly in a Binding's Converter
            // slot.
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            CornerRadius radiusSource;
            // Any value that is not a CornerRadius gives a zero radius on all corners.
            if (value is CornerRadius) radiusSource = (CornerRadius)value;
            else return new CornerRadius();

            // A mask value is truncated to int before the comparison, so 1.5 keeps the corner and
            // 0.9 masks it. Example: a mask with TopLeft=1 and BottomRight=1 applied to a uniform
            // radius of 4 gives TopLeft 4, BottomRight 4, and 0 for the other two corners.
            return new CornerRadius()
            {
                TopLeft = ((int)CornerRadiusMask.TopLeft == 1 ? radiusSource.TopLeft : 0.0),
                TopRight = ((int)CornerRadiusMask.TopRight == 1 ? radiusSource.TopRight : 0.0),
                BottomLeft = ((int)CornerRadiusMask.BottomLeft == 1 ? radiusSource.BottomLeft : 0.0),
                BottomRight = ((int)CornerRadiusMask.BottomRight == 1 ? radiusSource.BottomRight : 0.0)
            };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // No reverse mapping is done, and the result is an empty Thickness rather than a
            // CornerRadius.
            return new Thickness();
        }
    }
}
