/*
 * Validation rules for a download request: the link and the target path must both be non-blank.
 * The link's format is not checked.
 */
using Privora.Corelib.Common.HotBase.Validators;

namespace Privora.Corelib.Services.Operations
{
    // -------------------------- OPERATION INPUT VALIDATOR CLASS ---------------------
    public class DownloadFileInputValidator : ValidatorBase<DownloadFileInput>
    {
        public DownloadFileInputValidator()
        {
            // A non-blank but malformed link passes here and fails later, when the service builds
            // a Uri from it.
            RuleFor(x => x.DownloadLink).ShouldNotBeNullOrWhitespace();

            RuleFor(x => x.DownloadedFilePath).ShouldNotBeNullOrWhitespace();
        }
    }
    // -------------------------- END ---------------------
}
