using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using RENLAVO.PlatformComponents.Service.Onboarding.Exchange.Model;

namespace RENLAVO.PlatformComponents.Service.Onboarding.Exchange.API
{
    /// <summary>
    /// The check whether the app's version is still supported (superseded by the onboarding
    /// status).
    /// </summary>
    public class SharedAppCheckVersionApi : ISharedAppCheckVersionApi, IApiAccessor
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public SharedAppCheckVersionApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public SharedAppCheckVersionApi(SharedConfiguration configuration = null)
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
        /// Tells whether this version of the app on this platform is still supported. Returns the
        /// status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientAppVariantVersionCheckResult>> CheckVersionUsingGETAsyncWithHttpInfo(string version, string platform, string appVariantIdentifier = null, string apiKey = null, string osVersion = null, string deviceModel = null)
        {
            return await CheckVersionUsingGETRequest(version, platform, appVariantIdentifier, apiKey, osVersion, deviceModel).SendAsync<ClientAppVariantVersionCheckResult>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /app/checkVersion
        /// </summary>
        private ApiRequest CheckVersionUsingGETRequest(string version, string platform, string appVariantIdentifier, string apiKey, string osVersion, string deviceModel)
        {
            return new ApiRequest(this, "CheckVersionUsingGET", Method.GET, "/app/checkVersion")
                .Require(version, "version")
                .Require(platform, "platform")
                .QueryParam("version", version)
                .QueryParam("platform", platform)
                .HeaderParam("appVariantIdentifier", appVariantIdentifier)
                .HeaderParam("apiKey", apiKey)
                .QueryParam("osVersion", osVersion)
                .QueryParam("deviceModel", deviceModel);
        }
    }
}
