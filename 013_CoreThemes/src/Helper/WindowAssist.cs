/*
 * Window attached properties and a shared close command. It provides a corner radius, with a
 * uniform 2.0 default, and a close-button visibility flag that defaults to true. CloseCommand
 * closes the Window passed as its command parameter. ActivateParentOnClose subscribes to the
 * window's Closed event so that, after the window closes, its Owner window is activated.
 */
using GalaSoft.MvvmLight.Command;
using System.Windows;
using System.Windows.Input;

namespace Core.Themes.Helper
{
    public static class WindowAssist
    {
        /// <summary>
        /// One static instance serves as the default value for every element.
        /// </summary>
        private static readonly CornerRadius DefaultCornerRadius = new CornerRadius(2.0);
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.RegisterAttached(
            "CornerRadius", typeof(CornerRadius), typeof(WindowAssist), new PropertyMetadata(DefaultCornerRadius));

        public static readonly DependencyProperty IsCloseButtonVisibleProperty = DependencyProperty.RegisterAttached(
            "IsCloseButtonVisible", typeof(bool), typeof(WindowAssist), new PropertyMetadata(true));
        
        /// <summary>
        /// The command parameter must be the Window to close.
        /// </summary>
        public static readonly ICommand CloseCommand = new RelayCommand<Window>(o => o.Close());

        public static readonly DependencyProperty ActivateParentOnCloseProperty =
            DependencyProperty.RegisterAttached("ActivateParentOnClose", typeof(bool), typeof(WindowAssist), new PropertyMetadata(false, (o, args) =>
            {
                var window = o as Window;
                // Elements that are not windows are ignored.
                if (window == null) return;
                window.Closed += (sender, eventArgs) =>
                {
                    var ownerWindow = window.Owner;
                    // A window without an Owner does nothing on close.
                    ownerWindow?.Activate();
                };
            }));

        public static CornerRadius GetCornerRadius(DependencyObject element)
        {
            return (CornerRadius)element.GetValue(CornerRadiusProperty);
        }

        public static void SetCornerRadius(DependencyObject element, object value)
        {
            element.SetValue(CornerRadiusProperty, value);
        }

        public static bool GetIsCloseButtonVisible(DependencyObject element)
        {
            return (bool)element.GetValue(IsCloseButtonVisibleProperty);
        }

        public static void SetIsCloseButtonVisible(DependencyObject element, bool value)
        {
            element.SetValue(IsCloseButtonVisibleProperty, value);
        }

        public static bool GetActivateParentOnClose(DependencyObject element)
        {
            return (bool)element.GetValue(ActivateParentOnCloseProperty);
        }

        public static void SetActivateParentOnClose(DependencyObject element, bool value)
        {
            element.SetValue(ActivateParentOnCloseProperty, value);
        }
    }
}
