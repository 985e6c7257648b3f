/*
 * Holds a setup installer input together with its operation progress, and gives value equality,
 * in-place import, and shallow or deep copying over those two parts.
 */
using System;
using Privora.Corelib.Common.HotBase;
using Privora.Corelib.Common.Extensions;

namespace Privora.Corelib.Services.Operations
{
	public class SetupInstallerResult : OperationResult<SetupInstallerInput>
	{
		public SetupInstallerResult(SetupInstallerInput input, OperationProgress progress)
		: base(input, progress) { }

		/// <summary>
		/// Input and Progress are each compared in a way that tolerates null, so a null part
		/// matches only another null part.
		/// </summary>
		public override bool Equals(object obj) => base.Equals(obj as SetupInstallerResult, x => 
			(x.Input?.Equals(Input) ?? Input == null) && 
			(x.Progress?.Equals(Progress) ?? Progress == null));

		public override int GetHashCode() => base.GetHashCode();

		public override void ImportFrom(HotModel input)
		{
			base.ImportFrom(input);

			var result = HotModel.CastInput<SetupInstallerResult>(input);
			// Copies values into the existing Input and Progress objects instead of replacing the
			// references, so both must already be non-null.
			Input.ImportFrom(result.Input);
			Progress.ImportFrom(result.Progress);
		}

		/// <summary>
		/// The shallow copy shares its Input and Progress objects with the original;
		/// PerformDeepClone below clones both.
		/// </summary>
		protected override HotModel PerformClone() => this.MemberwiseClone() as SetupInstallerResult;

		protected override HotModel PerformDeepClone() => 
			new SetupInstallerResult(Input.DeepClone(), Progress.DeepClone());
	}
}
