using System.Collections.Generic;
using System.Threading.Tasks;
using IO.Swagger.Client;
using RENLAVO.PlatformComponents.Service.Onboarding.Exchange.Model;

namespace RENLAVO.PlatformComponents.Service.Onboarding.Exchange.API
{
    /// <summary>
    /// The check whether the app's version is still supported (superseded by the onboarding
    /// status).
    /// </summary>
    public interface ISharedAppCheckVersionApi : IApiAccessor
    {
        /// <summary>
        /// Tells whether this version of the app on this platform is still supported. Returns the
        /// status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        Task<ApiResponse<ClientAppVariantVersionCheckResult>> CheckVersionUsingGETAsyncWithHttpInfo(string version, string platform, string appVariantIdentifier = null, string apiKey = null, string osVersion = null, string deviceModel = null);
    }
}
