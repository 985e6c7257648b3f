/*
 * Sends a feedback mail through the SMTP client carried in the input. The input is validated,
 * internet access is checked, a plain-text body is built from the feedback fields, attachments are
 * added, and the message is sent. Each stage is recorded on the result's Progress. Exceptions
 * raised after validation passes are reported through the returned result rather than thrown.
 */
using System.Net.Mail;
using System.Threading;
using System.Threading.Tasks;


namespace Privora.Corelib.Services.Operations
{
    public class MailFeedbackService : HotOperation, IMailFeedbackService
    {
        public MailFeedbackService()
            :base(nameof(MailFeedbackService), canOverrideState:true)
        {
        }

        public virtual async Task<MailFeedbackResult> SendAsync(
            MailFeedbackInput input,
            CancellationToken token
            )
        {

            MailFeedbackResult result = new MailFeedbackResult(input, ReportStarted(1, "Checking internet connection..."));
            var validationResult = EnsureInputBeValid(input, new MailFeedbackInputValidator());

            if (validationResult.IsValid)
            {
                try
                {
                    result.Input.ImportFrom(input);
                    if (await DevicesService.IsInternetAvailableAsync())
                    {
                        // The using block disposes the caller's SmtpClient when sending ends or
                        // fails, so that client cannot be reused for another call.
                        using (var smtpClient = input.SmtpClient)
                        {
                            var body = "Name: " + input.Feedback.Sender + " \n\r " +
                                        "Email: " + input.Feedback.EmailAddress + " \n\r " +
                                       "Company: " + input.Feedback.CompanyName + " \n\r " +
                                       "Comments: " + input.Feedback.Comment + " \n\r " +
                                       " ";
                            using (var mailMessage = new MailMessage(
                                from: input.From,
                                to: input.To,
                                subject: $"TRACC Support mail from [{input.Feedback.Sender} at {input.Feedback.CompanyName}]",
                                body: body))
                            {

                                // Disposing the MailMessage also disposes the attachments added
                                // here, so the input's Attachment objects cannot be reused
                                // afterwards.
                                input.Attachments?.ForEach(attachment => mailMessage.Attachments.Add(attachment));
                                result.Progress = ReportProgress($"Sending mail to {input.To}");
                                await smtpClient.SendMailAsync(mailMessage);
                                result.Progress = ReportCompleted($"Mail message successfully sent to {input.To} from [{input.Feedback.Sender} at {input.Feedback.CompanyName}]");
                            }
                        }
                    }
                    else
                        result.Progress = ReportInternalFailureOccured("Could Complete operation, Internet connection is not available.");
                }
                catch (System.Exception exi)
                {
                    // Any exception from the connectivity check, message building or send becomes
                    // the result's progress, and the method still returns normally.
                    result.Progress = ReportException(exi);
                }
            }
            else
                result.Progress = ReportInvalidInput(validationResult);

            return result;

        }
    }
}
