using Privora.Corelib.Common.HotBase.Validators;
using FluentValidation;

namespace Privora.Corelib.Services.Operations
{
    public class FeedbackValidator : ValidatorBase<Feedback>
    {
        public FeedbackValidator()
        {
            // The company name is optional; sender, a valid address and a comment are required.
            base.RuleFor<string>(x => x.Sender, CascadeMode.Continue, x => x.ShouldNotBeNullOrWhitespace<Feedback>());
            base.RuleFor<string>(x => x.EmailAddress, CascadeMode.Continue, x => x.ShouldBeValidMailAddress<Feedback>());
            base.RuleFor<string>(x => x.Comment, CascadeMode.Continue, x => x.ShouldNotBeNullOrWhitespace<Feedback>());
        }
    }
}
