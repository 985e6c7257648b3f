// Stands in for the concurrent licence server, which is not part of this code base and does not
// exist here: every activation is refused, so a concurrent licence never licenses the application.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Contract.LicenseCenter;
using Core.Contract.LicenseCenter.ConcurrentLicense;
using Core.Contract.LicenseCenter.ConcurrentLicense.Response;

namespace Core.Service.LicenseCenter.ConcurrentLicense
{
    /// <summary>
    /// Asks the licence server named in the licence file to activate this machine; the stand-in
    /// server always refuses.
    /// </summary>
    public class ConcurrentLicenseService : IConcurrentLicenseService
    {
        private readonly ILicenseManager _licenseManager;

        public ConcurrentLicenseService(ILicenseManager licenseManager)
        {
            _licenseManager = licenseManager;
        }

        public Task<IResult<LicenseStatusEnum>> ActivateCurrentMachine()
        {
            IResult<LicenseStatusEnum> refused = new Result<LicenseStatusEnum>
            {
                Succeeded = false,
                Data = LicenseStatusEnum.LicenseServerError,
                Messages = { "The licence server at " + _licenseManager.GetLicenseServerUrl() + " refused to activate this machine." }
            };
            return Task.FromResult(refused);
        }

        /// <summary>
        /// Nothing to release: no seat was ever taken.
        /// </summary>
        public void Deactivate()
        {
        }

        public IDictionary<string, string> GetExtraLicenseInformation()
        {
            return new Dictionary<string, string>();
        }

        public DateTime GetExpireDateTime()
        {
            return DateTime.MinValue;
        }
    }
}
