using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace de.bravavex.vellania.dd.SharedComponents.LieferBar
{
    /// <summary>
    /// The communities of an app variant.
    /// </summary>
    public class SharedappApi : ISharedappApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public SharedappApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public SharedappApi(SharedConfiguration configuration = null)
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
        /// Gets all communities available in the app variant.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public List<Community> GetAllCommunitiesForAppVariantUsingGET(string appVariantIdentifier, string authorization = null)
        {
            return GetAllCommunitiesForAppVariantUsingGETWithHttpInfo(appVariantIdentifier, authorization).Data;
        }

        /// <summary>
        /// Gets all communities available in the app variant. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<List<Community>> GetAllCommunitiesForAppVariantUsingGETWithHttpInfo(string appVariantIdentifier, string authorization = null)
        {
            return GetAllCommunitiesForAppVariantUsingGETRequest(appVariantIdentifier, authorization).Send<List<Community>>();
        }

        /// <summary>
        /// Gets all communities available in the app variant.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<List<Community>> GetAllCommunitiesForAppVariantUsingGETAsync(string appVariantIdentifier, string authorization = null)
        {
            return (await GetAllCommunitiesForAppVariantUsingGETAsyncWithHttpInfo(appVariantIdentifier, authorization).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets all communities available in the app variant. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<Community>>> GetAllCommunitiesForAppVariantUsingGETAsyncWithHttpInfo(string appVariantIdentifier, string authorization = null)
        {
            return await GetAllCommunitiesForAppVariantUsingGETRequest(appVariantIdentifier, authorization).SendAsync<List<Community>>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /app/community/available
        /// </summary>
        private ApiRequest GetAllCommunitiesForAppVariantUsingGETRequest(string appVariantIdentifier, string authorization)
        {
            return new ApiRequest(this, "GetAllCommunitiesForAppVariantUsingGET", Method.GET, "/app/community/available")
                .Require(appVariantIdentifier, "appVariantIdentifier")
                .HeaderParam("appVariantIdentifier", appVariantIdentifier)
                .HeaderParam("Authorization", authorization);
        }

        /// <summary>
        /// Gets the communities the own person selected in the app variant.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public List<Community> GetAllSelectedForAppVariantUsingGET(string appVariantIdentifier, string authorization = null)
        {
            return GetAllSelectedForAppVariantUsingGETWithHttpInfo(appVariantIdentifier, authorization).Data;
        }

        /// <summary>
        /// Gets the communities the own person selected in the app variant. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<List<Community>> GetAllSelectedForAppVariantUsingGETWithHttpInfo(string appVariantIdentifier, string authorization = null)
        {
            return GetAllSelectedForAppVariantUsingGETRequest(appVariantIdentifier, authorization).Send<List<Community>>();
        }

        /// <summary>
        /// Gets the communities the own person selected in the app variant.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<List<Community>> GetAllSelectedForAppVariantUsingGETAsync(string appVariantIdentifier, string authorization = null)
        {
            return (await GetAllSelectedForAppVariantUsingGETAsyncWithHttpInfo(appVariantIdentifier, authorization).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets the communities the own person selected in the app variant. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<Community>>> GetAllSelectedForAppVariantUsingGETAsyncWithHttpInfo(string appVariantIdentifier, string authorization = null)
        {
            return await GetAllSelectedForAppVariantUsingGETRequest(appVariantIdentifier, authorization).SendAsync<List<Community>>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /app/community/selected
        /// </summary>
        private ApiRequest GetAllSelectedForAppVariantUsingGETRequest(string appVariantIdentifier, string authorization)
        {
            return new ApiRequest(this, "GetAllSelectedForAppVariantUsingGET", Method.GET, "/app/community/selected")
                .Require(appVariantIdentifier, "appVariantIdentifier")
                .HeaderParam("appVariantIdentifier", appVariantIdentifier)
                .HeaderParam("Authorization", authorization);
        }
    }
}
