// Stands in for the message and button types of Enterwell.Clients.Wpf.Notifications (a WPF
// notification control library, not served here): plain holders of what the builder sets.
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Media;

namespace Enterwell.Clients.Wpf.Notifications
{
    public interface INotificationMessageButton
    {
        object Content { get; }
    }

    /// <summary>
    /// One notification: texts, colours, overlay content and buttons.
    /// </summary>
    public class NotificationMessage
    {
        public string Header { get; set; }

        public string BadgeText { get; set; }

        public string Message { get; set; }

        public Brush AccentBrush { get; set; }

        public Brush Background { get; set; }

        public Brush Foreground { get; set; }

        public object OverlayContent { get; set; }

        public bool Animates { get; set; }

        public double AnimationInDuration { get; set; }

        public double AnimationOutDuration { get; set; }

        public ObservableCollection<object> Buttons { get; } = new ObservableCollection<object>();

        public override string ToString()
        {
            return $"{BadgeText} {Header} {Message}".Trim();
        }
    }

    /// <summary>
    /// Button of a notification; a click runs its callback and dismisses the message.
    /// </summary>
    public class NotificationMessageButton : Button, INotificationMessageButton
    {
        public NotificationMessageButton(object content, Action<INotificationMessageButton> callback, Action dismiss)
        {
            Content = content;
            Click += (sender, args) =>
            {
                callback?.Invoke(this);
                dismiss();
            };
        }
    }
}
