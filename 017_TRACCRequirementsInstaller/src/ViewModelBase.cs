/*
 * Base view model that owns one window at a time. It hooks the window's lifecycle events, blocks
 * closing and the close command while busy, keeps the window topmost only while it is active, and
 * shows it as a centred modal dialog. When the window closes, subclasses can replace it through
 * RegisterViewWhenClosed. The handlers then move to the current window, which gets this view model
 * as its DataContext, so the same view model can be shown again.
 */
using Privora.Corelib.Common.HotBase;
using System;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;

namespace TRACC.RequirementsInstaller
{
    public class ViewModelBase : HotViewModel
    {
        private Visibility _blurVisibility;
        private bool _canElementBeEnabled;
        private bool _isBusy;

        protected ViewModelBase(Window view)
        {
            CanElementBeEnabled = true;
            SetView(view);
            View.Closing += View_Closing;
            View.Closed += View_Closed;
            View.Loaded += View_Loaded;
            View.Activated += View_Activated;
            View.Deactivated += View_Deactivated;
            // The command can execute only while not busy, and ObservesProperty re-evaluates that
            // whenever IsBusy changes.
            CloseCommand = new HotCommand(() =>
            {
                // Closing swaps in a new view (View_Closed), so the closed one is unhooked here.
                var view = View;
                view?.Close();
                view.Closing -= View_Closing;
                view.Closed -= View_Closed;
                view.Loaded -= View_Loaded;
                view.Activated -= View_Activated;
                view.Deactivated -= View_Deactivated;
            }, () => !IsBusy).ObservesProperty(() => IsBusy);
        }

        public Prism.Commands.DelegateCommand CloseCommand { get; set; }
        protected Window View { get; private set; }
        public string CurrentVersion => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        public Visibility BlurVisibility
        {
            get => _blurVisibility;
            set => SetProperty(ref _blurVisibility, value);
        }

        public bool CanElementBeEnabled
        {
            get => _canElementBeEnabled;
            set => SetProperty(ref _canElementBeEnabled, value);
        }

        public bool IsBusy
        {
            get => _isBusy;
            // The callback keeps CanElementBeEnabled the inverse of IsBusy, so elements bound to
            // it are disabled during work.
            set => SetProperty(ref _isBusy, value, () =>
            {
                CanElementBeEnabled = !value;
            });
        }

        public void ShowDialog(Window owner = null)
        {
            // With no owner the window centres on screen; with an owner it centres over that
            // window and is owned by it.
            if (owner is null)
                View.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            else
            {
                View.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                View.Owner = owner;
            }
            View?.ShowDialog();
        }

        #region Protected Methods

        /// <summary>
        /// Busy and Free pair up around long work. Free must run after Busy (for example in a
        /// finally block), or closing stays blocked and the wait cursor remains.
        /// </summary>
        protected void Busy()
        {
            IsBusy = true;
            if (!(View is null))
                View.Cursor = System.Windows.Input.Cursors.Wait;
        }

        protected void Free()
        {
            IsBusy = false;
            if (!(View is null))
                View.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        protected virtual void OnViewClosed()
        {
            // DO NOTHING
        }

        protected virtual void OnViewClosing()
        {
            // DO NOTHING
        }

        protected virtual Task OnViewLoaded()
        {
            // DO NOTHING
            return Task.CompletedTask;
        }

        protected virtual void RegisterViewWhenClosed()
        {
        }

        protected void SetView(Window view)
        {
            View = view;
        }

        protected void SetViewDataContext(object dataContext)
        {
            View.DataContext = dataContext;
        }

        #endregion Protected Methods

        #region Private Methods

        private void View_Closed(object sender, EventArgs e)
        {
            // Handlers are removed before RegisterViewWhenClosed runs. If it calls SetView with a
            // new window, the re-subscription below attaches to that window and none stay on the
            // closed one.
            View.Closing -= View_Closing;
            View.Closed -= View_Closed;
            View.Loaded -= View_Loaded;
            View.Activated -= View_Activated;
            View.Deactivated -= View_Deactivated;

            RegisterViewWhenClosed();

            View.Closing += View_Closing;
            View.Closed += View_Closed;
            View.Loaded += View_Loaded;
            View.Activated += View_Activated;
            View.Deactivated += View_Deactivated;

            View.DataContext = this;
            OnViewClosed();
        }

        private void View_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling while busy keeps the window open, and OnViewClosing still runs either
            // way.
            e.Cancel = IsBusy;
            OnViewClosing();
        }

        /// <summary>
        /// Because this handler is async void, an exception from OnViewLoaded is rethrown on the
        /// dispatcher and reaches the application's unhandled-exception handler.
        /// </summary>
        private async void View_Loaded(object sender, RoutedEventArgs e)
        {
            await OnViewLoaded();
        }

        private void View_Activated(object sender, EventArgs e)
        {
            View.Topmost = true;
        }

        private void View_Deactivated(object sender, EventArgs e)
        {
            View.Topmost = false;
        }

        #endregion Private Methods
    }
}
