/*
 * Creates the main window's view model when the application object is built, shows any unhandled
 * UI-thread exception in an error message box, and at startup opens the main window as a modal
 * dialog.
 */
using System.Windows;
using System.Windows.Threading;

namespace TRACC.RequirementsInstaller
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            MainWindowViewModel = new MainWindowViewModel();

            Application.Current.DispatcherUnhandledException += (s, e) =>
                  MessageBox.Show(e.Exception.Message ?? "", $"Fatal Error {e.Exception?.GetType().Name} occured", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        private MainWindowViewModel MainWindowViewModel { get; set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // This call blocks until the dialog window closes.
            MainWindowViewModel.ShowDialog();
        }
    }
}
