using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Creating and changing happenings.
    /// </summary>
    public class GrapevineHappeningPostEventsApi : IGrapevineHappeningPostEventsApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public GrapevineHappeningPostEventsApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public GrapevineHappeningPostEventsApi(SharedConfiguration configuration = null)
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
        /// POST /grapevine/event/happeningCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientPostCreateConfirmation OnHappeningCreateRequestUsingPOST(ClientHappeningCreateRequest request)
        {
            return OnHappeningCreateRequestUsingPOSTRequest(request).Send<ClientPostCreateConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/happeningCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientPostCreateConfirmation> OnHappeningCreateRequestUsingPOSTWithHttpInfo(ClientHappeningCreateRequest request)
        {
            return OnHappeningCreateRequestUsingPOSTRequest(request).Send<ClientPostCreateConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/happeningCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientPostCreateConfirmation> OnHappeningCreateRequestUsingPOSTAsync(ClientHappeningCreateRequest request)
        {
            return (await OnHappeningCreateRequestUsingPOSTRequest(request).SendAsync<ClientPostCreateConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/happeningCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientPostCreateConfirmation>> OnHappeningCreateRequestUsingPOSTAsyncWithHttpInfo(ClientHappeningCreateRequest request)
        {
            return await OnHappeningCreateRequestUsingPOSTRequest(request).SendAsync<ClientPostCreateConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/happeningChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientPostChangeConfirmation OnHappeningChangeRequestUsingPOST(ClientHappeningChangeRequest request)
        {
            return OnHappeningChangeRequestUsingPOSTRequest(request).Send<ClientPostChangeConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/happeningChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientPostChangeConfirmation> OnHappeningChangeRequestUsingPOSTWithHttpInfo(ClientHappeningChangeRequest request)
        {
            return OnHappeningChangeRequestUsingPOSTRequest(request).Send<ClientPostChangeConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/happeningChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientPostChangeConfirmation> OnHappeningChangeRequestUsingPOSTAsync(ClientHappeningChangeRequest request)
        {
            return (await OnHappeningChangeRequestUsingPOSTRequest(request).SendAsync<ClientPostChangeConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/happeningChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientPostChangeConfirmation>> OnHappeningChangeRequestUsingPOSTAsyncWithHttpInfo(ClientHappeningChangeRequest request)
        {
            return await OnHappeningChangeRequestUsingPOSTRequest(request).SendAsync<ClientPostChangeConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/happeningCreateRequest
        /// </summary>
        private ApiRequest OnHappeningCreateRequestUsingPOSTRequest(ClientHappeningCreateRequest request)
        {
            var apiRequest = new ApiRequest(this, "OnHappeningCreateRequestUsingPOST", Method.POST, "/grapevine/event/happeningCreateRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            return apiRequest;
        }

        /// <summary>
        /// POST /grapevine/event/happeningChangeRequest
        /// </summary>
        private ApiRequest OnHappeningChangeRequestUsingPOSTRequest(ClientHappeningChangeRequest request)
        {
            var apiRequest = new ApiRequest(this, "OnHappeningChangeRequestUsingPOST", Method.POST, "/grapevine/event/happeningChangeRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            return apiRequest;
        }

    }
}
