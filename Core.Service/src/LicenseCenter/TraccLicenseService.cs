using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Core.Contract.LicenseCenter;
using Core.Contract.LicenseCenter.ConcurrentLicense;
using Core.Service.LicenseCenter.ConcurrentLicense;

namespace Core.Service.LicenseCenter
{
    /// <summary>
    /// The application's licence check: the licence manager reads the licence file, and a
    /// concurrent licence is then activated by its licence server. Only the server's Licensed
    /// answer licenses the application.
    /// </summary>
    public class TraccLicenseService : ITraccLicenseService
    {
        private readonly ILicenseManager _licenseManager;
        private readonly IConcurrentLicenseService _concurrentLicenseService;

        /// <summary>
        /// The concurrent licence is asked through the stand-in for its server (see
        /// ConcurrentLicenseService), made here so that the container needs no scan to find it.
        /// </summary>
        public TraccLicenseService(ILicenseManager licenseManager)
        {
            _licenseManager = licenseManager;
            _concurrentLicenseService = new ConcurrentLicenseService(licenseManager);
            LicenseStatus = LicenseStatusEnum.NotEvaluated;
            ExtraLicenseInformation = new Dictionary<string, string>();
        }

        public LicenseStatusEnum LicenseStatus { get; set; }

        public DateTime ExpirationDate { get; set; }

        public IDictionary<string, string> ExtraLicenseInformation { get; set; }

        /// <summary>
        /// The status's description, followed by what the licence server said.
        /// </summary>
        public string LicenseMessage { get; set; }

        public int RemainDays => (ExpirationDate.Date - DateTime.Today).Days;

        public bool IsLicensed => LicenseStatus == LicenseStatusEnum.Licensed;

        public Task ImportLicenseAsync(string licenseFileAddress)
        {
            return _licenseManager.ImportLicenseAsync(licenseFileAddress);
        }

        public async Task CheckLicenseAsync()
        {
            LicenseStatus = _licenseManager.LoadLicense();
            ExpirationDate = _licenseManager.GetExpirationDate();
            ExtraLicenseInformation = _licenseManager.GetExtraLicenseInformation();
            var messages = new List<string>();

            if (LicenseStatus == LicenseStatusEnum.FoundLicenseServerUrl)
            {
                var result = await _concurrentLicenseService.ActivateCurrentMachine();
                LicenseStatus = result.Data;
                messages = result.Messages;
                if (result.Succeeded)
                {
                    ExpirationDate = _concurrentLicenseService.GetExpireDateTime();
                    ExtraLicenseInformation = _concurrentLicenseService.GetExtraLicenseInformation();
                }
            }

            var description = typeof(LicenseStatusEnum).GetField(LicenseStatus.ToString())?.GetCustomAttribute<DescriptionAttribute>()?.Description;
            LicenseMessage = string.Join(Environment.NewLine, new[] { description ?? LicenseStatus.ToString() }.Concat(messages ?? new List<string>()));
        }

        public void DeactivateConcurrentUser()
        {
            _concurrentLicenseService.Deactivate();
        }
    }
}
