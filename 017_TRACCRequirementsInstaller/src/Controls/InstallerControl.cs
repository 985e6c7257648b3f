/*
 * Defines a lookless WPF control that holds a requirement check's state as dependency properties:
 * a title, a description, progress values, a status message, checking and success flags, and check
 * and install commands. Nothing in the class reads or acts on these values. It only stores them
 * for bindings and for whatever template its default style supplies, so any progress display or
 * command invocation lives in that template and in the objects bound to it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace TRACC.RequirementsInstaller.Controls
{
    public class InstallerControl : Control
    {
        /// <summary>
        /// The registered name must match the wrapper property and the field prefix, because XAML
        /// and bindings look the property up by that name.
        /// </summary>
        public static readonly DependencyProperty CheckCommandProperty =
            DependencyProperty.Register("CheckCommand", typeof(ICommand), typeof(InstallerControl), new PropertyMetadata(null));

        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(InstallerControl), new PropertyMetadata(new CornerRadius(3)));

        /// <summary>
        /// This defaults to 0 and TotalProgress defaults to 100, so an unbound control reads as 0
        /// of 100. No coercion keeps CurrentProgress within 0..TotalProgress.
        /// </summary>
        public static readonly DependencyProperty CurrentProgressProperty =
                    DependencyProperty.Register("CurrentProgress", typeof(double), typeof(InstallerControl), new PropertyMetadata(0.0));

        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(InstallerControl), new PropertyMetadata(defaultValue: "Checker Description"));

        public static readonly DependencyProperty InstallCommandProperty =
            DependencyProperty.Register("InstallCommand", typeof(ICommand), typeof(InstallerControl), new PropertyMetadata(null));

        public static readonly DependencyProperty IsCheckingProperty =
                    DependencyProperty.Register("IsChecking", typeof(bool), typeof(InstallerControl), new PropertyMetadata(false));

        /// <summary>
        /// The default brush is created once and shared by every control that does not set its own.
        /// </summary>
        public static readonly DependencyProperty ProgressBackgroundProperty =
                    DependencyProperty.Register("ProgressBackground", typeof(Brush), typeof(InstallerControl), new PropertyMetadata(new SolidColorBrush(Colors.DarkGray)));

        public static readonly DependencyProperty ProgressMessageProperty =
                    DependencyProperty.Register("ProgressMessage", typeof(string), typeof(InstallerControl), new PropertyMetadata("Ready to Check and Install requirement."));

        /// <summary>
        /// Succeed and IsChecking are independent flags, and neither is reset when the other
        /// changes.
        /// </summary>
        public static readonly DependencyProperty SucceedProperty =
            DependencyProperty.Register("Succeed", typeof(bool), typeof(InstallerControl), new PropertyMetadata(false));

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(InstallerControl), new PropertyMetadata("Checker Title"));

        public static readonly DependencyProperty TotalProgressProperty =
            DependencyProperty.Register("TotalProgress", typeof(double), typeof(InstallerControl), new PropertyMetadata(100.0));

        /// <summary>
        /// This points the default style key at this type, so WPF looks for an implicit style
        /// targeting InstallerControl. Without a matching style in the theme resources the control
        /// has no template and renders nothing.
        /// </summary>
        static InstallerControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InstallerControl), new FrameworkPropertyMetadata(typeof(InstallerControl)));
        }

        /// <summary>
        /// Like the other wrappers, this setter is bypassed when XAML or a binding sets the value,
        /// because WPF calls SetValue directly. Logic placed in a wrapper would therefore not run
        /// for those updates.
        /// </summary>
        public ICommand CheckCommand
        {
            get => (ICommand)GetValue(CheckCommandProperty);
            set { SetValue(CheckCommandProperty, value); }
        }

        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set { SetValue(CornerRadiusProperty, value); }
        }

        public double CurrentProgress
        {
            get => (double)GetValue(CurrentProgressProperty);
            set { SetValue(CurrentProgressProperty, value); }
        }

        public string Description
        {
            get => (string)GetValue(DescriptionProperty);
            set { SetValue(DescriptionProperty, value); }
        }

        public ICommand InstallCommand
        {
            get => (ICommand)GetValue(InstallCommandProperty);
            set { SetValue(InstallCommandProperty, value); }
        }

        public bool IsChecking
        {
            get => (bool)GetValue(IsCheckingProperty);
            set { SetValue(IsCheckingProperty, value); }
        }

        public Brush ProgressBackground
        {
            get => (Brush)GetValue(ProgressBackgroundProperty);
            set { SetValue(ProgressBackgroundProperty, value); }
        }

        public string ProgressMessage
        {
            get => (string)GetValue(ProgressMessageProperty);
            set { SetValue(ProgressMessageProperty, value); }
        }

        public bool Succeed
        {
            get => (bool)GetValue(SucceedProperty);
            set { SetValue(SucceedProperty, value); }
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set { SetValue(TitleProperty, value); }
        }

        public double TotalProgress
        {
            get => (double)GetValue(TotalProgressProperty);
            set { SetValue(TotalProgressProperty, value); }
        }
    }
}
