/*
 * Validates a sender address and a comment, then hands the feedback to the mailing service with
 * the log zip attached. The constructor creates its own window and mailing service and seeds the
 * comment. Closing the window clears the feedback, and a fresh window is created when one must be
 * registered again.
 */
using Core.Contract.Mailing;
using Core.Service.Mailing;
using Prism.Commands;
using System;
using System.IO;
using System.Net.Mail;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace TRACC.RequirementsInstaller
{
    public class FeedbackViewModel : ViewModelBase
    {
        private Feedback _feedback;

        public IMailingService MailingService { get; private set; }

        public FeedbackViewModel(string logZipFilePath, string comment) 
            : base(new FeedbackView())
        {
            SetViewDataContext(this);
            MailingService = new MailingService();

            LogZipFilePath = logZipFilePath;
            Feedback = new Feedback { Comment = comment };
        }

        /// <summary>
        /// A new DelegateCommand is built on each get, and it re-checks CanExecute whenever IsBusy
        /// or Feedback raises a change.
        /// </summary>
        public ICommand CreateTicketCommand =>
            new DelegateCommand(() => OnCreateTicketCommandExecuted(), () => !IsBusy)
                .ObservesProperty(() => IsBusy)
                .ObservesProperty(() => Feedback);

        public Feedback Feedback
        {
            get => _feedback;
            set => SetProperty(ref _feedback, value);
        }

        public string LogZipFilePath { get; set; }

        protected override void OnViewClosed()
        {
            base.OnViewClosed();

            Feedback = new Feedback();
        }

        protected override async Task OnViewLoaded()
        {
            await base.OnViewLoaded();

            (View as FeedbackView)?.SenderTextBox.Focus();
        }

        protected override void RegisterViewWhenClosed()
        {
            SetView(new FeedbackView());
        }

        private void OnCreateTicketCommandExecuted()
        {
            Busy();

            try
            {
                // The MailAddress constructor throws on a null or malformed address; the object is
                // only a validity test and is discarded.
                MailAddress emailTest = new MailAddress(Feedback.SenderEmail);
            }
            catch
            {
                MessageBox.Show("'Sender email' is not a valid email address.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                // Each early return calls Free, which ends the Busy state started at the top of
                // the method.
                Free();
                return;
            }

            if (string.IsNullOrWhiteSpace(Feedback.Comment))
            {
                MessageBox.Show("'Comments' cannot be empty.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                Free();
                return;
            }

            // The folder is everything before the last backslash, so C:\Logs\run.zip gives C:\Logs
            // and MailFile.eml is written beside the zip.
            string emlFolder = LogZipFilePath.Substring(0, LogZipFilePath.LastIndexOf("\\"));
            string emlFile = emlFolder + @"\MailFile.eml";
            // File.Delete does not throw when the file is absent, so any earlier MailFile.eml is
            // removed before sending.
            File.Delete(emlFile);
            MailingService.Send(Feedback, emlFile, new[] { new Attachment(LogZipFilePath) });

            Free();
        }
    }
}
