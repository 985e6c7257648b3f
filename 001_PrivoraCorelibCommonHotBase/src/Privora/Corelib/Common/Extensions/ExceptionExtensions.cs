/*
 * Formats an exception, its inner-exception chain and any AggregateException members into one
 * multi-line text. GetString resets a shared static counter, adds a header for aggregates, then
 * GetExceptionDetails recurses: GenerateException writes each exception, then its inner exception
 * is written indented. The inner count printed for each exception comes from that shared counter,
 * so it depends on the resets made before each recursive call.
 */
using System;
using System.Text;

namespace Privora.Corelib.Common.Extensions
{
    public static class ExceptionExtensions
    {
        #region Methods

        /// <summary>
        /// One static counter shared by every call of these methods; GetExceptionInnerCount both
        /// reads and adds to it.
        /// </summary>
        private static int _exceptionInnerCount;

        /// <summary>
        /// Trace with the counter at 0 for A -&gt; B -&gt; C: C returns 0, B sets the counter to 1,
        /// A sets it to 2 and returns 2. An AggregateException returns its direct InnerExceptions
        /// count plus the counter, without recursing.
        /// </summary>
        public static int GetExceptionInnerCount(this Exception exception)
        {
            return exception is AggregateException aggregateExpression ? aggregateExpression.InnerExceptions.Count + _exceptionInnerCount :
                exception == null || exception.InnerException == null ?
                        _exceptionInnerCount :
                        _exceptionInnerCount += GetExceptionInnerCount(exception.InnerException) + 1;
        }

        public static string GetString(this Exception exception)
        {
            if (exception == null) return null;
            var builder = new StringBuilder();

            _exceptionInnerCount = 0;

            // Only aggregates get this header; other exceptions go straight to the details.
            if (exception is AggregateException aggregateExpression)
            {
                builder.AppendLine($"Exception: [{exception.GetType().FullName ?? "Not Provided"}] [{exception.GetExceptionInnerCount()}]");
                builder.AppendLine($"Overall Message: [{aggregateExpression.Flatten().Message}]");
            }

            GetExceptionDetails(exception, builder);

            return builder.ToString();
        }

        private static void GenerateException(Exception exception, StringBuilder builder, int exNumber = 0, bool generateAsInner = false)
        {
            if (exception == null) return;

            // The indent is a single tab however deep the inner chain goes.
            var tab = generateAsInner ? "\t" : string.Empty;

            // An exNumber of 0 leaves out the number; aggregate members are numbered from 1.
            builder.AppendLine($"{tab}Exception{(exNumber == 0 ? "" : " " + exNumber)}: [{exception.GetType().FullName ?? "Not Provided"}] [{exception.GetExceptionInnerCount()}]");
            builder.AppendLine($"{tab}Message: [{exception.Message}]");
            builder.AppendLine($"{tab}Source: [{exception.Source}]");
            builder.AppendLine($"{tab}Data Info: [{exception.Data.Count}]");

            foreach (System.Collections.DictionaryEntry data in exception.Data)
            {
                builder.AppendLine($"{tab}\t-> [{data.Key}] : [{data.Value}]");
            }

            builder.AppendLine($"{tab}Stack Trace:");
            // StackTrace is null for an exception that was never thrown, which prints as empty
            // brackets.
            builder.AppendLine($"{tab}[{exception.StackTrace?.Trim()}]");
        }

        private static void GetExceptionDetails(Exception exception, StringBuilder builder, bool generateAsInner = false)
        {
            if (builder == null || exception == null) return;


            if (exception is AggregateException aggregateExpression)
            {
                var exNumber = 0;

                // Flatten lifts members of nested AggregateExceptions into one list, so each gets
                // its own number.
                foreach (var exp in aggregateExpression.Flatten().InnerExceptions)
                {
                    builder.AppendLine();
                    GenerateException(exp, builder, ++exNumber, generateAsInner);
                    // Reset so the next exception's printed count does not include this one's.
                    _exceptionInnerCount = 0;
                    GetExceptionDetails(exp.InnerException, builder, true);
                }
            }
            else
            {
                GenerateException(exception, builder, generateAsInner: generateAsInner);
                _exceptionInnerCount = 0;
                GetExceptionDetails(exception.InnerException, builder, true);
                builder.AppendLine();
            }
        }

        #endregion
    }
}
