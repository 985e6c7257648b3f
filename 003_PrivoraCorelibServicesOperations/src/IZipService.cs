/*
 * Declares cancellable operations that extract and create zip archives, each with its own input
 * and result type.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Privora.Corelib.Services.Operations
{
    public interface IZipService : IHotOperation
    {
        Task<UnzipResult> UnZipAsync(UnzipInput input, CancellationToken token);
        Task<ZipResult> ZipAsync(ZipInput input, CancellationToken token);
    }
}
