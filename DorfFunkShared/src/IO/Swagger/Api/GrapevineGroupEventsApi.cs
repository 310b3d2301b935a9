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
    /// The events on groups: create, change, join, leave, delete.
    /// </summary>
    public class GrapevineGroupEventsApi : IGrapevineGroupEventsApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public GrapevineGroupEventsApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public GrapevineGroupEventsApi(SharedConfiguration configuration = null)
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
        /// POST /grapevine/event/groupCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientGroupCreateConfirmation OnGroupCreateRequestUsingPOST(ClientGroupCreateRequest request)
        {
            return OnGroupCreateRequestUsingPOSTRequest(request).Send<ClientGroupCreateConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/groupCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientGroupCreateConfirmation> OnGroupCreateRequestUsingPOSTWithHttpInfo(ClientGroupCreateRequest request)
        {
            return OnGroupCreateRequestUsingPOSTRequest(request).Send<ClientGroupCreateConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/groupCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientGroupCreateConfirmation> OnGroupCreateRequestUsingPOSTAsync(ClientGroupCreateRequest request)
        {
            return (await OnGroupCreateRequestUsingPOSTRequest(request).SendAsync<ClientGroupCreateConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/groupCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientGroupCreateConfirmation>> OnGroupCreateRequestUsingPOSTAsyncWithHttpInfo(ClientGroupCreateRequest request)
        {
            return await OnGroupCreateRequestUsingPOSTRequest(request).SendAsync<ClientGroupCreateConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/groupChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientGroupChangeConfirmation OnGroupChangeRequestUsingPOST(ClientGroupChangeRequest request)
        {
            return OnGroupChangeRequestUsingPOSTRequest(request).Send<ClientGroupChangeConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/groupChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientGroupChangeConfirmation> OnGroupChangeRequestUsingPOSTWithHttpInfo(ClientGroupChangeRequest request)
        {
            return OnGroupChangeRequestUsingPOSTRequest(request).Send<ClientGroupChangeConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/groupChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientGroupChangeConfirmation> OnGroupChangeRequestUsingPOSTAsync(ClientGroupChangeRequest request)
        {
            return (await OnGroupChangeRequestUsingPOSTRequest(request).SendAsync<ClientGroupChangeConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/groupChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientGroupChangeConfirmation>> OnGroupChangeRequestUsingPOSTAsyncWithHttpInfo(ClientGroupChangeRequest request)
        {
            return await OnGroupChangeRequestUsingPOSTRequest(request).SendAsync<ClientGroupChangeConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/groupJoinRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientGroupJoinConfirmation OnGroupJoinRequestUsingPOST(ClientGroupJoinRequest request)
        {
            return OnGroupJoinRequestUsingPOSTRequest(request).Send<ClientGroupJoinConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/groupJoinRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientGroupJoinConfirmation> OnGroupJoinRequestUsingPOSTWithHttpInfo(ClientGroupJoinRequest request)
        {
            return OnGroupJoinRequestUsingPOSTRequest(request).Send<ClientGroupJoinConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/groupJoinRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientGroupJoinConfirmation> OnGroupJoinRequestUsingPOSTAsync(ClientGroupJoinRequest request)
        {
            return (await OnGroupJoinRequestUsingPOSTRequest(request).SendAsync<ClientGroupJoinConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/groupJoinRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientGroupJoinConfirmation>> OnGroupJoinRequestUsingPOSTAsyncWithHttpInfo(ClientGroupJoinRequest request)
        {
            return await OnGroupJoinRequestUsingPOSTRequest(request).SendAsync<ClientGroupJoinConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/groupLeaveRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientGroupLeaveConfirmation OnGroupLeaveRequestUsingPOST(ClientGroupLeaveRequest request)
        {
            return OnGroupLeaveRequestUsingPOSTRequest(request).Send<ClientGroupLeaveConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/groupLeaveRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientGroupLeaveConfirmation> OnGroupLeaveRequestUsingPOSTWithHttpInfo(ClientGroupLeaveRequest request)
        {
            return OnGroupLeaveRequestUsingPOSTRequest(request).Send<ClientGroupLeaveConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/groupLeaveRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientGroupLeaveConfirmation> OnGroupLeaveRequestUsingPOSTAsync(ClientGroupLeaveRequest request)
        {
            return (await OnGroupLeaveRequestUsingPOSTRequest(request).SendAsync<ClientGroupLeaveConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/groupLeaveRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientGroupLeaveConfirmation>> OnGroupLeaveRequestUsingPOSTAsyncWithHttpInfo(ClientGroupLeaveRequest request)
        {
            return await OnGroupLeaveRequestUsingPOSTRequest(request).SendAsync<ClientGroupLeaveConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/groupDeleteRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientGroupDeleteConfirmation OnGroupDeleteRequestUsingPOST(ClientGroupDeleteRequest request)
        {
            return OnGroupDeleteRequestUsingPOSTRequest(request).Send<ClientGroupDeleteConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/groupDeleteRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientGroupDeleteConfirmation> OnGroupDeleteRequestUsingPOSTWithHttpInfo(ClientGroupDeleteRequest request)
        {
            return OnGroupDeleteRequestUsingPOSTRequest(request).Send<ClientGroupDeleteConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/groupDeleteRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientGroupDeleteConfirmation> OnGroupDeleteRequestUsingPOSTAsync(ClientGroupDeleteRequest request)
        {
            return (await OnGroupDeleteRequestUsingPOSTRequest(request).SendAsync<ClientGroupDeleteConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/groupDeleteRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientGroupDeleteConfirmation>> OnGroupDeleteRequestUsingPOSTAsyncWithHttpInfo(ClientGroupDeleteRequest request)
        {
            return await OnGroupDeleteRequestUsingPOSTRequest(request).SendAsync<ClientGroupDeleteConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/groupFlagRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientGroupFlagConfirmation OnGroupFlagRequestUsingPOST(ClientGroupFlagRequest request)
        {
            return OnGroupFlagRequestUsingPOSTRequest(request).Send<ClientGroupFlagConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/groupFlagRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientGroupFlagConfirmation> OnGroupFlagRequestUsingPOSTWithHttpInfo(ClientGroupFlagRequest request)
        {
            return OnGroupFlagRequestUsingPOSTRequest(request).Send<ClientGroupFlagConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/groupFlagRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientGroupFlagConfirmation> OnGroupFlagRequestUsingPOSTAsync(ClientGroupFlagRequest request)
        {
            return (await OnGroupFlagRequestUsingPOSTRequest(request).SendAsync<ClientGroupFlagConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/groupFlagRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientGroupFlagConfirmation>> OnGroupFlagRequestUsingPOSTAsyncWithHttpInfo(ClientGroupFlagRequest request)
        {
            return await OnGroupFlagRequestUsingPOSTRequest(request).SendAsync<ClientGroupFlagConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/groupCreateRequest
        /// </summary>
        private ApiRequest OnGroupCreateRequestUsingPOSTRequest(ClientGroupCreateRequest request)
        {
            var apiRequest = new ApiRequest(this, "OnGroupCreateRequestUsingPOST", Method.POST, "/grapevine/event/groupCreateRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            return apiRequest;
        }

        /// <summary>
        /// POST /grapevine/event/groupChangeRequest
        /// </summary>
        private ApiRequest OnGroupChangeRequestUsingPOSTRequest(ClientGroupChangeRequest request)
        {
            var apiRequest = new ApiRequest(this, "OnGroupChangeRequestUsingPOST", Method.POST, "/grapevine/event/groupChangeRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            return apiRequest;
        }

        /// <summary>
        /// POST /grapevine/event/groupJoinRequest
        /// </summary>
        private ApiRequest OnGroupJoinRequestUsingPOSTRequest(ClientGroupJoinRequest request)
        {
            var apiRequest = new ApiRequest(this, "OnGroupJoinRequestUsingPOST", Method.POST, "/grapevine/event/groupJoinRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            return apiRequest;
        }

        /// <summary>
        /// POST /grapevine/event/groupLeaveRequest
        /// </summary>
        private ApiRequest OnGroupLeaveRequestUsingPOSTRequest(ClientGroupLeaveRequest request)
        {
            var apiRequest = new ApiRequest(this, "OnGroupLeaveRequestUsingPOST", Method.POST, "/grapevine/event/groupLeaveRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            return apiRequest;
        }

        /// <summary>
        /// POST /grapevine/event/groupDeleteRequest
        /// </summary>
        private ApiRequest OnGroupDeleteRequestUsingPOSTRequest(ClientGroupDeleteRequest request)
        {
            var apiRequest = new ApiRequest(this, "OnGroupDeleteRequestUsingPOST", Method.POST, "/grapevine/event/groupDeleteRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            return apiRequest;
        }

        /// <summary>
        /// POST /grapevine/event/groupFlagRequest
        /// </summary>
        private ApiRequest OnGroupFlagRequestUsingPOSTRequest(ClientGroupFlagRequest request)
        {
            var apiRequest = new ApiRequest(this, "OnGroupFlagRequestUsingPOST", Method.POST, "/grapevine/event/groupFlagRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            return apiRequest;
        }

    }
}
