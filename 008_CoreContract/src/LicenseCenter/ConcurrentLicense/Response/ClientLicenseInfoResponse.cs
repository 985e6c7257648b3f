/*
 * Response holding a license's optional expiry date and the server's license details as string
 * pairs.
 */
using System;
using System.Collections.Generic;

namespace Core.Contract.LicenseCenter.ConcurrentLicense.Response
{
    public class ClientLicenseInfoResponse
    {
        public DateTime? ExpireDate { get; set; }
        public Dictionary<string, string> ServerLicenseInformation { get; set; }
    }
}
