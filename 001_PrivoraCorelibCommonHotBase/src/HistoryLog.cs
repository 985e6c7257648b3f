/*
 * Represents one immutable log entry: a non-blank message, a level, a timestamp and a HotCallerId
 * saying where the entry was written. Entries are normally built by HistoryLogger from
 * compiler-supplied caller info. Equality and hashing use the time, message and caller. Deep
 * cloning rebuilds the entry through the constructor that takes a time.
 */
using System;
using System.Collections.Generic;

namespace Privora.Corelib.Common.HotBase
{
    public class HistoryLog : HotModel
    {
        public HistoryLog(string message, HistoryLogLevel logLevel, string callerName, string callerFilePath, int callerLineNumber) : base()
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                throw new ArgumentNullException(nameof(message));
            }

            // HotCallerId throws on a blank name or path or on a line number of zero or less, so
            // an entry needs real caller info.
            CallerId = new HotCallerId(callerName, callerFilePath, callerLineNumber);
            LogTime = DateTime.Now;
            Message = message;
            LogLevel = logLevel;
        }

        public HistoryLog(string message, HistoryLogLevel logLevel, DateTime logTime, string callerName, string callerFilePath, int callerLineNumber)
            : this(message, logLevel, callerName, callerFilePath, callerLineNumber)
        {
            // The chained constructor has already stamped the current time; this replaces it only
            // with a time that is set and not in the future.
            if (logTime == DateTime.MinValue || logTime == DateTime.MaxValue || logTime > DateTime.Now)
            {
                throw new ArgumentOutOfRangeException(nameof(logTime));
            }

            LogTime = logTime;
        }

        public HotCallerId CallerId { get; }

        public HistoryLogLevel LogLevel { get; }

        public DateTime LogTime { get; }

        public string Message { get; }

        public override bool Equals(object obj)
        {
            // LogLevel and Id are not compared, so a deep clone, which gets a new Id from the
            // protected base constructor, still equals its source.
            return Equals(obj as HistoryLog, x => x.LogTime == LogTime && x.Message == Message && x.CallerId != null && x.CallerId.Equals(CallerId));
        }

        public override int GetHashCode()
        {
            return Tuple.Create(LogTime, Message, CallerId).GetHashCode();
        }

        public override IEnumerable<HotParam> GetState()
        {
            var baseState = base.GetState();
            var callerState = CallerId.GetState();
            var state = CombineStates(baseState, callerState, new List<HotParam>
            {
                new HotParam(nameof(LogTime), LogTime),
                new HotParam(nameof(Message), Message)
            });

            return state;
        }

        public override string ToString()
        {
            return $"{LogLevel}  {LogTime}  {Message}  {CallerId}";
        }

        protected override HotModel PerformClone()
        {
            return MemberwiseClone() as HistoryLog;
        }

        protected override HotModel PerformDeepClone()
        {
            return new HistoryLog(Message, LogLevel, LogTime, CallerId.Name, CallerId.FilePath, CallerId.LineNumber);
        }
    }
}
