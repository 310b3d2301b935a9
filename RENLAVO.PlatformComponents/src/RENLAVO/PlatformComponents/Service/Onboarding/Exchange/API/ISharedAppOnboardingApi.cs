using System.Collections.Generic;
using System.Threading.Tasks;
using IO.Swagger.Client;
using RENLAVO.PlatformComponents.Service.Onboarding.Exchange.Model;

namespace RENLAVO.PlatformComponents.Service.Onboarding.Exchange.API
{
    /// <summary>
    /// The app variant's onboarding status, before and after sign-in.
    /// </summary>
    public interface ISharedAppOnboardingApi : IApiAccessor
    {
        /// <summary>
        /// Gets everything the signed-in user's app needs at start: the version verdict, home and
        /// selected geo areas, the own person, the legal text status, the features and the push
        /// settings. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        Task<ApiResponse<ClientOnboardingStatus>> GetOnboardingStatusUsingGETAsyncWithHttpInfo(string appVariantVersion = null, string deviceModel = null, string osVersion = null, string platform = null);

        /// <summary>
        /// Gets what the app needs at start before sign-in: the version verdict, the legal texts
        /// and the features (for the home area, when one is given). Returns the status code and
        /// headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        Task<ApiResponse<ClientInitialOnboardingStatus>> GetOnboardingStatusInitialUsingGETAsyncWithHttpInfo(string appVariantVersion = null, string deviceModel = null, string homeAreaId = null, string osVersion = null, string platform = null);
    }
}
