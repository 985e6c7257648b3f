/*
 * A behavior that lets a left-button press on the attached element drag its containing window. On
 * Loaded it finds the parent Window and subscribes to MouseLeftButtonDown; on detaching it
 * unsubscribes both events.
 */
using Microsoft.Xaml.Behaviors;
using PointMap.Wpf.Extensions;
using System.Windows;
using System.Windows.Input;

namespace Core.Themes.Helper
{
    public class TitleBehavior : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            base.OnAttached();

            base.AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        protected override void OnDetaching()
        {
            // Both handlers are removed here because the mouse handler is added later, in Loaded,
            // not in OnAttached.
            base.AssociatedObject.Loaded -= AssociatedObject_Loaded;
            base.AssociatedObject.MouseLeftButtonDown -= AssociatedObject_MouseLeftButtonDown;

            base.OnDetaching();
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            _window = AssociatedObject.FindParent<Window>();
            // If no parent Window is found, presses are ignored. Only one handler is kept across
            // repeated Loaded events.
            base.AssociatedObject.MouseLeftButtonDown -= AssociatedObject_MouseLeftButtonDown;
            base.AssociatedObject.MouseLeftButtonDown += AssociatedObject_MouseLeftButtonDown;
        }

        /// <summary>
        /// Stays null when the element has no parent Window.
        /// </summary>
        private Window _window;

        private void AssociatedObject_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _window?.DragMove();
        }
    }
}
