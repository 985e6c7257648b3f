/*
 * Contract holding the current license state (status, expiry, extra details, message, remaining
 * days and a licensed flag), with awaitable import and check operations and concurrent-user
 * deactivation. The enum below lists every status value, each paired with display text.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;


namespace Core.Contract.LicenseCenter
{
    public interface ITraccLicenseService
    {
        LicenseStatusEnum LicenseStatus { get; set; }
        System.DateTime ExpirationDate { get; set; }
        IDictionary<string, string> ExtraLicenseInformation { get; set; }
        string LicenseMessage { get; set; }
        /// <summary>
        /// Read-only, unlike the settable status and expiry, so implementations must compute it
        /// rather than have callers assign it.
        /// </summary>
        int RemainDays { get; }
        bool IsLicensed { get; }

        Task ImportLicenseAsync(string licenseFileAddress);
        Task CheckLicenseAsync();
        void DeactivateConcurrentUser();
    }

    /// <summary>
    /// Each member's Description attribute carries display text. AuthenticationFail and
    /// LicenseServerError share the same text, so a status cannot be recovered from its text alone.
    /// </summary>
    public enum LicenseStatusEnum
    {
        /// <summary>
        /// NotEvaluated is member 0, so an unassigned status field reads as NotEvaluated.
        /// </summary>
        [Description("License evaluation")]
        NotEvaluated,
        [Description("There isn't any license file next to the TRACC")]
        LicenseFileNotFound,
        [Description("License is not valid (it might related to the license key")]
        InvalidLicenseFile,
        [Description("Application is licensed")]
        Licensed,
        [Description("Application cannot be licensed")]
        NotLicensed,
        [Description("Machine hardwareId didn't match with license's hardwareId")]
        HardwareNotMatched,
        [Description("License expired")]
        LicenseExpired,
        [Description("License server timeout")]
        LicenseServerTimeout,
        [Description("Cannot login to server")]
        AuthenticationFail,
        [Description("Cannot login to server")]
        LicenseServerError,
        [Description("Cannot activate current machine in server")]
        ActivationFail,
        [Description("Cannot find LicenseServerUrl in license file")]
        InvalidLicenseServerUrl,
        /// <summary>
        /// This value reports success at locating the server URL rather than a failure, even though
        /// it sits among error states.
        /// </summary>
        [Description("Found LicenseServerUrl in license file")]
        FoundLicenseServerUrl,
    }
}
