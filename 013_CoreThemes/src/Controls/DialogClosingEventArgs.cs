using System.Windows;

namespace Core.Themes.Controls {
    /// <summary>
    /// Arguments of the DialogHost.DialogClosing routed event that <see cref="DialogClosingEventHandler"/> handles.
    /// </summary>
    public class DialogClosingEventArgs : RoutedEventArgs {
    }
}
