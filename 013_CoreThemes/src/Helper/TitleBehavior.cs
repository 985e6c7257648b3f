using Microsoft.Xaml.Behaviors;
using PointMap.Wpf.Extensions;
using System.Windows;

namespace Core.Themes.Helper
{
    /// <summary>
    /// Lets the user drag the containing window by pressing the left button on the attached
    /// element.
    /// </summary>
    public class TitleBehavior : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            base.OnAttached();

            // The window is looked up on Loaded, because the element is not yet in the visual tree
            // when the behaviour is attached.
            base.AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        protected override void OnDetaching()
        {
            base.AssociatedObject.Loaded -= AssociatedObject_Loaded;

            base.OnDetaching();
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            var window = AssociatedObject.FindParent<Window>();
            // If no parent Window is found, window is null and the first press throws. Every
            // Loaded event adds another handler.
            base.AssociatedObject.MouseLeftButtonDown += (o, args) => { window.DragMove(); };
        }
    }
}
