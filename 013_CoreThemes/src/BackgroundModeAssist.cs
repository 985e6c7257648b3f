/*
 * Lets an element switch between a default background and a theme-supplied one. The attached
 * property's change callback stores the element in one static field that all elements share, and
 * then calls SetResourceDirectory, which acts on that stored element. For NonDefault mode the
 * shared ThemeHelper.NonDefaultBrush dictionary is merged into the element's resources. A Panel or
 * Control also gets its Background bound to the "Panel.Background" resource. For Default mode the
 * dictionary is taken out and the Background is cleared.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Core.Themes
{
    public class BackgroundModeAssist
    {
        public static readonly DependencyProperty BackgroundModeProperty =
            DependencyProperty.RegisterAttached("BackgroundMode", typeof(BackgroundModeEnum), typeof(BackgroundModeAssist), new PropertyMetadata(BackgroundModeEnum.Default,
                (o, args) =>
                {
                    var element = o as FrameworkElement;
                    if (element == null) return;

                    if (!(args.NewValue is BackgroundModeEnum)) return;

                    // SetResourceDirectory reads this field rather than taking a parameter, so it
                    // is set first.
                    _frameworkElement = element;
                    SetResourceDirectory();
                }));

        private static FrameworkElement _frameworkElement;
        public static void SetResourceDirectory()
        {
            // If the shared dictionary has been replaced with null, nothing changes on the
            // element.
            if (ThemeHelper.NonDefaultBrush == null) return;
            var mode = GetBackgroundMode(_frameworkElement);

            // Removing before the conditional add keeps the dictionary merged at most once, even
            // when the mode is set to NonDefault again.
            if (_frameworkElement.Resources.MergedDictionaries.Contains(ThemeHelper.NonDefaultBrush))
                _frameworkElement.Resources.MergedDictionaries.Remove(ThemeHelper.NonDefaultBrush);


            if (mode == BackgroundModeEnum.NonDefault)
                _frameworkElement.Resources.MergedDictionaries.Add(ThemeHelper.NonDefaultBrush);

            var resourceKey = "Panel.Background";
            // Element types other than Panel and Control only get the merged-dictionary change.
            switch (_frameworkElement)
            {
                case Panel panel:
                    // An explicitly set brush is kept, because the resource reference is only
                    // applied while Background is null.
                    if (panel.Background == null && mode == BackgroundModeEnum.NonDefault)
                        panel.SetResourceReference(Panel.BackgroundProperty, resourceKey);
                    // Default clears Background even if a brush was set explicitly.
                    if (mode == BackgroundModeEnum.Default)
                        panel.Background = null;
                    
                    break;
                case Control control:
                    if (control.Background == null && mode == BackgroundModeEnum.NonDefault)
                        control.SetResourceReference(Control.BackgroundProperty, resourceKey);

                    if (mode == BackgroundModeEnum.Default)
                        control.Background = null;
                    break;
            }
        }

        public static BackgroundModeEnum GetBackgroundMode(DependencyObject element)
        {
            return (BackgroundModeEnum)element.GetValue(BackgroundModeProperty);
        }

        public static void SetBackgroundMode(DependencyObject element, BackgroundModeEnum value)
        {
            element.SetValue(BackgroundModeProperty, value);
        }
    }
}
