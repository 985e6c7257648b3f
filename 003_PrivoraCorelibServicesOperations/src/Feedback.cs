/*
 * Holds one sender's feedback as a HotModel whose id is a new Guid. Equality compares the four
 * text fields through the base Equals helper. GetState lists Sender, EmailAddress and Comment,
 * adds CompanyName last when it has text, and joins them with the base state. ImportFrom runs the
 * base import first, then copies all four fields from the cast input.
 */
using System;
using System.Collections.Generic;
using Privora.Corelib.Common.HotBase;

namespace Privora.Corelib.Services.Operations
{
    /// <summary>
    /// The sender's feedback that MailFeedbackService puts into the mail body.
    /// </summary>
    public class Feedback : HotModel
    {
        public Feedback() : base(Guid.NewGuid())
        {
        }

        public string Comment { get; set; }
        public string CompanyName { get; set; }
        public string EmailAddress { get; set; }
        public string Sender { get; set; }

        public override bool Equals(object obj) =>
            Equals(obj as Feedback, x =>
                x.Sender == Sender &&
                x.EmailAddress == EmailAddress &&
                x.CompanyName == CompanyName &&
                x.Comment == Comment);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// The company name is optional and is left out when blank.
        /// </summary>
        public override IEnumerable<HotParam> GetState()
        {
            var state = new List<HotParam>
            {
                new HotParam(nameof(Sender), Sender),
                new HotParam(nameof(EmailAddress), EmailAddress),
                new HotParam(nameof(Comment), Comment)
            };
            if (!string.IsNullOrWhiteSpace(CompanyName))
                state.Add(new HotParam(nameof(CompanyName), CompanyName));

            return CombineStates(base.GetState(), state);
        }

        public override void ImportFrom(HotModel input)
        {
            base.ImportFrom(input);
            var feedback = CastInput<Feedback>(input);
            Sender = feedback.Sender;
            EmailAddress = feedback.EmailAddress;
            CompanyName = feedback.CompanyName;
            Comment = feedback.Comment;
        }

        /// <summary>
        /// MemberwiseClone copies every field, base ones included, so this shallow clone keeps the
        /// source's id.
        /// </summary>
        protected override HotModel PerformClone() => MemberwiseClone() as Feedback;

        /// <summary>
        /// The constructor draws a new Guid, so the deep clone gets a different id. Equals ignores
        /// ids, so the clone still equals its source.
        /// </summary>
        protected override HotModel PerformDeepClone() =>
            new Feedback { Sender = Sender, EmailAddress = EmailAddress, CompanyName = CompanyName, Comment = Comment };
    }
}
