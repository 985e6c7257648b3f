/*
 * Holds the sender, recipient, feedback record, attachments and SMTP client for one feedback mail.
 * It also supplies the equality, state snapshot, import and clone behaviour that the operation
 * base types call. Equality compares From, To, Feedback and the attachments, but never the SMTP
 * client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Privora.Corelib.Common.HotBase;
using System.Net.Mail;

namespace Privora.Corelib.Services.Operations
{
    public class MailFeedbackInput : OperationInput
    {
        public List<Attachment> Attachments { get; set; }
        public Feedback Feedback { get; set; }
        public string From { get; set; }
        public SmtpClient SmtpClient { get; set; }
        public string To { get; set; }

        public override bool Equals(object obj) =>
            base.Equals(obj as MailFeedbackInput, x =>
            {
                var basicEqual = x.From == From
                    && x.To == To
                    && x.Feedback.Equals(Feedback);

                // This is the symmetric difference of the two attachment lists, so order and
                // repeats are ignored: [a, b] and [b, a, a] give an empty set and compare equal.
                var areNotEqual = x.Attachments.Except(Attachments).Union(Attachments.Except(x.Attachments));

                return basicEqual && areNotEqual.Any() == false;
            });

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// The snapshot records only the attachment count and the client's host and port, merged
        /// with the feedback's own state. A null client or list yields null values instead of
        /// throwing.
        /// </summary>
        public override IEnumerable<HotParam> GetState() =>
            HotModel.CombineStates(
                new List<HotParam>()
                {
                    new HotParam(nameof(From), From),
                    new HotParam(nameof(To), To),
                    new HotParam(nameof(Attachments), Attachments?.Count),
                    new HotParam(nameof(SmtpClient.Host), SmtpClient?.Host),
                    new HotParam(nameof(SmtpClient.Port), SmtpClient?.Port),
                },
                Feedback?.GetState()
                );


        public override void ImportFrom(HotModel input)
        {
            base.ImportFrom(input);
            var cInput = CastInput<MailFeedbackInput>(input);
            // References are copied, so both inputs then share the same feedback, client and
            // attachment list.
            From = cInput.From;
            To = cInput.To;
            Feedback = cInput.Feedback;
            SmtpClient = cInput.SmtpClient;
            Attachments = cInput.Attachments;
        }

        protected override HotModel PerformClone() => MemberwiseClone() as MailFeedbackInput;
        /// <summary>
        /// The list is new but holds the same Attachment objects, and the SmtpClient is shared, so
        /// disposing either clone's client or attachments affects the other.
        /// </summary>
        protected override HotModel PerformDeepClone() =>
            new MailFeedbackInput()
            {
                From = From,
                To = To,
                Attachments = new List<Attachment>(Attachments),
                Feedback = Feedback.DeepClone<Feedback>(),
                SmtpClient = SmtpClient
            };
    }
}
