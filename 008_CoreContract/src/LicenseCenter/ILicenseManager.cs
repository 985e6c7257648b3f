/*
 * Contract for the license lifecycle: importing a license file asynchronously, loading it into a
 * status, and reading its status, type, expiry, hardware id, server URL, file address, extension
 * and extra details.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Core.Contract.LicenseCenter
{
    public interface ILicenseManager
    {
        /// <summary>
        /// Raised to notify subscribers that a license has been loaded; handlers take the standard
        /// EventHandler arguments.
        /// </summary>
        event EventHandler LicenseLoaded;

        Task ImportLicenseAsync(string licenseFileAddress);
        LicenseStatusEnum LoadLicense();
        LicenseStatusEnum GetLicenseStatus();
        string GetLicenseExtension();
        string GetHardwareId();
        Dictionary<string, string> GetExtraLicenseInformation();
        DateTime GetExpirationDate();
        LicenseTypeEnum GetLicenseType();
        string GetLicenseServerUrl();
        string GetLicenseFileAddress();
    }
}
