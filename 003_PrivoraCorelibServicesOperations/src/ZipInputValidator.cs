/*
 * Requires an existing, non-empty source directory, a non-empty search pattern, and a zip path
 * ending in .zip in any letter case; the zip file itself need not exist yet.
 */
using System.IO;
using Privora.Corelib.Common.HotBase.Validators;
using FluentValidation;

namespace Privora.Corelib.Services.Operations
{
	public class ZipInputValidator : ValidatorBase<ZipInput>
	{
		public ZipInputValidator()
		: base()
		{
			RuleFor(x => x.SourceDirectory).NotEmptyString();
			RuleFor(x => x.SourceDirectory).Must(Directory.Exists);
			RuleFor(x => x.SearchPattern).NotEmptyString();
			RuleFor(x => x.ZipFilePath).NotEmptyString();
			RuleFor(x => x.ZipFilePath).Must(y => Path.GetExtension(y)?.ToLower() == ".zip").WithMessage("File Extension should be in *.zip format");
		}
	}
}
