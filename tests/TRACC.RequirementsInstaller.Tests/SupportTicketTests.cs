/*
 * Writes a feedback ticket with MailingService.Send to an .eml file in a temporary folder, then
 * checks the file's text for the sender, the subject built from the company name, the comment and
 * the attachment's file name.
 */
using System.IO;
using System.Net.Mail;
using Core.Contract.Mailing;
using Core.Service.Mailing;
using Xunit;

namespace TRACC.RequirementsInstaller.Tests
{
    public class SupportTicketTests
    {
        [Fact]
        public void TicketIsWrittenAsEmlWithTheLogArchiveAttached()
        {
            // As FeedbackViewModel creates the ticket: MailFile.eml beside the log archive.
            var folder = Directory.CreateTempSubdirectory().FullName;
            var logZipFilePath = Path.Combine(folder, "TRACCLogs.zip");
            // A few bytes suffice here, since the test checks only that the attachment's file name
            // appears in the message.
            File.WriteAllBytes(logZipFilePath, new byte[] { 0x50, 0x4B, 0x05, 0x06 });
            var emlFile = Path.Combine(folder, "MailFile.eml");
            var feedback = new Feedback { SenderEmail = "user@example.com", CompanyName = "Example Ltd", Comment = "LocalDB check fails." };

            // Disposing the attachment after Send releases its hold on the archive file.
            using (var attachment = new Attachment(logZipFilePath))
            {
                // Given the .eml path, Send writes the message there, so the assertions read that
                // file.
                new MailingService().Send(feedback, emlFile, new[] { attachment });
            }

            var eml = File.ReadAllText(emlFile);
            Assert.Contains("From: user@example.com", eml);
            // The subject is "Feedback from" followed by CompanyName.
            Assert.Contains("Subject: Feedback from Example Ltd", eml);
            Assert.Contains("LocalDB check fails.", eml);
            Assert.Contains("TRACCLogs.zip", eml);
        }
    }
}
