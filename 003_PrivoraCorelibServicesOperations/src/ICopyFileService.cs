/*
 * Declares an asynchronous, cancellable copy operation that maps a CopyFileInput to a
 * CopyFileResult.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Privora.Corelib.Services.Operations
{
    public interface ICopyFileService : IHotOperation
    {
        Task<CopyFileResult> CopyAsync(CopyFileInput input, CancellationToken token);
    }
}
