/*
 * Borderless overlay window that hosts the notification container bound to the shared manager.
 * Whenever the owner moves, resizes or changes state, it re-aligns itself over the owner's client
 * area.
 */
using Enterwell.Clients.Wpf.Notifications;
using System.Windows;

namespace Core.Themes.Controls.Notification {
    /// <summary>
    /// Interaction logic for NotificationWindow.xaml
    /// </summary>
    public partial class NotificationWindow : Window {
        public NotificationWindow(INotificationMessageManager manager,Window ownerWindow) {
            InitializeComponent();
            Owner = ownerWindow;

            notificationMessageContainer.Manager = manager;
            PositionChange();
            // Re-aligns on every move, resize and state change of the owner.
            ownerWindow.LocationChanged += (obj, arg) => {
                PositionChange();
            };

            ownerWindow.SizeChanged += (obj, arg) => {
                PositionChange();
            };

            ownerWindow.StateChanged += (obj, arg) => {
                PositionChange();
            };
        }

        public void PositionChange() {
            var win = Owner.PointToScreen(new Point(0, 0));
            var source = PresentationSource.FromVisual(Owner);
            // PointToScreen returns device pixels, while Left and Top use device-independent
            // units. For example, at 150% scaling a 300-pixel offset becomes 200.
            if (source?.CompositionTarget != null) win = source.CompositionTarget.TransformFromDevice.Transform(win);
            WindowState = WindowState.Normal;
            Height = Owner.ActualHeight;
            Width = Owner.ActualWidth;
            Left = win.X;
            Top = win.Y;
        }
    }
}
