using System;

namespace Privora.IO.Contract
{
    /// <summary>
    /// Thrown when a timetable file cannot be imported.
    /// </summary>
    public class CifImportException : Exception
    {
        public CifImportException()
        {
        }

        public CifImportException(string message) : base(message)
        {
        }
    }
}
