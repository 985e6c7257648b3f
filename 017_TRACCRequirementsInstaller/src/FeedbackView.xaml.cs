/*
 * Code-behind for the feedback window; InitializeComponent loads its XAML-defined controls.
 */
using System.Windows;

namespace TRACC.RequirementsInstaller
{
    public partial class FeedbackView : Window
    {
        public FeedbackView()
        {
            InitializeComponent();
        }
    }
}
