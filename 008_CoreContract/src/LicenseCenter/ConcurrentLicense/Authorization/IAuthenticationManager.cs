/*
 * Contract for logging in with an email and password, and for attempting a token refresh that
 * returns a string payload on success.
 */
using Core.Contract.LicenseCenter.ConcurrentLicense.Response;
using System.Threading.Tasks;

namespace Core.Contract.LicenseCenter.ConcurrentLicense.Authorization
{
    public interface IAuthenticationManager
    {
        Task<IResultBase> Login(string email, string password);
        Task<IResult<string>> TryRefreshToken();
    }
}
