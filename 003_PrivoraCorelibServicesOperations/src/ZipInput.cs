/*
 * Describes one archive request: the directory to read, which files to pick by search pattern and
 * option, where to write the zip, and an optional password. It also provides value equality, state
 * reporting, import and cloning.
 */
using System.Collections.Generic;
using System.IO;
using Privora.Corelib.Common.HotBase;

namespace Privora.Corelib.Services.Operations
{
	public class ZipInput : OperationInput
	{
		public string ZipFilePath { get; set; }
		public string Password { get; set; }
		public string SearchPattern { get; set; }
		public SearchOption SearchOption { get; set; }
		public string SourceDirectory { get; set; }

		/// <summary>
		/// All five settings take part in equality, including Password and SearchOption, which
		/// GetState below does not report.
		/// </summary>
		public override bool Equals(object obj)
		=> base.Equals(obj as ZipInput,
			x => x.SourceDirectory == SourceDirectory &&
			x.ZipFilePath == ZipFilePath &&
			x.SearchPattern == SearchPattern &&
			x.SearchOption == SearchOption &&
			x.Password == Password);

		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Appends these three parameters after the base class's own state through CombineStates.
		/// </summary>
		public override IEnumerable<HotParam> GetState() => CombineStates(base.GetState(), new List<HotParam>
		{
			new HotParam("SourceDirectory", SourceDirectory),
			new HotParam("ZipFilePath", ZipFilePath),
			new HotParam("SearchPattern", SearchPattern)
		});

		public override void ImportFrom(HotModel input)
		{
			base.ImportFrom(input);

			var zipInput = HotModel.CastInput<ZipInput>(input);
			SourceDirectory = zipInput.SourceDirectory;
			ZipFilePath = zipInput.ZipFilePath;
			SearchPattern = zipInput.SearchPattern;
			SearchOption = zipInput.SearchOption;
			// Copies all five settings, including the two that GetState leaves out.
			Password = zipInput.Password;
		}

		protected override HotModel PerformClone() => this.MemberwiseClone() as ZipInput;

		/// <summary>
		/// Strings and the SearchOption enum value are immutable, so this copy shares nothing
		/// mutable with the original.
		/// </summary>
		protected override HotModel PerformDeepClone()
		=> new ZipInput
		{
			SourceDirectory = SourceDirectory,
			ZipFilePath = ZipFilePath,
			SearchPattern = SearchPattern,
			SearchOption = SearchOption,
			Password = Password
		};
	}
}
