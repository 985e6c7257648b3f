/*
 * FluentValidation rules for strings, each failing with Error severity: a mail-address check, a
 * null-or-empty check, and a null-or-whitespace check that NotEmptyString also calls.
 */
using System.Net.Mail;
using FluentValidation;
using Privora.Corelib.Common.HotBase.Validators;

namespace Privora.Corelib.Common.HotBase.Validators
{
    public static class StringValidators
    {
        public static IRuleBuilderOptions<T, string> ShouldBeValidMailAddress<T>(this IRuleBuilder<T, string> ruleBuilder, string message = ValidationMessages.ShouldBeValidMailAddress)
        {
            return ruleBuilder
                .Must(x =>
                {
                    try
                    {
                        return new MailAddress(x).Address == x;
                    }
                    catch
                    {
                        // Any exception from parsing, including for null or empty input, counts as
                        // invalid instead of escaping the validator.
                        return false;
                    }
                })
                .WithMessage(message)
                .WithSeverity(Severity.Error);
        }

        public static IRuleBuilderOptions<T, string> ShouldNotBeNullOrEmpty<T>(this IRuleBuilder<T, string> ruleBuilder, string message = ValidationMessages.ShouldNotBeNullOrEmpty)
        {
            // Whitespace-only text such as " " passes here; ShouldNotBeNullOrWhitespace rejects
            // it.
            return ruleBuilder
                .Must(x => !string.IsNullOrEmpty(x))
                .WithMessage(message)
                .WithSeverity(Severity.Error);
        }

        /// <summary>
        /// Same test as ShouldNotBeNullOrWhitespace, the way FluentValidation's NotEmpty treats
        /// strings.
        /// </summary>
        public static IRuleBuilderOptions<T, string> NotEmptyString<T>(this IRuleBuilder<T, string> ruleBuilder, string message = ValidationMessages.ShouldNotBeNullOrWhitespace)
        {
            return ruleBuilder.ShouldNotBeNullOrWhitespace(message);
        }

        public static IRuleBuilderOptions<T, string> ShouldNotBeNullOrWhitespace<T>(this IRuleBuilder<T, string> ruleBuilder, string message = ValidationMessages.ShouldNotBeNullOrWhitespace)
        {
            return ruleBuilder
                .Must(x => !string.IsNullOrWhiteSpace(x))
                .WithMessage(message)
                .WithSeverity(Severity.Error);
        }
    }
}
