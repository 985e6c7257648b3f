/*
 * Pairs a ZipInput and its progress with a list of zipped file paths, but equality, import and
 * deep cloning handle only the input and progress.
 */
using System.Collections.Generic;
using Privora.Corelib.Common.HotBase;
using Privora.Corelib.Common.Extensions;

namespace Privora.Corelib.Services.Operations
{
	public class ZipResult : OperationResult<ZipInput>
	{
		public ZipResult(ZipInput input, OperationProgress progress)
		: base(input, progress) => ZippedFiles = new List<string>();

		/// <summary>
		/// Read from Input on every access, so it is null whenever Input is null.
		/// </summary>
		public string ZipFilePath => Input?.ZipFilePath;
		public List<string> ZippedFiles { get; set; }

		public override bool Equals(object obj) => base.Equals(obj as ZipResult, x => 
			(x.Input?.Equals(Input) ?? Input == null) &&
			(x.Progress?.Equals(Progress) ?? Progress == null));

		public override int GetHashCode() => base.GetHashCode();

		public override void ImportFrom(HotModel input)
		{
			base.ImportFrom(input);

			var result = HotModel.CastInput<ZipResult>(input);
			Input.ImportFrom(result.Input);
			// ZippedFiles is not imported and keeps its current contents.
			Progress.ImportFrom(result.Progress);
		}

		protected override HotModel PerformClone() => this.MemberwiseClone() as ZipResult;

		/// <summary>
		/// ZippedFiles is not copied; the clone starts with the empty list that the constructor
		/// creates.
		/// </summary>
		protected override HotModel PerformDeepClone() => new ZipResult(Input.DeepClone(), Progress.DeepClone());
	}
}
