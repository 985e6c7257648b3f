/*
 * Declares the checks run on a mail feedback input. Both addresses must be valid mail addresses.
 * The SMTP client must be present and have a valid host and port. The nested feedback is checked
 * by its own validator. Every rule uses CascadeMode.Continue, so all failing checks on a property
 * are reported instead of stopping at the first.
 */
using Privora.Corelib.Common.HotBase.Validators;
using FluentValidation;

namespace Privora.Corelib.Services.Operations
{
    public class MailFeedbackInputValidator : ValidatorBase<MailFeedbackInput>
    {
        // Methods

        public MailFeedbackInputValidator()
        {
            base.RuleFor<string>(x => x.From, CascadeMode.Continue, x => x.ShouldBeValidMailAddress<MailFeedbackInput>("{PropertyName} Should be a valid mail address."));
            base.RuleFor<string>(x => x.To, CascadeMode.Continue, x => x.ShouldBeValidMailAddress<MailFeedbackInput>("{PropertyName} Should be a valid mail address."));
            base.RuleFor<System.Net.Mail.SmtpClient>(x => x.SmtpClient, CascadeMode.Continue, x => x.ShouldNotBeNull<MailFeedbackInput>("{PropertyName} should not be null or empty."));
            base.RuleFor<System.Net.Mail.SmtpClient>(x => x.SmtpClient, CascadeMode.Continue, x => x.ShouldHaveValidHost<MailFeedbackInput>("{PropertyName} Should have valid host."));
            base.RuleFor<System.Net.Mail.SmtpClient>(x => x.SmtpClient, CascadeMode.Continue, x => x.ShouldHaveValidPort<MailFeedbackInput>("{PropertyName} Should have valid host."));
            // The nested Feedback object is handed to FeedbackValidator with an empty rule-set
            // list.
            base.RuleFor<Feedback>(x => x.Feedback, CascadeMode.Continue, x => x.SetValidator(new FeedbackValidator(), System.Array.Empty<string>()));
        }
    }
}
