/*
 * Declares an asynchronous, cancellable send operation that maps a MailFeedbackInput to a
 * MailFeedbackResult.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Privora.Corelib.Services.Operations
{
    public interface IMailFeedbackService : IHotOperation
    {
        Task<MailFeedbackResult> SendAsync(MailFeedbackInput input, CancellationToken token);
    }
}
