/*
 * FluentValidation rules for an SmtpClient value, each failing with Error severity. The host and
 * port rules count a null client as a failure too, so they give a result without a separate null
 * rule.
 */
using System.Net.Mail;
using FluentValidation;
using Privora.Corelib.Common.HotBase.Validators;

namespace Privora.Corelib.Common.HotBase.Validators
{
    public static class SMTPClientValidators
    {
        public static IRuleBuilderOptions<T, SmtpClient> ShouldHaveValidHost<T>(this IRuleBuilder<T, SmtpClient> ruleBuilder, string message = ValidationMessages.ShouldHaveValidHost)
        {
            // A host made only of whitespace, such as " ", fails as well as a null or empty one.
            return ruleBuilder
                .Must(x => x != null && !string.IsNullOrWhiteSpace(x.Host))
                .WithMessage(message)
                .WithSeverity(Severity.Error);
        }

        public static IRuleBuilderOptions<T, SmtpClient> ShouldHaveValidPort<T>(this IRuleBuilder<T, SmtpClient> ruleBuilder, string message = ValidationMessages.ShouldHaveValidPort)
        {
            // A port of 0 fails along with negative ports.
            return ruleBuilder
                .Must(x => x != null && x.Port > 0)
                .WithMessage(message)
                .WithSeverity(Severity.Error);
        }

        /// <summary>
        /// Its default message is the ShouldNotBeNullOrEmpty template.
        /// </summary>
        public static IRuleBuilderOptions<T, SmtpClient> ShouldNotBeNull<T>(this IRuleBuilder<T, SmtpClient> ruleBuilder, string message = ValidationMessages.ShouldNotBeNullOrEmpty)
        {
            return ruleBuilder
                .Must(x => x != null)
                .WithMessage(message)
                .WithSeverity(Severity.Error);
        }
    }
}
