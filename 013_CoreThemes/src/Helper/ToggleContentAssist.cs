/*
 * Stores three attached values: an element shown for the on state, an element shown for the off
 * state, and the DependencyProperty that should receive whichever of the two applies. No change
 * callbacks are registered, so setting these values does not by itself change anything. Whatever
 * reads them has to apply the content to the named property. The setters take object, so a value
 * of the wrong type is only rejected when WPF runs SetValue.
 */
using System.Windows;
using Fluent;

namespace Core.Themes.Helper
{
    public static class ToggleContentAssist
    {
        public static readonly DependencyProperty OnContentProperty = DependencyProperty.RegisterAttached(
            "OnContent", typeof(FrameworkElement), typeof(ToggleContentAssist), new PropertyMetadata(default(FrameworkElement)));

        public static readonly DependencyProperty OffContentProperty = DependencyProperty.RegisterAttached(
            "OffContent", typeof(FrameworkElement), typeof(ToggleContentAssist), new PropertyMetadata(default(FrameworkElement)));

        /// <summary>
        /// Holds which dependency property receives the on or off content.
        /// </summary>
        public static readonly DependencyProperty ContentPropertyProperty = DependencyProperty.RegisterAttached(
            "ContentProperty", typeof(DependencyProperty), typeof(ToggleContentAssist), new PropertyMetadata(default(DependencyProperty)));
        /// <summary>
        /// The returned element can be null when nothing was set, because the default is null.
        /// </summary>
        public static FrameworkElement GetOnContent(DependencyObject element)
        {
            return (FrameworkElement)element.GetValue(OnContentProperty);
        }

        public static void SetOnContent(DependencyObject element, object value)
        {
            element.SetValue(OnContentProperty, value);
        }

        public static FrameworkElement GetOffContent(DependencyObject element)
        {
            return (FrameworkElement)element.GetValue(OffContentProperty);
        }

        public static void SetOffContent(DependencyObject element, object value)
        {
            element.SetValue(OffContentProperty, value);
        }

        /// <summary>
        /// Returns null unless a target property has been set.
        /// </summary>
        public static DependencyProperty GetContentProperty(DependencyObject element)
        {
            return (DependencyProperty)element.GetValue(ContentPropertyProperty);
        }

        public static void SetContentProperty(DependencyObject element, object value)
        {
            element.SetValue(ContentPropertyProperty, value);
        }
    }
}
