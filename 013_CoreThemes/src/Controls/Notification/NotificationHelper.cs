/*
 * Shows toast notifications over a host window and tracks busy indicators by caller Guid.
 * Initialize must run first, on the UI thread. It captures that thread's dispatcher, creates the
 * shared message manager and opens the notification window over the owner. Every Notify and
 * Release call goes through Invoke, which runs the work on that dispatcher. Each call builds a
 * fresh message from the preset NotificationMessageBuilder and queues it. Busy messages also stay
 * in BusyList until ReleaseBusy or ClearAll dismisses and removes them.
 */
using System;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Core.Themes.Icons;
using Enterwell.Clients.Wpf.Notifications;

namespace Core.Themes.Controls.Notification {
    public static class NotificationHelper {
        /// <summary>
        /// Busy messages keyed by caller Guid, so IsBusy is true while any remain; entries are only
        /// added or removed inside Invoke callbacks.
        /// </summary>
        private static ConcurrentDictionary<Guid, NotificationMessageBuilder> BusyList = new ConcurrentDictionary<Guid, NotificationMessageBuilder>();

        /// <summary>
        /// Manager instance.
        /// </summary>
        public static INotificationMessageManager Manager {
            get; private set;
        }

        /// <summary>
        /// Dispatcher for managing events.
        /// </summary>
        public static Dispatcher NotificationDispatcher {
            get; private set;
        }

        /// <summary>
        /// Notification window reference.
        /// </summary>
        public static NotificationWindow NotificationWindow {
            get; private set;
        }

        /// <summary>
        /// Allow other to add notifications on main window
        /// </summary>
        /// <param name="ownerWindow">Window the notifications are shown over.</param>
        public static void Initialize(Window ownerWindow) {
            // Uses the calling thread's dispatcher, so the thread that calls Initialize becomes
            // the one every later notification runs on.
            NotificationDispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            Manager = new NotificationMessageManager();
            NotificationWindow = new NotificationWindow(Manager, ownerWindow);
        }

        /// <summary>
        /// Gets builder.
        /// </summary>
        public static NotificationMessageBuilder NotificationMessageBuilder
            => Manager?.CreateMessage()
                .Animates(true)
                .AnimationInDuration(0.75)
                .AnimationOutDuration(1)                
                .Background((Brush)Application.Current.FindResource("LightPart.Notification.Background"))
                .Foreground((Application.Current.FindResource("LightPart.Notification.Foreground")).ToString());

        /// <summary>
        /// Invoke message in UI thread.
        /// </summary>
        public static void Invoke(Action callback) {
            // Before Initialize no dispatcher exists, so callbacks are silently dropped rather
            // than failing.
            if (NotificationDispatcher == null) return;
            // On the dispatcher thread the callback runs directly; from any other thread
            // Dispatcher.Invoke blocks the caller until the callback finishes.
            if (NotificationDispatcher.CheckAccess()) {
                callback.Invoke();
            } else {
                NotificationDispatcher.Invoke(callback);
            }
        }

        /// <summary>
        /// Notify operation completed with <paramref name="message"/>.
        /// </summary>
        public static void NotifyOperationCompleted(string message, string header) {
            Invoke(() => {
                NotificationMessageBuilder?
                    .Accent("#1751C3")
                    .HasBadge("Info")
                    .HasHeader(header)
                    .HasMessage(message)
                    .Dismiss().WithDelay(TimeSpan.FromSeconds(3))
                    .Queue();
            });
        }

        /// <summary>
        /// Gets builder.
        /// </summary>
        public static NotificationMessageBuilder GetErrorBuilder(string message, string header)
            => NotificationMessageBuilder
                .Accent("#a12525")
                .HasBadge("Error")
                .HasHeader(header)
                .HasMessage(message);

        /// <summary>
        /// Notify error with <paramref name="message"/>.
        /// </summary>
        public static void NotifyError(string message, string header, Action<INotificationMessageButton> okAction) {
            // No delay is set, so the error stays until OK is pressed, which dismisses it and runs
            // okAction.
            Invoke(() => {
                GetErrorBuilder(message, header).Dismiss()
                    .WithButton("OK", okAction)
                    .Queue();
            });
        }

