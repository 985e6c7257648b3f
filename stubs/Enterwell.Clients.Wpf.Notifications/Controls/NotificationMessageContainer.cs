// Stands in for the NotificationMessageContainer control of Enterwell.Clients.Wpf.Notifications
// (not served here): a plain list of the manager's current messages.
using System.Windows;
using System.Windows.Controls;

namespace Enterwell.Clients.Wpf.Notifications.Controls
{
    public class NotificationMessageContainer : ItemsControl
    {
        public static readonly DependencyProperty ManagerProperty = DependencyProperty.Register(
            "Manager", typeof(INotificationMessageManager), typeof(NotificationMessageContainer),
            new PropertyMetadata(null, (o, args) =>
                ((NotificationMessageContainer)o).ItemsSource = ((INotificationMessageManager)args.NewValue)?.Messages));

        public INotificationMessageManager Manager
        {
            get { return (INotificationMessageManager)GetValue(ManagerProperty); }
            set { SetValue(ManagerProperty, value); }
        }
    }
}
