/*
 * Pairs an UnzipInput and its progress with the list of extracted file paths, and compares that
 * list as a set.
 */
using System.Collections.Generic;
using System.Linq;
using Privora.Corelib.Common.HotBase;

namespace Privora.Corelib.Services.Operations
{
	public class UnzipResult : OperationResult<UnzipInput>
	{
		/// <summary>
		/// The list starts empty, so UnzippedFiles is non-null right after construction.
		/// </summary>
		public UnzipResult(UnzipInput input, OperationProgress progress)
		: base(input, progress) => UnzippedFiles = new List<string>();

		public List<string> UnzippedFiles { get; set; }

		public override bool Equals(object obj) => base.Equals(obj as UnzipResult, x =>
		{
			var same = base.Equals(obj);
			// This is a symmetric difference, so order and duplicates are ignored: ["a","b"]
			// equals ["b","a","a"], while ["a"] and ["a","c"] differ by "c".
			var differences = x.UnzippedFiles.Except(UnzippedFiles).Union(UnzippedFiles.Except(x.UnzippedFiles));
			return same && !differences.Any();
		});

		public override int GetHashCode() => base.GetHashCode();

		public override IEnumerable<HotParam> GetState() => CombineStates(base.GetState(), new List<HotParam>
		{
			new HotParam("UnzippedFiles", UnzippedFiles),
		});

		public override void ImportFrom(HotModel input)
		{
			base.ImportFrom(input);

			var result = HotModel.CastInput<UnzipResult>(input);
			// Takes the other result's list reference, so both results share one list afterwards;
			// PerformDeepClone copies the list instead.
			UnzippedFiles = result.UnzippedFiles;
		}

		protected override HotModel PerformClone() => this.MemberwiseClone() as UnzipResult;

		protected override HotModel PerformDeepClone() => new UnzipResult(Input.DeepClone(), Progress.DeepClone())
		{
			UnzippedFiles = new List<string>(UnzippedFiles)
		};
	}
}
