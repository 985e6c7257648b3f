/*
 * FluentValidation rules for int values, each failing with Error severity and a shared default
 * message template.
 */
using FluentValidation;
using Privora.Corelib.Common.HotBase.Validators;

namespace Privora.Corelib.Common.HotBase.Validators
{
    public static class NumericValidators
    {
        /// <summary>
        /// Zero fails along with negatives: -5 and 0 fail, 1 passes.
        /// </summary>
        public static IRuleBuilderOptions<T, int> ShouldNotBeLessThanOrEqualsToZero<T>(this IRuleBuilder<T, int> ruleBuilder, string message = ValidationMessages.ShouldNotBeLessThanOrEqualsToZero)
        {
            return ruleBuilder
                .Must(x => x > 0)
                .WithMessage(message)
                .WithSeverity(Severity.Error);
        }

        /// <summary>
        /// Only 0 fails; negative values such as -5 pass.
        /// </summary>
        public static IRuleBuilderOptions<T, int> ShouldNotBeZero<T>(this IRuleBuilder<T, int> ruleBuilder, string message = ValidationMessages.ShouldNotBeZero)
        {
            return ruleBuilder
                .Must(x => x != 0)
                .WithMessage(message)
                .WithSeverity(Severity.Error);
        }
    }
}
