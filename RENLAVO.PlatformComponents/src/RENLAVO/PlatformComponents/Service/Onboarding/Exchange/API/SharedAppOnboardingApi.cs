using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using RENLAVO.PlatformComponents.Service.Onboarding.Exchange.Model;

namespace RENLAVO.PlatformComponents.Service.Onboarding.Exchange.API
{
    /// <summary>
    /// The app variant's onboarding status, before and after sign-in.
    /// </summary>
    public class SharedAppOnboardingApi : ISharedAppOnboardingApi, IApiAccessor
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public SharedAppOnboardingApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public SharedAppOnboardingApi(SharedConfiguration configuration = null)
        {
            this.Configuration = configuration ?? SharedConfiguration.Default;
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
            if (this.Configuration.ApiClient.Configuration == null)
            {
                this.Configuration.ApiClient.Configuration = this.Configuration;
            }
        }

        /// <summary>
        /// The configuration the requests are built and sent with.
        /// </summary>
        public SharedConfiguration Configuration { get; set; }

        /// <summary>
        /// Decides from each response whether the call failed. Only a single delegate is
        /// accepted, since only one exception can be thrown; null turns the check off.
        /// </summary>
        public ExceptionFactory ExceptionFactory
        {
            get
            {
                if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                {
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                }
                return _exceptionFactory;
            }
            set { _exceptionFactory = value; }
        }

        /// <summary>
        /// The base URL the requests go to.
        /// </summary>
        public string GetBasePath()
        {
            return this.Configuration.ApiClient.RestClient.BaseUrl.ToString();
        }

        /// <summary>
        /// Gets everything the signed-in user's app needs at start: the version verdict, home and
        /// selected geo areas, the own person, the legal text status, the features and the push
        /// settings. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientOnboardingStatus>> GetOnboardingStatusUsingGETAsyncWithHttpInfo(string appVariantVersion = null, string deviceModel = null, string osVersion = null, string platform = null)
        {
            return await GetOnboardingStatusUsingGETRequest(appVariantVersion, deviceModel, osVersion, platform).SendAsync<ClientOnboardingStatus>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /app/onboardingStatus
        /// </summary>
        private ApiRequest GetOnboardingStatusUsingGETRequest(string appVariantVersion, string deviceModel, string osVersion, string platform)
        {
            return new ApiRequest(this, "GetOnboardingStatusUsingGET", Method.GET, "/app/onboardingStatus")
                .QueryParam("appVariantVersion", appVariantVersion)
                .QueryParam("deviceModel", deviceModel)
                .QueryParam("osVersion", osVersion)
                .QueryParam("platform", platform);
        }

        /// <summary>
        /// Gets what the app needs at start before sign-in: the version verdict, the legal texts
        /// and the features (for the home area, when one is given). Returns the status code and
        /// headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientInitialOnboardingStatus>> GetOnboardingStatusInitialUsingGETAsyncWithHttpInfo(string appVariantVersion = null, string deviceModel = null, string homeAreaId = null, string osVersion = null, string platform = null)
        {
            return await GetOnboardingStatusInitialUsingGETRequest(appVariantVersion, deviceModel, homeAreaId, osVersion, platform).SendAsync<ClientInitialOnboardingStatus>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /app/onboardingStatus/initial
        /// </summary>
        private ApiRequest GetOnboardingStatusInitialUsingGETRequest(string appVariantVersion, string deviceModel, string homeAreaId, string osVersion, string platform)
        {
            return new ApiRequest(this, "GetOnboardingStatusInitialUsingGET", Method.GET, "/app/onboardingStatus/initial")
                .QueryParam("appVariantVersion", appVariantVersion)
                .QueryParam("deviceModel", deviceModel)
                .QueryParam("homeAreaId", homeAreaId)
                .QueryParam("osVersion", osVersion)
                .QueryParam("platform", platform);
        }
    }
}
