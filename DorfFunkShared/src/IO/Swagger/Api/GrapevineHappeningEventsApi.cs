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
    /// Taking part in happenings: confirm and revoke.
    /// </summary>
    public class GrapevineHappeningEventsApi : IGrapevineHappeningEventsApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public GrapevineHappeningEventsApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public GrapevineHappeningEventsApi(SharedConfiguration configuration = null)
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
        /// POST /grapevine/event/happeningParticipationConfirmRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientHappeningParticipationConfirmConfirmation OnHappeningParticipationConfirmRequestUsingPOST(ClientHappeningParticipationConfirmRequest request)
        {
            return OnHappeningParticipationConfirmRequestUsingPOSTRequest(request).Send<ClientHappeningParticipationConfirmConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/happeningParticipationConfirmRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientHappeningParticipationConfirmConfirmation> OnHappeningParticipationConfirmRequestUsingPOSTWithHttpInfo(ClientHappeningParticipationConfirmRequest request)
        {
            return OnHappeningParticipationConfirmRequestUsingPOSTRequest(request).Send<ClientHappeningParticipationConfirmConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/happeningParticipationConfirmRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientHappeningParticipationConfirmConfirmation> OnHappeningParticipationConfirmRequestUsingPOSTAsync(ClientHappeningParticipationConfirmRequest request)
        {
            return (await OnHappeningParticipationConfirmRequestUsingPOSTRequest(request).SendAsync<ClientHappeningParticipationConfirmConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/happeningParticipationConfirmRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientHappeningParticipationConfirmConfirmation>> OnHappeningParticipationConfirmRequestUsingPOSTAsyncWithHttpInfo(ClientHappeningParticipationConfirmRequest request)
        {
            return await OnHappeningParticipationConfirmRequestUsingPOSTRequest(request).SendAsync<ClientHappeningParticipationConfirmConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/happeningParticipationRevokeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientHappeningParticipationRevokeConfirmation OnHappeningParticipationRevokeRequestUsingPOST(ClientHappeningParticipationRevokeRequest request)
        {
            return OnHappeningParticipationRevokeRequestUsingPOSTRequest(request).Send<ClientHappeningParticipationRevokeConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/happeningParticipationRevokeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientHappeningParticipationRevokeConfirmation> OnHappeningParticipationRevokeRequestUsingPOSTWithHttpInfo(ClientHappeningParticipationRevokeRequest request)
        {
            return OnHappeningParticipationRevokeRequestUsingPOSTRequest(request).Send<ClientHappeningParticipationRevokeConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/happeningParticipationRevokeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientHappeningParticipationRevokeConfirmation> OnHappeningParticipationRevokeRequestUsingPOSTAsync(ClientHappeningParticipationRevokeRequest request)
        {
            return (await OnHappeningParticipationRevokeRequestUsingPOSTRequest(request).SendAsync<ClientHappeningParticipationRevokeConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/happeningParticipationRevokeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientHappeningParticipationRevokeConfirmation>> OnHappeningParticipationRevokeRequestUsingPOSTAsyncWithHttpInfo(ClientHappeningParticipationRevokeRequest request)
        {
            return await OnHappeningParticipationRevokeRequestUsingPOSTRequest(request).SendAsync<ClientHappeningParticipationRevokeConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/happeningParticipationConfirmRequest
        /// </summary>
        private ApiRequest OnHappeningParticipationConfirmRequestUsingPOSTRequest(ClientHappeningParticipationConfirmRequest request)
        {
            var apiRequest = new ApiRequest(this, "OnHappeningParticipationConfirmRequestUsingPOST", Method.POST, "/grapevine/event/happeningParticipationConfirmRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            return apiRequest;
        }

        /// <summary>
        /// POST /grapevine/event/happeningParticipationRevokeRequest
        /// </summary>
        private ApiRequest OnHappeningParticipationRevokeRequestUsingPOSTRequest(ClientHappeningParticipationRevokeRequest request)
        {
            var apiRequest = new ApiRequest(this, "OnHappeningParticipationRevokeRequestUsingPOST", Method.POST, "/grapevine/event/happeningParticipationRevokeRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            return apiRequest;
        }

    }
}
