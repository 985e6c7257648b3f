/*
 * Requires non-empty destination and source paths, with the source ending in .zip and existing at
 * validation time.
 */
using System.IO;
using Privora.Corelib.Common.HotBase.Validators;
using FluentValidation;

namespace Privora.Corelib.Services.Operations
{
	public class UnzipInputValidator : ValidatorBase<UnzipInput>
	{
		public UnzipInputValidator()
		: base()
		{
			RuleFor(x => x.DestinationDirectory).NotEmptyString();
			RuleFor(x => x.SourceFilePath).NotEmptyString();
			// Example: "Data.ZIP" passes, but "data.zip.bak" fails because its extension is
			// ".bak".
			RuleFor(x => x.SourceFilePath).Must(y => Path.GetExtension(y)?.ToLower() == ".zip").WithMessage("File Extension should be in *.zip format");
			RuleFor(x => x.SourceFilePath).Must(File.Exists);
		}
	}
}
