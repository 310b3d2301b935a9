using System.Threading.Tasks;
using IdentityModel.OidcClient.Results;

namespace RENLAVO.PlatformComponents.Authentication
{
    /// <summary>
    /// The platform's part of signing in: the host app provides it (PlatformAuthManager) and
    /// AuthManager uses it to refresh the tokens through the platform's OIDC client.
    /// </summary>
    public interface IPlatformAuthManager
    {
        /// <summary>
        /// Refreshes the tokens with the given refresh token; null when that could not be done.
        /// </summary>
        Task<RefreshTokenResult> RefreshTokenAsync(string refreshToken);
    }
}
