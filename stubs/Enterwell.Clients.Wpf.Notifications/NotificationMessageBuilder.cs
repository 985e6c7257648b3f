// Stands in for the fluent message builder of Enterwell.Clients.Wpf.Notifications (not served
// here): sets up a message, queues it on the manager and dismisses it by delay or button.
using System;
using System.Windows.Media;
using System.Windows.Threading;

namespace Enterwell.Clients.Wpf.Notifications
{
    public class NotificationMessageBuilder
    {
        public NotificationMessage Message { get; set; }

        public INotificationMessageManager Manager { get; set; }

        public DismissNotificationMessage Dismiss()
        {
            return new DismissNotificationMessage(this);
        }

        public NotificationMessage Queue()
        {
            Manager.Queue(Message);
            return Message;
        }

        /// <summary>
        /// How the message goes away: after a delay or through a button.
        /// </summary>
        public class DismissNotificationMessage
        {
            private readonly NotificationMessageBuilder _builder;

            public DismissNotificationMessage(NotificationMessageBuilder builder)
            {
                _builder = builder;
            }

            public NotificationMessageBuilder WithDelay(int milliseconds)
            {
                return WithDelay(TimeSpan.FromMilliseconds(milliseconds));
            }

            /// <summary>
            /// Dismisses the message once the delay has passed; zero dismisses it at once.
            /// </summary>
            public NotificationMessageBuilder WithDelay(TimeSpan delay)
            {
                var builder = _builder;
                if (delay <= TimeSpan.Zero)
                {
                    builder.Manager.Dismiss(builder.Message);
                    return builder;
                }

                var timer = new DispatcherTimer { Interval = delay };
                timer.Tick += (sender, args) =>
                {
                    timer.Stop();
                    builder.Manager.Dismiss(builder.Message);
                };
                timer.Start();
                return builder;
            }

            public NotificationMessageBuilder WithButton(object content, Action<INotificationMessageButton> callback)
            {
                var builder = _builder;
                builder.Message.Buttons.Add(new NotificationMessageButton(content, callback, () => builder.Manager.Dismiss(builder.Message)));
                return builder;
            }
        }
    }

    public static class NotificationMessageBuilderExtensions
    {
        public static NotificationMessageBuilder CreateMessage(this INotificationMessageManager manager)
        {
            return new NotificationMessageBuilder { Manager = manager, Message = new NotificationMessage() };
        }

        public static NotificationMessageBuilder Animates(this NotificationMessageBuilder builder, bool animates)
        {
            builder.Message.Animates = animates;
            return builder;
        }

        public static NotificationMessageBuilder AnimationInDuration(this NotificationMessageBuilder builder, double seconds)
        {
            builder.Message.AnimationInDuration = seconds;
            return builder;
        }

        public static NotificationMessageBuilder AnimationOutDuration(this NotificationMessageBuilder builder, double seconds)
        {
            builder.Message.AnimationOutDuration = seconds;
            return builder;
        }

        public static NotificationMessageBuilder Background(this NotificationMessageBuilder builder, Brush brush)
        {
            builder.Message.Background = brush;
            return builder;
        }

        public static NotificationMessageBuilder Foreground(this NotificationMessageBuilder builder, string brush)
        {
            builder.Message.Foreground = ToBrush(brush);
            return builder;
        }

        public static NotificationMessageBuilder Accent(this NotificationMessageBuilder builder, string brush)
        {
            builder.Message.AccentBrush = ToBrush(brush);
            return builder;
        }

        public static NotificationMessageBuilder HasBadge(this NotificationMessageBuilder builder, string badgeText)
        {
            builder.Message.BadgeText = badgeText;
            return builder;
        }

        public static NotificationMessageBuilder HasHeader(this NotificationMessageBuilder builder, string header)
        {
            builder.Message.Header = header;
            return builder;
        }

        public static NotificationMessageBuilder HasMessage(this NotificationMessageBuilder builder, string message)
        {
            builder.Message.Message = message;
            return builder;
        }

        public static NotificationMessageBuilder WithOverlay(this NotificationMessageBuilder builder, object overlay)
        {
            builder.Message.OverlayContent = overlay;
            return builder;
        }

        /// <summary>
        /// Reads a colour such as "#1751C3" into a brush.
        /// </summary>
        private static Brush ToBrush(string brush)
        {
            return (Brush)new BrushConverter().ConvertFromString(brush);
        }
    }
}
