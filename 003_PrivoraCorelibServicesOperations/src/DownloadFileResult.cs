/*
 * Pairs a download request with its progress report and exposes the link and target path directly;
 * both return null when Input is null. Equality compares these values, the input and the progress.
 * Importing copies another result's input and progress into the objects already held. Deep cloning
 * builds a new result from deep clones of both.
 */
using System;
using Privora.Corelib.Common.HotBase;

namespace Privora.Corelib.Services.Operations
{
    // -------------------------- OPERATION RESULT CLASS ----------------
    public class DownloadFileResult : OperationResult<DownloadFileInput>
    {
        public DownloadFileResult(DownloadFileInput input, OperationProgress progress) : base(input, progress)
        {
        }

        // -------------------------- PROPERTIES ------------------
        public string DownloadedFilePath => Input?.DownloadedFilePath;
        /// <summary>
        /// Reading through Input means these values always follow the request rather than being
        /// stored separately.
        /// </summary>
        public string DownloadLink => Input?.DownloadLink;


        // ------------------------------------ FROM IMODEL INTERFACE  -------------------------
        public override bool Equals(object obj) =>
            Equals(obj as DownloadFileResult, x =>
                x.DownloadedFilePath == DownloadedFilePath &&
                x.DownloadLink == DownloadLink &&
                Equals(x.Input, Input) &&
                Equals(x.Progress, Progress));

        // -------------------------- OVERRIDE BASE METHODS ---------

        public override int GetHashCode() => base.GetHashCode();


        public override void ImportFrom(HotModel input)
        {
            base.ImportFrom(input);
            var newOutput = CastInput<DownloadFileResult>(input);

            // Both imports write into the existing Input and Progress objects, so both must be
            // non-null here or the call throws.
            Input.ImportFrom(newOutput.Input);
            Progress.ImportFrom(newOutput.Progress);
        }

        protected override HotModel PerformClone() => MemberwiseClone() as DownloadFileResult;


        /// <summary>
        /// The input and progress are deep-cloned separately, so the new result shares neither
        /// object with this one.
        /// </summary>
        protected override HotModel PerformDeepClone() =>
            new DownloadFileResult(
                    Input.DeepClone<DownloadFileInput>(),
                    Progress.DeepClone<OperationProgress>());
    }
    // -------------------------- END ---------------------
}
