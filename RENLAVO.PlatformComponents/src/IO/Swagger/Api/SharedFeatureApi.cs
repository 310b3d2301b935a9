using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using RENLAVO.PlatformComponents.Service.Features.Exchange;

namespace IO.Swagger.Api
{
    /// <summary>
    /// The features of the app variant: which are on, and their settings.
    /// </summary>
    public class SharedFeatureApi : ISharedFeatureApi, IApiAccessor
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public SharedFeatureApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public SharedFeatureApi(SharedConfiguration configuration = null)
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
        /// Gets the features of the app variant as they are for a visitor, in the geo area when one
        /// is given. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<ClientFeature>>> GetDefaultFeaturesUsingGETAsyncWithHttpInfo(string appVariantIdentifier, string geoAreaId = null, bool? onlyEnabled = null)
        {
            return await GetDefaultFeaturesUsingGETRequest(appVariantIdentifier, geoAreaId, onlyEnabled).SendAsync<List<ClientFeature>>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /feature/default
        /// </summary>
        private ApiRequest GetDefaultFeaturesUsingGETRequest(string appVariantIdentifier, string geoAreaId, bool? onlyEnabled)
        {
            return new ApiRequest(this, "GetDefaultFeaturesUsingGET", Method.GET, "/feature/default")
                .Require(appVariantIdentifier, "appVariantIdentifier")
                .HeaderParam("appVariantIdentifier", appVariantIdentifier)
                .QueryParam("geoAreaId", geoAreaId)
                .QueryParam("onlyEnabled", onlyEnabled);
        }

        /// <summary>
        /// Gets the features of the app variant as they are for the signed-in user. Returns the
        /// status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<ClientFeature>>> GetFeaturesUsingGETAsyncWithHttpInfo(string appVariantIdentifier, bool? onlyEnabled = null)
        {
            return await GetFeaturesUsingGETRequest(appVariantIdentifier, onlyEnabled).SendAsync<List<ClientFeature>>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /feature
        /// </summary>
        private ApiRequest GetFeaturesUsingGETRequest(string appVariantIdentifier, bool? onlyEnabled)
        {
            return new ApiRequest(this, "GetFeaturesUsingGET", Method.GET, "/feature")
                .Require(appVariantIdentifier, "appVariantIdentifier")
                .HeaderParam("appVariantIdentifier", appVariantIdentifier)
                .QueryParam("onlyEnabled", onlyEnabled);
        }
    }
}
