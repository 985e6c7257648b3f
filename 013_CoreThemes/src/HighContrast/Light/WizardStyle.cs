/*
 * Code-behind for a resource dictionary that holds a wizard window style. Its click handler closes
 * the window the clicked element belongs to.
 */
using System.Windows;
using Core.Themes.HighContrast.Light;

namespace Core.Themes.HighContrast.Light
{
    public partial class WizardStyle : ResourceDictionary
    {
        public WizardStyle()
        {
            InitializeComponent();
        }

        private void CloseClick(object sender, RoutedEventArgs e)
        {
            // The sender must be inside the Window's control template, so that its TemplatedParent
            // is the Window itself.
            var window = (Window)((FrameworkElement)sender).TemplatedParent;
            window.Close();
        }
    }
}
