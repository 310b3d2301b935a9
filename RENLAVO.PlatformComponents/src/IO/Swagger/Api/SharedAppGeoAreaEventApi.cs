using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Events that change the own user's geo area selection in the app variant.
    /// </summary>
    public class SharedAppGeoAreaEventApi : ISharedAppGeoAreaEventApi, IApiAccessor
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public SharedAppGeoAreaEventApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public SharedAppGeoAreaEventApi(SharedConfiguration configuration = null)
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
        /// Sets the geo areas the own user has selected in the app variant; the answer names the
        /// selection now in force.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientAppVariantChangeSelectedGeoAreasResponse OnAppVariantChangeSelectedGeoAreasRequestUsingPOST(ClientAppVariantChangeSelectedGeoAreasRequest clientRequest, string appVariantIdentifier = null)
        {
            return OnAppVariantChangeSelectedGeoAreasRequestUsingPOSTWithHttpInfo(clientRequest, appVariantIdentifier).Data;
        }

        /// <summary>
        /// Sets the geo areas the own user has selected in the app variant; the answer names the
        /// selection now in force. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientAppVariantChangeSelectedGeoAreasResponse> OnAppVariantChangeSelectedGeoAreasRequestUsingPOSTWithHttpInfo(ClientAppVariantChangeSelectedGeoAreasRequest clientRequest, string appVariantIdentifier = null)
        {
            return OnAppVariantChangeSelectedGeoAreasRequestUsingPOSTRequest(clientRequest, appVariantIdentifier).Send<ClientAppVariantChangeSelectedGeoAreasResponse>();
        }

        /// <summary>
        /// Sets the geo areas the own user has selected in the app variant; the answer names the
        /// selection now in force.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientAppVariantChangeSelectedGeoAreasResponse> OnAppVariantChangeSelectedGeoAreasRequestUsingPOSTAsync(ClientAppVariantChangeSelectedGeoAreasRequest clientRequest, string appVariantIdentifier = null)
        {
            return (await OnAppVariantChangeSelectedGeoAreasRequestUsingPOSTAsyncWithHttpInfo(clientRequest, appVariantIdentifier).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Sets the geo areas the own user has selected in the app variant; the answer names the
        /// selection now in force. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientAppVariantChangeSelectedGeoAreasResponse>> OnAppVariantChangeSelectedGeoAreasRequestUsingPOSTAsyncWithHttpInfo(ClientAppVariantChangeSelectedGeoAreasRequest clientRequest, string appVariantIdentifier = null)
        {
            return await OnAppVariantChangeSelectedGeoAreasRequestUsingPOSTRequest(clientRequest, appVariantIdentifier).SendAsync<ClientAppVariantChangeSelectedGeoAreasResponse>().ConfigureAwait(false);
        }

        /// <summary>
        /// POST /app/event/appVariantChangeSelectedGeoAreasRequest
        /// </summary>
        private ApiRequest OnAppVariantChangeSelectedGeoAreasRequestUsingPOSTRequest(ClientAppVariantChangeSelectedGeoAreasRequest clientRequest, string appVariantIdentifier)
        {
            return new ApiRequest(this, "OnAppVariantChangeSelectedGeoAreasRequestUsingPOST", Method.POST, "/app/event/appVariantChangeSelectedGeoAreasRequest")
                .Require(clientRequest, "clientRequest")
                .JsonBody(clientRequest)
                .HeaderParam("appVariantIdentifier", appVariantIdentifier);
        }
    }
}
