/*
 * Describes one extraction request: the zip file to read, the folder to extract into and an
 * optional password, with value equality, state reporting, import and cloning.
 */
using System.Collections.Generic;
using Privora.Corelib.Common.HotBase;

namespace Privora.Corelib.Services.Operations
{
	public class UnzipInput : OperationInput
	{
		public string DestinationDirectory { get; set; }
		public string Password { get; set; }
		public string SourceFilePath { get; set; }

		/// <summary>
		/// All three strings are compared with ordinal string equality, so the password affects
		/// equality even though GetState leaves it out.
		/// </summary>
		public override bool Equals(object obj)
		=> base.Equals(obj as UnzipInput,
			x => x.SourceFilePath == SourceFilePath &&
			x.DestinationDirectory == DestinationDirectory && 
			x.Password == Password);

		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Builds a fresh list rather than combining it with base state, and lists only the two
		/// paths.
		/// </summary>
		public override IEnumerable<HotParam> GetState()
		=> new List<HotParam>
		{
			new HotParam("SourceFilePath", SourceFilePath),
			new HotParam("DestinationDirectory", DestinationDirectory)
		};

		public override void ImportFrom(HotModel input)
		{
			base.ImportFrom(input);

			var unzipInput = HotModel.CastInput<UnzipInput>(input);
			DestinationDirectory = unzipInput.DestinationDirectory;
			SourceFilePath = unzipInput.SourceFilePath;
			Password = unzipInput.Password;
		}

		protected override HotModel PerformClone() => this.MemberwiseClone() as UnzipInput;

		/// <summary>
		/// Strings are immutable, so copying the references gives an independent copy of all three
		/// values.
		/// </summary>
		protected override HotModel PerformDeepClone()
		=> new UnzipInput
		{
			SourceFilePath = SourceFilePath,
			DestinationDirectory = DestinationDirectory,
			Password = Password
		};
	}
}
