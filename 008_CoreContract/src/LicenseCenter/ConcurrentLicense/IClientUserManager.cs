/*
 * Contract for a client's concurrent-license session: activate, deactivate, keep alive, and fetch
 * license information, all awaitable.
 */
using Core.Contract.LicenseCenter.ConcurrentLicense.Response;
using System.Threading.Tasks;

namespace Core.Contract.LicenseCenter.ConcurrentLicense
{
    public interface IClientUserManager
    {
        Task<IResultBase> ActivateAsync();
        Task<IResultBase> DeactivateAsync();
        Task<IResultBase> KeepAliveAsync();
        Task<ClientLicenseInfoResponse> GetLicenseInformationAsync();
    }
}
