/*
 * Holds the source and destination paths for a file copy as a model that can compare itself,
 * report its state, take values from another instance and clone itself. Equality checks both paths
 * through the base Equals helper. GetState appends both paths to the base state. ImportFrom copies
 * both paths after the base import runs.
 */
using System.Collections.Generic;
using Privora.Corelib.Common.HotBase;

namespace Privora.Corelib.Services.Operations
{
    // -------------------------- OPERATION INPUT CLASS ---------------------
    public class CopyFileInput : OperationInput
    {
        // ---------------------------------------------- PROPERTIES ---------------------------------------------

        public string DestinationFilePath { get; set; }
        public string SourceFilePath { get; set; }

        // ------------------------------------ FROM IMODEL INTERFACE  -------------------------

        public override bool Equals(object obj) =>
            Equals(obj as CopyFileInput, x =>
                x.SourceFilePath == SourceFilePath &&
                x.DestinationFilePath == DestinationFilePath);

        // -------------------------- OVERRIDE BASE METHODS---------
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// The base state comes first, followed by SourceFilePath and then DestinationFilePath.
        /// </summary>
        public override IEnumerable<HotParam> GetState() =>
            HotModel.CombineStates(base.GetState(),
                    new List<HotParam>
                    {
                        new HotParam(nameof(SourceFilePath), SourceFilePath),
                        new HotParam(nameof(DestinationFilePath), DestinationFilePath)
                    }
            );

        public override void ImportFrom(HotModel input)
        {
            base.ImportFrom(input);
            // CastInput turns the general model into this type so its two paths can be read.
            var newInput = CastInput<CopyFileInput>(input);
            // Both paths are overwritten, even with null when the source instance holds null.
            SourceFilePath = newInput.SourceFilePath;
            DestinationFilePath = newInput.DestinationFilePath;
        }


        /// <summary>
        /// MemberwiseClone makes a shallow copy that shares the same string references, which is
        /// enough because strings are immutable.
        /// </summary>
        protected override HotModel PerformClone() => MemberwiseClone() as CopyFileInput;


        /// <summary>
        /// Builds a fresh instance that carries only the two paths.
        /// </summary>
        protected override HotModel PerformDeepClone() =>
            new CopyFileInput
            { SourceFilePath = SourceFilePath, DestinationFilePath = DestinationFilePath };
    }
    // -------------------------- END ---------------------
}
