using System.Windows;

namespace Core.Themes.Controls {
    /// <summary>
    /// Arguments of the DialogHost.DialogOpened routed event that <see cref="DialogOpenedEventHandler"/> handles.
    /// </summary>
    public class DialogOpenedEventArgs : RoutedEventArgs {
    }
}
