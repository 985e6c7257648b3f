// Stands in for the notification manager of Enterwell.Clients.Wpf.Notifications (not served
// here): keeps the shown messages in a list that the container displays.
using System.Collections.ObjectModel;

namespace Enterwell.Clients.Wpf.Notifications
{
    public interface INotificationMessageManager
    {
        ObservableCollection<NotificationMessage> Messages { get; }

        void Queue(NotificationMessage message);

        void Dismiss(NotificationMessage message);
    }

    public class NotificationMessageManager : INotificationMessageManager
    {
        public ObservableCollection<NotificationMessage> Messages { get; } = new ObservableCollection<NotificationMessage>();

        public void Queue(NotificationMessage message)
        {
            if (!Messages.Contains(message)) Messages.Add(message);
        }

        public void Dismiss(NotificationMessage message)
        {
            Messages.Remove(message);
        }
    }
}
