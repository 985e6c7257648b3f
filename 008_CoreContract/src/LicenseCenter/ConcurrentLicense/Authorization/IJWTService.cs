/*
 * Contract that reads an expiry date and time from a token string.
 */
using System;

namespace Core.Contract.LicenseCenter.ConcurrentLicense.Authorization
{
    public interface IJWTService
    {
        DateTime GetExpireDateTime(string token);
    }
}
