/*
 * Pairs a MailFeedbackInput with an OperationProgress as the outcome of a feedback send, exposes
 * the input's From and To, and compares, imports and clones both parts.
 */
using Privora.Corelib.Common.HotBase;

namespace Privora.Corelib.Services.Operations
{
    public class MailFeedbackResult : OperationResult<MailFeedbackInput>
    {
        public string From =>Input?.From;
        public string To => Input?.To;

        public MailFeedbackResult(MailFeedbackInput input, OperationProgress progress) : base(input, progress)
        {
        }

        public override bool Equals(object obj) =>
             base.Equals(obj as MailFeedbackResult, x =>
               (x.Input?.Equals(Input) ?? Input == null)
               && (x.Progress?.Equals(Progress) ?? Progress == null)

               );

        public override int GetHashCode() => base.GetHashCode();

        public override void ImportFrom(HotModel input)
        {
            base.ImportFrom(input);
            var cInput = CastInput<MailFeedbackResult>(input);
            // Imports into the existing Input and Progress objects instead of replacing them, so
            // references already held to them stay valid.
            Input.ImportFrom(cInput.Input);
            Progress.ImportFrom(cInput.Progress);
        }

        protected override HotModel PerformClone() => MemberwiseClone() as MailFeedbackResult;
        protected override HotModel PerformDeepClone() => new MailFeedbackResult(Input.DeepClone<MailFeedbackInput>(), Progress.DeepClone<OperationProgress>());
    }
}
