using System;
using System.Diagnostics;

namespace PointMap.Logging
{
    /// <summary>
    /// Logger class
    /// </summary>
    public class WindowsEventLogger
    {
        private readonly string _source;

        public WindowsEventLogger(string applicationName)
        {
            _source = applicationName;
            // Checking or creating an event source normally needs administrative rights, so
            // constructing the logger can throw without them.
            if (!EventLog.SourceExists(_source))
            {
                EventLog.CreateEventSource(_source, "Application");
            }
        }

        /// <summary>
        /// Writes the log event of the application
        /// </summary>
        /// <param name="entry">Log entry</param>
        /// <param name="type">Type of entry</param>
        public void Write(string entry, EventLogEntryType type)
        {
            // Write needs the source to exist, which the constructor ensures.
            EventLog.WriteEntry(_source, entry, type);
        }
    }
}
