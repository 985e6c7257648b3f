/*
 * Declares an asynchronous, cancellable download operation that maps a DownloadFileInput to a
 * DownloadFileResult.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Privora.Corelib.Services.Operations
{
    public interface IDownloadFileService : IHotOperation
    {
        Task<DownloadFileResult> DownloadAsync(DownloadFileInput input, CancellationToken token);
    }
}
