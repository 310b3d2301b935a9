/*
 * Declares the client calls that read one chat, the messages of a chat and a single message. Each
 * call comes in four forms: a plain result, the result wrapped in ApiResponse, and the
 * asynchronous Task versions of both.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Single chats and their messages.
    /// </summary>
    public interface ICommunicationchatApi : IApiAccessor
    {
        ClientChat GetChatUsingGET(string chatId);

        ApiResponse<ClientChat> GetChatUsingGETWithHttpInfo(string chatId);

        Task<ClientChat> GetChatUsingGETAsync(string chatId);

        Task<ApiResponse<ClientChat>> GetChatUsingGETAsyncWithHttpInfo(string chatId);

        /// <summary>
        /// from is an optional nullable long, so leaving it out passes null.
        /// </summary>
        List<ClientChatMessage> GetChatMessagesUsingGET(string chatId, long? from = null);

        ApiResponse<List<ClientChatMessage>> GetChatMessagesUsingGETWithHttpInfo(string chatId, long? from = null);

        Task<List<ClientChatMessage>> GetChatMessagesUsingGETAsync(string chatId, long? from = null);

        Task<ApiResponse<List<ClientChatMessage>>> GetChatMessagesUsingGETAsyncWithHttpInfo(string chatId, long? from = null);

        /// <summary>
        /// A single message is fetched by messageId alone; no chatId is passed.
        /// </summary>
        ClientChatMessage GetChatMessageUsingGET(string messageId);

        ApiResponse<ClientChatMessage> GetChatMessageUsingGETWithHttpInfo(string messageId);

        Task<ClientChatMessage> GetChatMessageUsingGETAsync(string messageId);

        Task<ApiResponse<ClientChatMessage>> GetChatMessageUsingGETAsyncWithHttpInfo(string messageId);

    }
}