        /// <summary>
        /// Notify error with <paramref name="message"/>.
        /// </summary>
        public static void NotifyError(string message, string header, int dissMissDelay = 10) {
            Invoke(() => {
                // Auto-dismisses after dissMissDelay seconds (10 by default) and also offers an OK
                // button with no callback to dismiss it sooner.
                GetErrorBuilder(message, header).Dismiss().WithDelay(TimeSpan.FromSeconds(dissMissDelay))
                    .Dismiss().WithButton("OK", null)
                    .Queue();
            });
        }

        /// <summary>
        /// Notify warning.
        /// </summary>
        public static void NotifyWarning(string message, string header, Action<INotificationMessageButton> ignoreAction = null) {
            // Like the OK-only error this has no timeout, so it remains until Ignore is clicked;
            // ignoreAction may be null.
            Invoke(() => {
                NotificationMessageBuilder
                    .Accent("#E0A030")
                    .HasBadge("Warn")
                    .HasHeader(header)
                    .HasMessage(message)
                    .Dismiss()
                    .WithButton("Ignore", ignoreAction)
                    .Queue();
            });
        }

        /// <summary>
        /// Gets whether some process is busy.
        /// </summary>
        public static bool IsBusy { get { return BusyList.Count > 0; } }

        /// <summary>
        /// Notify process is busy.
        /// </summary>
        public static void NotifyBusy(Guid guid, string message, string header = "") {
            // A repeated call with a Guid already in BusyList only updates the existing message's
            // header instead of queuing a second notification.
            Invoke(() => {
                if (BusyList.ContainsKey(guid)) {
                    ChangeMessage(guid, message);
                    return;
                }
                // The message text goes into the header with an empty body, and a thin
                // indeterminate progress bar is overlaid at the bottom; it is not hit-testable, so
                // clicks reach the message beneath.
                var notification =
                    NotificationMessageBuilder?
                        .Accent("#1751C3")
                        .HasBadge("Info")
                        .HasHeader(message)
                        .HasMessage("")
                        .WithOverlay(new ProgressBar() {
                            VerticalAlignment = VerticalAlignment.Bottom,
                            HorizontalAlignment = HorizontalAlignment.Stretch,
                            Height = 5,
                            MinHeight= 5,
                            BorderThickness = new Thickness(0),
                            Foreground= new SolidColorBrush(Color.FromArgb(128, 255, 255, 255)),
                            Background = Brushes.Transparent,
                            IsIndeterminate = true,
                            IsHitTestVisible = false
                        });
            
                BusyList.TryAdd(guid, notification);
                notification?.Queue();
            });
         
        }

        /// <summary>
        /// Edits the header of a message that may already be on screen; NotifyBusy calls it from
        /// inside its Invoke callback.
        /// </summary>
        private static void ChangeMessage(Guid guid, string message) {
            if (!BusyList.ContainsKey(guid)) return;
            BusyList[guid].Message.Header = message;
        }

        /// <summary>
        /// Release busy notification identified by <paramref name="guid"/>.
        /// </summary>
        public static void ReleaseBusy(Guid guid) {
            Invoke(() => {
                if (!BusyList.ContainsKey(guid)) return;
                // A zero delay dismisses at once; removing the entry afterwards makes IsBusy drop
                // to false once no others remain, and an unknown Guid is ignored.
                BusyList[guid].Dismiss().WithDelay(0);
                NotificationMessageBuilder outValue; ;
                BusyList.TryRemove(guid, out outValue);
            });
        }

        /// <summary>
        /// Dismisses only tracked entries with the "Info" badge and no buttons, which is what
        /// NotifyBusy creates. ConcurrentDictionary.Keys is a snapshot, so removing entries inside
        /// the loop does not disturb the enumeration.
        /// </summary>
        public static void ClearAll() {
            Invoke(() => {
                foreach (var guid in BusyList.Keys) {
                    if (BusyList[guid].Message.BadgeText == "Info" && BusyList[guid].Message.Buttons.Count == 0) {
                        BusyList[guid].Dismiss().WithDelay(0);
                        NotificationMessageBuilder outValue; ;
                        BusyList.TryRemove(guid, out outValue);
                    }
                }
            });
        }
    }
}
