/*
 * Contract for concurrent licensing: awaitable activation of this machine that returns a status,
 * plus synchronous deactivation, extra license details and expiry time.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Contract.LicenseCenter.ConcurrentLicense.Response;

namespace Core.Contract.LicenseCenter.ConcurrentLicense
{
    public interface IConcurrentLicenseService
    {
        Task<IResult<LicenseStatusEnum>> ActivateCurrentMachine();
        void Deactivate();
        IDictionary<string, string> GetExtraLicenseInformation();
        System.DateTime GetExpireDateTime();
    }
}
