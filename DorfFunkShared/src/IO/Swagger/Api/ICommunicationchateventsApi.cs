/*
 * Declares the calls that send a chat message, mark a chat as read and flag a chat. Each call
 * takes one request object and returns the matching confirmation type. The four members of each
 * group differ only in how the result is delivered: plain, ApiResponse-wrapped, asynchronous, or
 * asynchronous and wrapped.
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
    /// The events in chats: send a message, mark as read, flag.
    /// </summary>
    public interface ICommunicationchateventsApi : IApiAccessor
    {
        /// <summary>
        /// Sending returns a ClientChatMessageSentConfirmation, not the ClientChatMessage type that
        /// the chat-reading calls return.
        /// </summary>
        ClientChatMessageSentConfirmation OnChatMessageSendRequestUsingPOST(ClientChatMessageSendRequest request);

        ApiResponse<ClientChatMessageSentConfirmation> OnChatMessageSendRequestUsingPOSTWithHttpInfo(ClientChatMessageSendRequest request);

        Task<ClientChatMessageSentConfirmation> OnChatMessageSendRequestUsingPOSTAsync(ClientChatMessageSendRequest request);

        Task<ApiResponse<ClientChatMessageSentConfirmation>> OnChatMessageSendRequestUsingPOSTAsyncWithHttpInfo(ClientChatMessageSendRequest request);

        /// <summary>
        /// Read and flag follow the same shape: their own request type in, their own confirmation
        /// type out.
        /// </summary>
        ClientChatReadConfirmation OnChatReadRequestUsingPOST(ClientChatReadRequest request);

        ApiResponse<ClientChatReadConfirmation> OnChatReadRequestUsingPOSTWithHttpInfo(ClientChatReadRequest request);

        Task<ClientChatReadConfirmation> OnChatReadRequestUsingPOSTAsync(ClientChatReadRequest request);

        Task<ApiResponse<ClientChatReadConfirmation>> OnChatReadRequestUsingPOSTAsyncWithHttpInfo(ClientChatReadRequest request);

        ClientChatFlagConfirmation OnChatFlagRequestUsingPOST(ClientChatFlagRequest request);

        ApiResponse<ClientChatFlagConfirmation> OnChatFlagRequestUsingPOSTWithHttpInfo(ClientChatFlagRequest request);

        Task<ClientChatFlagConfirmation> OnChatFlagRequestUsingPOSTAsync(ClientChatFlagRequest request);

        Task<ApiResponse<ClientChatFlagConfirmation>> OnChatFlagRequestUsingPOSTAsyncWithHttpInfo(ClientChatFlagRequest request);

    }
}
