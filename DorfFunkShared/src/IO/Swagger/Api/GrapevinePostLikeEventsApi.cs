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
    /// Liking and unliking posts.
    /// </summary>
    public class GrapevinePostLikeEventsApi : IGrapevinePostLikeEventsApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public GrapevinePostLikeEventsApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public GrapevinePostLikeEventsApi(SharedConfiguration configuration = null)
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
        /// POST /grapevine/event/likePostRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientLikePostConfirmation OnLikePostRequestUsingPOST(ClientLikePostRequest request)
        {
            return OnLikePostRequestUsingPOSTRequest(request).Send<ClientLikePostConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/likePostRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientLikePostConfirmation> OnLikePostRequestUsingPOSTWithHttpInfo(ClientLikePostRequest request)
        {
            return OnLikePostRequestUsingPOSTRequest(request).Send<ClientLikePostConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/likePostRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientLikePostConfirmation> OnLikePostRequestUsingPOSTAsync(ClientLikePostRequest request)
        {
            return (await OnLikePostRequestUsingPOSTRequest(request).SendAsync<ClientLikePostConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/likePostRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientLikePostConfirmation>> OnLikePostRequestUsingPOSTAsyncWithHttpInfo(ClientLikePostRequest request)
        {
            return await OnLikePostRequestUsingPOSTRequest(request).SendAsync<ClientLikePostConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/unlikePostRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientUnlikePostConfirmation OnUnlikePostRequestUsingPOST(ClientUnlikePostRequest request)
        {
            return OnUnlikePostRequestUsingPOSTRequest(request).Send<ClientUnlikePostConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/unlikePostRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientUnlikePostConfirmation> OnUnlikePostRequestUsingPOSTWithHttpInfo(ClientUnlikePostRequest request)
        {
            return OnUnlikePostRequestUsingPOSTRequest(request).Send<ClientUnlikePostConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/unlikePostRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientUnlikePostConfirmation> OnUnlikePostRequestUsingPOSTAsync(ClientUnlikePostRequest request)
        {
            return (await OnUnlikePostRequestUsingPOSTRequest(request).SendAsync<ClientUnlikePostConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/unlikePostRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientUnlikePostConfirmation>> OnUnlikePostRequestUsingPOSTAsyncWithHttpInfo(ClientUnlikePostRequest request)
        {
            return await OnUnlikePostRequestUsingPOSTRequest(request).SendAsync<ClientUnlikePostConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/likePostRequest
        /// </summary>
        private ApiRequest OnLikePostRequestUsingPOSTRequest(ClientLikePostRequest request)
        {
            var apiRequest = new ApiRequest(this, "OnLikePostRequestUsingPOST", Method.POST, "/grapevine/event/likePostRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            return apiRequest;
        }

        /// <summary>
        /// POST /grapevine/event/unlikePostRequest
        /// </summary>
        private ApiRequest OnUnlikePostRequestUsingPOSTRequest(ClientUnlikePostRequest request)
        {
            var apiRequest = new ApiRequest(this, "OnUnlikePostRequestUsingPOST", Method.POST, "/grapevine/event/unlikePostRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            return apiRequest;
        }

    }
}
