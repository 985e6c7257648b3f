/*
 * FluentValidation rule that fails with Error severity when a Guid equals Guid.Empty;
 * FluentValidation fills in the {PropertyName} in the default message.
 */
using System;
using FluentValidation;
using Privora.Corelib.Common.HotBase.Validators;

namespace Privora.Corelib.Common.HotBase.Validators
{
    public static class GuidValidators
    {
        public static IRuleBuilderOptions<T, Guid> ShouldNotBeEmpty<T>(this IRuleBuilder<T, Guid> ruleBuilder, string message = ValidationMessages.ShouldNotBeEmpty)
        {
            return ruleBuilder
                .Must(x => x != Guid.Empty)
                .WithMessage(message)
                .WithSeverity(Severity.Error);
        }
    }
}
