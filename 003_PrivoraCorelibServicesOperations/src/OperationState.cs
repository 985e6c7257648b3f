/*
 * Lists the states an operation's progress can report: none, started, completed, or one of five
 * failure causes.
 */
namespace Privora.Corelib.Services.Operations
{
    public enum OperationState
    {
        None,
        Started,
        Completed,
        FailedByCancellationRequested,
        FailedByExceptionOccured,
        FailedByServiceDisposed,
        FailedByInvalidInput,
        FailedByInternalFailure
    }
}
