/*
 * Holds a download link and the local file path to save it to, as a model that can compare itself,
 * report its state, take values from another instance and clone itself. Equality checks both
 * values through the base Equals helper. GetState appends them to the base state. ImportFrom
 * copies both values after the base import runs.
 */
using System.Collections.Generic;
using Privora.Corelib.Common.HotBase;

namespace Privora.Corelib.Services.Operations
{
    // -------------------------- OPERATION INPUT CLASS ---------------------
    public class DownloadFileInput : OperationInput
    {
        // ---------------------------------------------- PROPERTIES ---------------------------------------------

        public string DownloadedFilePath { get; set; }
        public string DownloadLink { get; set; }

        // ------------------------------------ FROM IMODEL INTERFACE  -------------------------

        public override bool Equals(object obj) =>
            Equals(obj as DownloadFileInput, x =>
                x.DownloadedFilePath == DownloadedFilePath &&
                x.DownloadLink == DownloadLink);

        // -------------------------- OVERRIDE BASE METHODS---------
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// The base state comes first, followed by DownloadLink and then DownloadedFilePath.
        /// </summary>
        public override IEnumerable<HotParam> GetState() =>
            HotModel.CombineStates(base.GetState(),
                    new List<HotParam>
                    {
                        new HotParam(nameof(DownloadLink), DownloadLink),
                        new HotParam(nameof(DownloadedFilePath), DownloadedFilePath)
                    }
            );

        public override void ImportFrom(HotModel input)
        {
            base.ImportFrom(input);
            // CastInput turns the general model into this type so its link and path can be read.
            var newInput = CastInput<DownloadFileInput>(input);
            // Both values are overwritten, even with null when the source instance holds null.
            DownloadedFilePath = newInput.DownloadedFilePath;
            DownloadLink = newInput.DownloadLink;
        }


        /// <summary>
        /// MemberwiseClone makes a shallow copy that shares the same string references.
        /// </summary>
        protected override HotModel PerformClone() => MemberwiseClone() as DownloadFileInput;


        /// <summary>
        /// Builds a fresh instance that carries only the link and the path.
        /// </summary>
        protected override HotModel PerformDeepClone() =>
            new DownloadFileInput
            { DownloadLink = DownloadLink, DownloadedFilePath = DownloadedFilePath };
    }
    // -------------------------- END ---------------------
}
