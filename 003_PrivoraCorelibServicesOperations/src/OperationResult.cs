using System;
using System.Collections.Generic;
using Privora.Corelib.Common.HotBase;

namespace Privora.Corelib.Services.Operations
{
    // -------------------------- OPERATION RESULT CLASS ----------------
    /// <summary>
    /// Pairs the input of one operation call with the last progress report of that call.
    /// </summary>
    public class OperationResult<TInput> : HotModel where TInput : OperationInput
    {
        public OperationResult(TInput input, OperationProgress progress) : base(Guid.NewGuid())
        {
            Input = input;
            Progress = progress;
        }

        // -------------------------- PROPERTIES ------------------
        public TInput Input { get; }

        public OperationProgress Progress { get; set; }

        // ------------------------------------ FROM IMODEL INTERFACE  -------------------------

        /// <summary>
        /// Equal when the other result is of the same type and Input and Progress are equal; both
        /// null counts as equal.
        /// </summary>
        public override bool Equals(object obj) =>
            obj is OperationResult<TInput> other && other.GetType() == GetType() &&
            Equals(other.Input, Input) &&
            Equals(other.Progress, Progress);

        // -------------------------- OVERRIDE BASE METHODS ---------
        public override int GetHashCode() => base.GetHashCode();

        public override IEnumerable<HotParam> GetState() =>
            CombineStates(base.GetState(), Progress?.GetState() ?? new List<HotParam>());

        /// <summary>
        /// Imports the other result's input and progress into this one's.
        /// </summary>
        public override void ImportFrom(HotModel input)
        {
            base.ImportFrom(input);
            var result = CastInput<OperationResult<TInput>>(input);

            if (result.Input != null) Input?.ImportFrom(result.Input);
            if (result.Progress != null)
            {
                if (Progress == null) Progress = result.Progress.DeepClone<OperationProgress>();
                else Progress.ImportFrom(result.Progress);
            }
        }

        protected override HotModel PerformClone() => MemberwiseClone() as OperationResult<TInput>;

        protected override HotModel PerformDeepClone() =>
            new OperationResult<TInput>(Input?.DeepClone<TInput>(), Progress?.DeepClone<OperationProgress>());
    }
    // -------------------------- END ---------------------
}
