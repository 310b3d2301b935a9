using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace de.bravavex.vellania.dd.SharedComponents.LieferBar
{
    /// <summary>
    /// Events of an app variant.
    /// </summary>
    public class SharedappeventApi : ISharedappeventApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public SharedappeventApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public SharedappeventApi(SharedConfiguration configuration = null)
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
        /// Changes the communities the own person selected in the app variant.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientAppVariantChangeSelectedCommunityResponse OnAppVariantChangeSelectedCommunityRequestUsingPOST(ClientAppVariantChangeSelectedCommunityRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            return OnAppVariantChangeSelectedCommunityRequestUsingPOSTWithHttpInfo(request, authorization, appVariantIdentifier).Data;
        }

        /// <summary>
        /// Changes the communities the own person selected in the app variant. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientAppVariantChangeSelectedCommunityResponse> OnAppVariantChangeSelectedCommunityRequestUsingPOSTWithHttpInfo(ClientAppVariantChangeSelectedCommunityRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            return OnAppVariantChangeSelectedCommunityRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).Send<ClientAppVariantChangeSelectedCommunityResponse>();
        }

        /// <summary>
        /// Changes the communities the own person selected in the app variant.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientAppVariantChangeSelectedCommunityResponse> OnAppVariantChangeSelectedCommunityRequestUsingPOSTAsync(ClientAppVariantChangeSelectedCommunityRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            return (await OnAppVariantChangeSelectedCommunityRequestUsingPOSTAsyncWithHttpInfo(request, authorization, appVariantIdentifier).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Changes the communities the own person selected in the app variant. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientAppVariantChangeSelectedCommunityResponse>> OnAppVariantChangeSelectedCommunityRequestUsingPOSTAsyncWithHttpInfo(ClientAppVariantChangeSelectedCommunityRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            return await OnAppVariantChangeSelectedCommunityRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).SendAsync<ClientAppVariantChangeSelectedCommunityResponse>().ConfigureAwait(false);
        }

        /// <summary>
        /// POST /app/event/appVariantChangeSelectedCommunityRequest
        /// </summary>
        private ApiRequest OnAppVariantChangeSelectedCommunityRequestUsingPOSTRequest(ClientAppVariantChangeSelectedCommunityRequest request, string authorization, string appVariantIdentifier)
        {
            return new ApiRequest(this, "OnAppVariantChangeSelectedCommunityRequestUsingPOST", Method.POST, "/app/event/appVariantChangeSelectedCommunityRequest")
                .Require(request, "request")
                .JsonBody(request)
                .HeaderParam("Authorization", authorization)
                .HeaderParam("appVariantIdentifier", appVariantIdentifier);
        }
    }
}
