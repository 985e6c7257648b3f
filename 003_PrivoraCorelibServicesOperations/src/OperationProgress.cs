using System;
using System.Collections.Generic;
using Privora.Corelib.Common.HotBase;

namespace Privora.Corelib.Services.Operations
{
    /// <summary>
    /// One report of an operation: its state, the steps done out of the total, and the message.
    /// Two reports are equal when state, steps and message match.
    /// </summary>
    public class OperationProgress : HotModel
    {
        public OperationProgress(OperationState state, double total, double current, string rawMessage) : base(Guid.NewGuid())
        {
            State = state;
            Total = total;
            Current = current;
            RawMessage = rawMessage;
            ReportTime = DateTime.Now;
        }

        public OperationState State { get; private set; }

        /// <summary>
        /// Only the Completed state counts; every Failed state and Started read false.
        /// </summary>
        public bool Completed => State == OperationState.Completed;

        /// <summary>
        /// True for Completed and every Failed state: the operation has ended.
        /// </summary>
        internal bool Finished => State != OperationState.None && State != OperationState.Started;

        public double Total { get; private set; }

        public double Current { get; private set; }

        /// <summary>
        /// Current out of Total as 0 to 100; 0 while Total is not set.
        /// </summary>
        public double Percentage => Total > 0 ? Math.Min(100d, Math.Round(Current * 100d / Total, 2)) : 0d;

        public string RawMessage { get; private set; }

        public DateTime ReportTime { get; private set; }

        public override bool Equals(object obj) =>
            Equals(obj as OperationProgress, x =>
                x.State == State &&
                x.Total.Equals(Total) &&
                x.Current.Equals(Current) &&
                x.RawMessage == RawMessage);

        public override int GetHashCode() => base.GetHashCode();

        public override IEnumerable<HotParam> GetState()
        {
            var state = new List<HotParam>
            {
                new HotParam(nameof(State), State),
                new HotParam(nameof(Total), Total),
                new HotParam(nameof(Current), Current),
                new HotParam(nameof(Percentage), Percentage)
            };
            // HotParam refuses blank text, so a report without a message leaves it out.
            if (!string.IsNullOrWhiteSpace(RawMessage))
                state.Add(new HotParam(nameof(RawMessage), RawMessage));

            return CombineStates(base.GetState(), state);
        }

        public override void ImportFrom(HotModel input)
        {
            base.ImportFrom(input);
            var progress = CastInput<OperationProgress>(input);
            State = progress.State;
            Total = progress.Total;
            Current = progress.Current;
            RawMessage = progress.RawMessage;
            ReportTime = progress.ReportTime;
        }

        public override string ToString() => $"{State} [{Percentage}%] {RawMessage}";

        protected override HotModel PerformClone() => MemberwiseClone() as OperationProgress;

        protected override HotModel PerformDeepClone() =>
            new OperationProgress(State, Total, Current, RawMessage) { ReportTime = ReportTime };
    }
}
