/*
 * Collects HistoryLog entries in a thread-safe queue, in the order they were written. Log and its
 * level shortcuts add entries only while Enabled is true, whereas LogAnyway always adds them. The
 * shortcuts pass the compiler-filled caller info down, so each entry names the code that called
 * the logger. Readers can count the entries, take the first or last one, compare them with another
 * set, or clear the whole history.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Privora.Corelib.Common.HotBase
{
    public class HistoryLogger : IHotState
    {
        public HistoryLogger()
        {
            History = new ConcurrentQueue<HistoryLog>();
            Enabled = true;
        }

        public HistoryLogger(bool enabled)
        {
            History = new ConcurrentQueue<HistoryLog>();
            Enabled = enabled;
        }

        public HistoryLogger(bool enabled, IEnumerable<HistoryLog> logs)
        {
            History = new ConcurrentQueue<HistoryLog>();

            // Each seed entry is deep-cloned and added through LogAnyway before Enabled is set.
            // The seed is therefore kept even when the logger starts disabled, and later edits to
            // the source entries do not reach this history. A null sequence gives an empty
            // history.
            logs?.ToList().ForEach(x =>
            {
                var deepCopy = x.DeepClone<HistoryLog>();
                LogAnyway(deepCopy);
            });

            Enabled = enabled;
        }

        public HistoryLogger(IEnumerable<HistoryLog> logs) : this(true, logs)
        {
        }

        public bool Enabled { get; set; }

        /// <summary>
        /// ClearHistory replaces this queue rather than emptying it, so sequences already taken
        /// from GetHistory keep pointing at the old queue.
        /// </summary>
        private ConcurrentQueue<HistoryLog> History { get; set; }

        public virtual bool CheckHistoryWith(IEnumerable<HistoryLog> history)
        {
            // True when at least one given entry equals at least one stored entry under
            // HistoryLog.Equals. Every pair is compared, so the cost grows with the product of the
            // two sizes. An empty input gives false.
            return history.SelectMany(a => History, (a, b) => new { a, b }).Where(a => a.a.Equals(a.b)).Select(a => a.a).Any();
        }

        public void ClearHistory()
        {
            History = new ConcurrentQueue<HistoryLog>();
        }

        public HistoryLog GetFirstHistory()
        {
            return History.FirstOrDefault();
        }

        public IEnumerable<HistoryLog> GetHistory()
        {
            return History.AsEnumerable();
        }

        public int GetHistoryCount()
        {
            return History.Count;
        }

        public long GetHistoryLongCount()
        {
            return History.LongCount();
        }

        public HistoryLog GetLastHistory()
        {
            // Walks the whole queue to reach the newest entry and returns null when the queue is
            // empty.
            return History.LastOrDefault();
        }

        public IEnumerable<HotParam> GetState()
        {
            return new List<HotParam>
            {
                new HotParam("History Enabled", Enabled)
            };
        }

        public void Log(HistoryLog historyLog)
        {
            if (historyLog == null)
            {
                throw new ArgumentNullException(nameof(historyLog));
            }

            // When the logger is disabled, the entry is dropped silently after the null check.
            if (Enabled)
            {
                History.Enqueue(historyLog);
            }
        }

        public void Log(string message, HistoryLogLevel logLevel, [CallerMemberName] string callerName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0)
        {
            var log = new HistoryLog(message, logLevel, callerName, callerFilePath, callerLineNumber);
            Log(log);
        }

        public void LogAnyway(HistoryLog historyLog)
        {
            if (historyLog == null)
            {
                throw new ArgumentNullException(nameof(historyLog));
            }

            History.Enqueue(historyLog);
        }

        public void LogAnyway(string message, HistoryLogLevel logLevel, [CallerMemberName] string callerName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0)
        {
            var log = new HistoryLog(message, logLevel, callerName, callerFilePath, callerLineNumber);
            History.Enqueue(log);
        }

        public void LogCritical(string message, [CallerMemberName] string callerName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0)
        {
            // Caller info is passed on explicitly; otherwise Log would record LogCritical itself
            // as the caller. The other level shortcuts below do the same.
            Log(message, HistoryLogLevel.Critical, callerName, callerFilePath, callerLineNumber);
        }

        public void LogError(string message, [CallerMemberName] string callerName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0)
        {
            Log(message, HistoryLogLevel.Error, callerName, callerFilePath, callerLineNumber);
        }

        public void LogInformation(string message, [CallerMemberName] string callerName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0)
        {
            Log(message, HistoryLogLevel.Information, callerName, callerFilePath, callerLineNumber);
        }

        public void LogWarning(string message, [CallerMemberName] string callerName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0)
        {
            Log(message, HistoryLogLevel.Warning, callerName, callerFilePath, callerLineNumber);
        }
    }
}
