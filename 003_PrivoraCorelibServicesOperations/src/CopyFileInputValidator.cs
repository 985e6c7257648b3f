/*
 * Validation rules for a copy request: the source path must be non-blank and name an existing
 * file, and the destination path must be non-blank.
 */
using System.IO;
using FluentValidation;
using Privora.Corelib.Common.HotBase.Validators;

namespace Privora.Corelib.Services.Operations
{
    // -------------------------- OPERATION INPUT VALIDATOR CLASS ---------------------
    public class CopyFileInputValidator : ValidatorBase<CopyFileInput>
    {
        public CopyFileInputValidator()
        {
            RuleFor(x => x.SourceFilePath)
                .ShouldNotBeNullOrWhitespace();
            // File.Exists returns false for null or blank paths, so this rule also fails whenever
            // the rule above does.
            RuleFor(x => x.SourceFilePath)
                .Must(File.Exists);

            RuleFor(x => x.DestinationFilePath)
                .ShouldNotBeNullOrWhitespace();
        }
    }
    // -------------------------- END ---------------------
}
