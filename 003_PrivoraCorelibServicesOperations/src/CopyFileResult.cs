/*
 * Pairs a copy request with its progress report and exposes the request's paths directly; the path
 * properties return null when Input is null. Equality compares the paths, the input and the
 * progress. Importing copies another result's input and progress into the objects already held,
 * rather than replacing them. Deep cloning builds a new result from deep clones of both.
 */
using System;
using Privora.Corelib.Common.HotBase;

namespace Privora.Corelib.Services.Operations
{
    // -------------------------- OPERATION RESULT CLASS ----------------
    public class CopyFileResult : OperationResult<CopyFileInput>
    {
        public CopyFileResult(CopyFileInput input, OperationProgress progress) : base(input, progress)
        {
        }

        // -------------------------- PROPERTIES ------------------
        public string DestinationFilePath => Input?.DestinationFilePath;
        /// <summary>
        /// Reading through Input means these paths always match the request and hold no copies of
        /// their own.
        /// </summary>
        public string SourceFilePath => Input?.SourceFilePath;


        // ------------------------------------ FROM IMODEL INTERFACE  -------------------------
        public override bool Equals(object obj) =>
            Equals(obj as CopyFileResult, x =>
                x.SourceFilePath == SourceFilePath &&
                x.DestinationFilePath == DestinationFilePath &&
                Equals(x.Input, Input) &&
                Equals(x.Progress, Progress));

        // -------------------------- OVERRIDE BASE METHODS ---------

        public override int GetHashCode() => base.GetHashCode();


        public override void ImportFrom(HotModel input)
        {
            base.ImportFrom(input);
            var newOutput = CastInput<CopyFileResult>(input);

            // Both imports write into the existing Input and Progress objects, so both must be
            // non-null here or the call throws.
            Input.ImportFrom(newOutput.Input);
            Progress.ImportFrom(newOutput.Progress);
        }

        protected override HotModel PerformClone() => MemberwiseClone() as CopyFileResult;


        /// <summary>
        /// The input and progress are deep-cloned separately, so the new result shares neither
        /// object with this one.
        /// </summary>
        protected override HotModel PerformDeepClone() =>
            new CopyFileResult(
                    Input.DeepClone<CopyFileInput>(),
                    Progress.DeepClone<OperationProgress>());
    }
    // -------------------------- END ---------------------
}
