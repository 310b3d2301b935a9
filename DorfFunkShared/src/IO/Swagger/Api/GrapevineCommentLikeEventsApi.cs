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
    /// Liking and unliking comments.
    /// </summary>
    public class GrapevineCommentLikeEventsApi : IGrapevineCommentLikeEventsApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public GrapevineCommentLikeEventsApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public GrapevineCommentLikeEventsApi(SharedConfiguration configuration = null)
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
        /// POST /grapevine/event/likeCommentRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientLikeCommentConfirmation OnLikeCommentRequestUsingPOST(ClientLikeCommentRequest request)
        {
            return OnLikeCommentRequestUsingPOSTRequest(request).Send<ClientLikeCommentConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/likeCommentRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientLikeCommentConfirmation> OnLikeCommentRequestUsingPOSTWithHttpInfo(ClientLikeCommentRequest request)
        {
            return OnLikeCommentRequestUsingPOSTRequest(request).Send<ClientLikeCommentConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/likeCommentRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientLikeCommentConfirmation> OnLikeCommentRequestUsingPOSTAsync(ClientLikeCommentRequest request)
        {
            return (await OnLikeCommentRequestUsingPOSTRequest(request).SendAsync<ClientLikeCommentConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/likeCommentRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientLikeCommentConfirmation>> OnLikeCommentRequestUsingPOSTAsyncWithHttpInfo(ClientLikeCommentRequest request)
        {
            return await OnLikeCommentRequestUsingPOSTRequest(request).SendAsync<ClientLikeCommentConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/unlikeCommentRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientUnlikeCommentConfirmation OnUnlikeCommentRequestUsingPOST(ClientUnlikeCommentRequest request)
        {
            return OnUnlikeCommentRequestUsingPOSTRequest(request).Send<ClientUnlikeCommentConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/unlikeCommentRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientUnlikeCommentConfirmation> OnUnlikeCommentRequestUsingPOSTWithHttpInfo(ClientUnlikeCommentRequest request)
        {
            return OnUnlikeCommentRequestUsingPOSTRequest(request).Send<ClientUnlikeCommentConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/unlikeCommentRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientUnlikeCommentConfirmation> OnUnlikeCommentRequestUsingPOSTAsync(ClientUnlikeCommentRequest request)
        {
            return (await OnUnlikeCommentRequestUsingPOSTRequest(request).SendAsync<ClientUnlikeCommentConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/unlikeCommentRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientUnlikeCommentConfirmation>> OnUnlikeCommentRequestUsingPOSTAsyncWithHttpInfo(ClientUnlikeCommentRequest request)
        {
            return await OnUnlikeCommentRequestUsingPOSTRequest(request).SendAsync<ClientUnlikeCommentConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/likeCommentRequest
        /// </summary>
        private ApiRequest OnLikeCommentRequestUsingPOSTRequest(ClientLikeCommentRequest request)
        {
            var apiRequest = new ApiRequest(this, "OnLikeCommentRequestUsingPOST", Method.POST, "/grapevine/event/likeCommentRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            return apiRequest;
        }

        /// <summary>
        /// POST /grapevine/event/unlikeCommentRequest
        /// </summary>
        private ApiRequest OnUnlikeCommentRequestUsingPOSTRequest(ClientUnlikeCommentRequest request)
        {
            var apiRequest = new ApiRequest(this, "OnUnlikeCommentRequestUsingPOST", Method.POST, "/grapevine/event/unlikeCommentRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            return apiRequest;
        }

    }
}
