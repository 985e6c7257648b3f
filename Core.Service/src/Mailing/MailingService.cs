using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using Core.Contract.Mailing;

namespace Core.Service.Mailing
{
    /// <summary>
    /// Writes a feedback message, with its attachments, to an .eml file for the user's mail
    /// program. The support address it goes to is not part of this code base, so the message is
    /// addressed to EmailAddress, or back to the sender when that is empty.
    /// </summary>
    public class MailingService : IMailingService
    {
        public void Send(Feedback feedback, string emlFile, IEnumerable<Attachment> attachments)
        {
            var to = string.IsNullOrWhiteSpace(feedback.EmailAddress) ? feedback.SenderEmail : feedback.EmailAddress;
            using (var message = new MailMessage(feedback.SenderEmail, to))
            {
                message.Subject = string.IsNullOrWhiteSpace(feedback.CompanyName) ? "Feedback" : "Feedback from " + feedback.CompanyName;
                message.Body = feedback.Comment;
                foreach (var attachment in attachments ?? Enumerable.Empty<Attachment>())
                {
                    message.Attachments.Add(attachment);
                }

                // SmtpClient writes the message as a uniquely named .eml file into a pickup folder;
                // that file is then moved to emlFile.
                var pickupFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(pickupFolder);
                try
                {
                    using (var client = new SmtpClient { DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory, PickupDirectoryLocation = pickupFolder })
                    {
                        client.Send(message);
                    }
                    File.Move(Directory.GetFiles(pickupFolder).Single(), emlFile, true);
                }
                finally
                {
                    Directory.Delete(pickupFolder, true);
                }
            }
        }
    }
}
