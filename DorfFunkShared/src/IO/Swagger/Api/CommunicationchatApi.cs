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
    /// Single chats and their messages.
    /// </summary>
    public class CommunicationchatApi : ICommunicationchatApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public CommunicationchatApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public CommunicationchatApi(SharedConfiguration configuration = null)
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
        /// GET /communication/chat/{chatId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientChat GetChatUsingGET(string chatId)
        {
            return GetChatUsingGETRequest(chatId).Send<ClientChat>(true).Data;
        }

        /// <summary>
        /// GET /communication/chat/{chatId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientChat> GetChatUsingGETWithHttpInfo(string chatId)
        {
            return GetChatUsingGETRequest(chatId).Send<ClientChat>(true);
        }

        /// <summary>
        /// GET /communication/chat/{chatId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientChat> GetChatUsingGETAsync(string chatId)
        {
            return (await GetChatUsingGETRequest(chatId).SendAsync<ClientChat>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /communication/chat/{chatId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientChat>> GetChatUsingGETAsyncWithHttpInfo(string chatId)
        {
            return await GetChatUsingGETRequest(chatId).SendAsync<ClientChat>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /communication/chat/{chatId}/message
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public List<ClientChatMessage> GetChatMessagesUsingGET(string chatId, long? from = null)
        {
            return GetChatMessagesUsingGETRequest(chatId, from).Send<List<ClientChatMessage>>(true).Data;
        }

        /// <summary>
        /// GET /communication/chat/{chatId}/message
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<List<ClientChatMessage>> GetChatMessagesUsingGETWithHttpInfo(string chatId, long? from = null)
        {
            return GetChatMessagesUsingGETRequest(chatId, from).Send<List<ClientChatMessage>>(true);
        }

        /// <summary>
        /// GET /communication/chat/{chatId}/message
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<List<ClientChatMessage>> GetChatMessagesUsingGETAsync(string chatId, long? from = null)
        {
            return (await GetChatMessagesUsingGETRequest(chatId, from).SendAsync<List<ClientChatMessage>>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /communication/chat/{chatId}/message
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<ClientChatMessage>>> GetChatMessagesUsingGETAsyncWithHttpInfo(string chatId, long? from = null)
        {
            return await GetChatMessagesUsingGETRequest(chatId, from).SendAsync<List<ClientChatMessage>>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /communication/chat/message/{messageId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientChatMessage GetChatMessageUsingGET(string messageId)
        {
            return GetChatMessageUsingGETRequest(messageId).Send<ClientChatMessage>(true).Data;
        }

        /// <summary>
        /// GET /communication/chat/message/{messageId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientChatMessage> GetChatMessageUsingGETWithHttpInfo(string messageId)
        {
            return GetChatMessageUsingGETRequest(messageId).Send<ClientChatMessage>(true);
        }

        /// <summary>
        /// GET /communication/chat/message/{messageId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientChatMessage> GetChatMessageUsingGETAsync(string messageId)
        {
            return (await GetChatMessageUsingGETRequest(messageId).SendAsync<ClientChatMessage>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /communication/chat/message/{messageId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientChatMessage>> GetChatMessageUsingGETAsyncWithHttpInfo(string messageId)
        {
            return await GetChatMessageUsingGETRequest(messageId).SendAsync<ClientChatMessage>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /communication/chat/{chatId}
        /// </summary>
        private ApiRequest GetChatUsingGETRequest(string chatId)
        {
            var apiRequest = new ApiRequest(this, "GetChatUsingGET", Method.GET, "/communication/chat/{chatId}");
            apiRequest.Require(chatId, "chatId").PathParam("chatId", chatId);
            return apiRequest;
        }

        /// <summary>
        /// GET /communication/chat/{chatId}/message
        /// </summary>
        private ApiRequest GetChatMessagesUsingGETRequest(string chatId, long? from)
        {
            var apiRequest = new ApiRequest(this, "GetChatMessagesUsingGET", Method.GET, "/communication/chat/{chatId}/message");
            apiRequest.Require(chatId, "chatId").PathParam("chatId", chatId);
            apiRequest.QueryParam("from", from);
            return apiRequest;
        }

        /// <summary>
        /// GET /communication/chat/message/{messageId}
        /// </summary>
        private ApiRequest GetChatMessageUsingGETRequest(string messageId)
        {
            var apiRequest = new ApiRequest(this, "GetChatMessageUsingGET", Method.GET, "/communication/chat/message/{messageId}");
            apiRequest.Require(messageId, "messageId").PathParam("messageId", messageId);
            return apiRequest;
        }

    }
}
