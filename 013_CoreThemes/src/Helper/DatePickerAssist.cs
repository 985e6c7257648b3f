/*
 * Defines an attached IsReadOnly flag that defaults to false. It only stores the value; no change
 * callback is registered.
 */
using System.Windows;
using System.Windows.Controls;

namespace Core.Themes.Helper
{
    public static class DatePickerAssist
    {
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.RegisterAttached("IsReadOnly", typeof(bool), typeof(DatePickerAssist), new PropertyMetadata(false));

        public static bool GetIsReadOnly(DependencyObject element)
        {
            return (bool)element.GetValue(IsReadOnlyProperty);
        }

        public static void SetIsReadOnly(DependencyObject element, bool value)
        {
            element.SetValue(IsReadOnlyProperty, value);
        }
    }
}
