using System;
using Core.Common.Enumerations;

namespace Core.Contract.Exceptions
{
    /// <summary>
    /// An error to show the user, with the edition of the program it arose in.
    /// </summary>
    [Serializable]
    public class CoreGenericException : Exception
    {
        public CoreGenericException(string message, Edition edition, Exception innerException = null, bool isWarning = false)
            : base(message, innerException)
        {
            Edition = edition;
            IsWarning = isWarning;
        }

        public Edition Edition { get; private set; }

        /// <summary>
        /// True when the user can put it right (a warning), false for a failure.
        /// </summary>
        public bool IsWarning { get; private set; }
    }

    /// <summary>
    /// A file of a kind the import cannot read.
    /// </summary>
    [Serializable]
    public class UnSupportedFileException : Exception
    {
        public UnSupportedFileException(string message)
            : base(message)
        {
        }
    }
}
