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
    /// Starting chats with the author of a post or comment.
    /// </summary>
    public class GrapevinechateventsApi : IGrapevinechateventsApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public GrapevinechateventsApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public GrapevinechateventsApi(SharedConfiguration configuration = null)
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
        /// POST /grapevine/chat/event/chatStartOnPostRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientChatStartOnPostConfirmation OnClientChatStartOnPostRequestUsingPOST(ClientChatStartOnPostRequest request)
        {
            return OnClientChatStartOnPostRequestUsingPOSTRequest(request).Send<ClientChatStartOnPostConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/chat/event/chatStartOnPostRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientChatStartOnPostConfirmation> OnClientChatStartOnPostRequestUsingPOSTWithHttpInfo(ClientChatStartOnPostRequest request)
        {
            return OnClientChatStartOnPostRequestUsingPOSTRequest(request).Send<ClientChatStartOnPostConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/chat/event/chatStartOnPostRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientChatStartOnPostConfirmation> OnClientChatStartOnPostRequestUsingPOSTAsync(ClientChatStartOnPostRequest request)
        {
            return (await OnClientChatStartOnPostRequestUsingPOSTRequest(request).SendAsync<ClientChatStartOnPostConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/chat/event/chatStartOnPostRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientChatStartOnPostConfirmation>> OnClientChatStartOnPostRequestUsingPOSTAsyncWithHttpInfo(ClientChatStartOnPostRequest request)
        {
            return await OnClientChatStartOnPostRequestUsingPOSTRequest(request).SendAsync<ClientChatStartOnPostConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/chat/event/chatStartOnCommentRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientChatStartOnCommentConfirmation OnClientChatStartOnCommentRequestUsingPOST(ClientChatStartOnCommentRequest request)
        {
            return OnClientChatStartOnCommentRequestUsingPOSTRequest(request).Send<ClientChatStartOnCommentConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/chat/event/chatStartOnCommentRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientChatStartOnCommentConfirmation> OnClientChatStartOnCommentRequestUsingPOSTWithHttpInfo(ClientChatStartOnCommentRequest request)
        {
            return OnClientChatStartOnCommentRequestUsingPOSTRequest(request).Send<ClientChatStartOnCommentConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/chat/event/chatStartOnCommentRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientChatStartOnCommentConfirmation> OnClientChatStartOnCommentRequestUsingPOSTAsync(ClientChatStartOnCommentRequest request)
        {
            return (await OnClientChatStartOnCommentRequestUsingPOSTRequest(request).SendAsync<ClientChatStartOnCommentConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/chat/event/chatStartOnCommentRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientChatStartOnCommentConfirmation>> OnClientChatStartOnCommentRequestUsingPOSTAsyncWithHttpInfo(ClientChatStartOnCommentRequest request)
        {
            return await OnClientChatStartOnCommentRequestUsingPOSTRequest(request).SendAsync<ClientChatStartOnCommentConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/chat/event/chatStartOnPostRequest
        /// </summary>
        private ApiRequest OnClientChatStartOnPostRequestUsingPOSTRequest(ClientChatStartOnPostRequest request)
        {
            var apiRequest = new ApiRequest(this, "OnClientChatStartOnPostRequestUsingPOST", Method.POST, "/grapevine/chat/event/chatStartOnPostRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            return apiRequest;
        }

        /// <summary>
        /// POST /grapevine/chat/event/chatStartOnCommentRequest
        /// </summary>
        private ApiRequest OnClientChatStartOnCommentRequestUsingPOSTRequest(ClientChatStartOnCommentRequest request)
        {
            var apiRequest = new ApiRequest(this, "OnClientChatStartOnCommentRequestUsingPOST", Method.POST, "/grapevine/chat/event/chatStartOnCommentRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            return apiRequest;
        }

    }
}
