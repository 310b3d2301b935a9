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
    /// The events in chats: send a message, mark as read, flag.
    /// </summary>
    public class CommunicationchateventsApi : ICommunicationchateventsApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public CommunicationchateventsApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public CommunicationchateventsApi(SharedConfiguration configuration = null)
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
        /// POST /communication/event/chatMessageSendRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientChatMessageSentConfirmation OnChatMessageSendRequestUsingPOST(ClientChatMessageSendRequest request)
        {
            return OnChatMessageSendRequestUsingPOSTRequest(request).Send<ClientChatMessageSentConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /communication/event/chatMessageSendRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientChatMessageSentConfirmation> OnChatMessageSendRequestUsingPOSTWithHttpInfo(ClientChatMessageSendRequest request)
        {
            return OnChatMessageSendRequestUsingPOSTRequest(request).Send<ClientChatMessageSentConfirmation>(true);
        }

        /// <summary>
        /// POST /communication/event/chatMessageSendRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientChatMessageSentConfirmation> OnChatMessageSendRequestUsingPOSTAsync(ClientChatMessageSendRequest request)
        {
            return (await OnChatMessageSendRequestUsingPOSTRequest(request).SendAsync<ClientChatMessageSentConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /communication/event/chatMessageSendRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientChatMessageSentConfirmation>> OnChatMessageSendRequestUsingPOSTAsyncWithHttpInfo(ClientChatMessageSendRequest request)
        {
            return await OnChatMessageSendRequestUsingPOSTRequest(request).SendAsync<ClientChatMessageSentConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /communication/event/chatReadRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientChatReadConfirmation OnChatReadRequestUsingPOST(ClientChatReadRequest request)
        {
            return OnChatReadRequestUsingPOSTRequest(request).Send<ClientChatReadConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /communication/event/chatReadRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientChatReadConfirmation> OnChatReadRequestUsingPOSTWithHttpInfo(ClientChatReadRequest request)
        {
            return OnChatReadRequestUsingPOSTRequest(request).Send<ClientChatReadConfirmation>(true);
        }

        /// <summary>
        /// POST /communication/event/chatReadRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientChatReadConfirmation> OnChatReadRequestUsingPOSTAsync(ClientChatReadRequest request)
        {
            return (await OnChatReadRequestUsingPOSTRequest(request).SendAsync<ClientChatReadConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /communication/event/chatReadRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientChatReadConfirmation>> OnChatReadRequestUsingPOSTAsyncWithHttpInfo(ClientChatReadRequest request)
        {
            return await OnChatReadRequestUsingPOSTRequest(request).SendAsync<ClientChatReadConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /communication/event/chatFlagRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientChatFlagConfirmation OnChatFlagRequestUsingPOST(ClientChatFlagRequest request)
        {
            return OnChatFlagRequestUsingPOSTRequest(request).Send<ClientChatFlagConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /communication/event/chatFlagRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientChatFlagConfirmation> OnChatFlagRequestUsingPOSTWithHttpInfo(ClientChatFlagRequest request)
        {
            return OnChatFlagRequestUsingPOSTRequest(request).Send<ClientChatFlagConfirmation>(true);
        }

        /// <summary>
        /// POST /communication/event/chatFlagRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientChatFlagConfirmation> OnChatFlagRequestUsingPOSTAsync(ClientChatFlagRequest request)
        {
            return (await OnChatFlagRequestUsingPOSTRequest(request).SendAsync<ClientChatFlagConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /communication/event/chatFlagRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientChatFlagConfirmation>> OnChatFlagRequestUsingPOSTAsyncWithHttpInfo(ClientChatFlagRequest request)
        {
            return await OnChatFlagRequestUsingPOSTRequest(request).SendAsync<ClientChatFlagConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /communication/event/chatMessageSendRequest
        /// </summary>
        private ApiRequest OnChatMessageSendRequestUsingPOSTRequest(ClientChatMessageSendRequest request)
        {
            var apiRequest = new ApiRequest(this, "OnChatMessageSendRequestUsingPOST", Method.POST, "/communication/event/chatMessageSendRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            return apiRequest;
        }

        /// <summary>
        /// POST /communication/event/chatReadRequest
        /// </summary>
        private ApiRequest OnChatReadRequestUsingPOSTRequest(ClientChatReadRequest request)
        {
            var apiRequest = new ApiRequest(this, "OnChatReadRequestUsingPOST", Method.POST, "/communication/event/chatReadRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            return apiRequest;
        }

        /// <summary>
        /// POST /communication/event/chatFlagRequest
        /// </summary>
        private ApiRequest OnChatFlagRequestUsingPOSTRequest(ClientChatFlagRequest request)
        {
            var apiRequest = new ApiRequest(this, "OnChatFlagRequestUsingPOST", Method.POST, "/communication/event/chatFlagRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            return apiRequest;
        }

    }
}
