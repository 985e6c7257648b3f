/*
 * Severity levels for history log entries, numbered from Information (0) up to Critical (3).
 */
namespace Privora.Corelib.Common.HotBase
{
    public enum HistoryLogLevel
    {
        Information,

        Warning,

        Error,

        Critical
    }
}
