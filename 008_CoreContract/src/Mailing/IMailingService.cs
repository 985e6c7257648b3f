using System.Collections.Generic;
using System.Net.Mail;

namespace Core.Contract.Mailing
{
    /// <summary>
    /// Sends a feedback message with attachments; the message is also written to an .eml file.
    /// </summary>
    public interface IMailingService
    {
        void Send(Feedback feedback, string emlFile, IEnumerable<Attachment> attachments);
    }
}
