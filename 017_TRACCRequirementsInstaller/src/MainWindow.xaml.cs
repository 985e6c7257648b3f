using System.Windows;

namespace TRACC.RequirementsInstaller
{
    /// <summary>
    /// The requirements window. MainWindowViewModel creates it and sets itself as its DataContext.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
