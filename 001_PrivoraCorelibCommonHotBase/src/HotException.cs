/*
 * Exception that records when the failure happened. Constructors that take no time use the current
 * time, and any time later than now is rejected.
 */
using System;

namespace Privora.Corelib.Common.HotBase
{
    public class HotException : Exception
    {
        public HotException(string message) : this(message, DateTime.Now) { }

        public HotException(string message, DateTime occuredTime) : base(message)
        {
            SetOccuredTime(occuredTime);
        }

        public HotException(string message, Exception innerException) : this(message, DateTime.Now, innerException) { }

        public HotException(string message, DateTime occuredTime, Exception innerException) : base(message, innerException)
        {
            SetOccuredTime(occuredTime);
        }

        public DateTime OccuredTime { get; private set; }

        /// <summary>
        /// Protected so derived exceptions can restamp the time under the same no-future rule.
        /// </summary>
        protected void SetOccuredTime(DateTime occuredTime)
        {
            if (occuredTime > DateTime.Now)
            {
                throw new ArgumentException("occuredTime could not be greater than Now", nameof(occuredTime));
            }

            OccuredTime = occuredTime;
        }
    }
}
