/*
 * Process-wide static choice of AccessReaderEngine, OleDb by default; its public setter affects
 * every later reader.
 */
using Privora.IO.Contract;

namespace Core.Contract
{
    /// <summary>
    ///     Defines runtime configuration.
    /// </summary>
    public class RuntimeSettings
    {
        #region Public Properties

        public static AccessReaderEngine AccessReaderEngine { get; set; } = AccessReaderEngine.OleDb;

        #endregion
    }
}
