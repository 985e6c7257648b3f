/*
 * Defines an attached CheckMarkBrush property with a transparent default, used to carry a brush
 * for check marks. The setter takes object, so WPF checks the value's type when SetValue is
 * called.
 */
using PointMap.Wpf.Extensions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Core.Themes.Helper
{
    public static class CheckBoxAssist
    {
        public static readonly DependencyProperty CheckMarkBrushProperty = DependencyProperty.RegisterAttached("CheckMarkBrush", typeof(Brush), typeof(CheckBoxAssist), new UIPropertyMetadata(Brushes.Transparent));

        public static Brush GetCheckMarkBrush(DependencyObject element)
        {
            return (Brush)element.GetValue(CheckMarkBrushProperty);
        }

        public static void SetCheckMarkBrush(DependencyObject element, object value)
        {
            element.SetValue(CheckMarkBrushProperty, value);
        }
    }
}
