/*
 * Checks a setup installer input before it is used. The category and the path must contain
 * non-whitespace text, the path must name an existing file at validation time, and the start
 * settings must be set.
 */
using System.Diagnostics;
using System.IO;
using Privora.Corelib.Common.HotBase.Validators;
using FluentValidation;

namespace Privora.Corelib.Services.Operations
{
    public class SetupInstallerInputValidator : ValidatorBase<SetupInstallerInput>
    {
        // Methods

        public SetupInstallerInputValidator()
        {
            base.RuleFor<string>(x => x.Category, CascadeMode.Continue, x => x.ShouldNotBeNullOrWhitespace<SetupInstallerInput>("{PropertyName} should not be null or whitespace."));
            base.RuleFor<string>(x => x.FilePath, CascadeMode.Continue, x => x.ShouldNotBeNullOrWhitespace<SetupInstallerInput>("{PropertyName} should not be null or whitespace."));
            // File.Exists returns false for a blank path, so with Continue a blank path reports
            // both the whitespace failure and this one.
            base.RuleFor<string>(x => x.FilePath, CascadeMode.Continue, x => x.Must(File.Exists)).WithMessage("{PropertyName} should be exist.");
            base.RuleFor<ProcessStartInfo>(x => x.ProcessStartInfo, CascadeMode.Continue, x => x.Must(y => y != null)).WithMessage("{PropertyName} should be provided.");
        }
    }
}
