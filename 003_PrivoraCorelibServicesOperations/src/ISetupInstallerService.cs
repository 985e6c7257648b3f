/*
 * Declares an asynchronous, cancellable install operation that maps a SetupInstallerInput to a
 * SetupInstallerResult.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Privora.Corelib.Services.Operations
{
    public interface ISetupInstallerService:IHotOperation
    {
        Task<SetupInstallerResult> InstallAsync(SetupInstallerInput input, CancellationToken token);
    }
}
