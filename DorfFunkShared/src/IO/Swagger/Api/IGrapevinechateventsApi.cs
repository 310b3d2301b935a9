/*
 * Declares the calls that start a chat from a post or from a comment. Each takes its own request
 * type and returns its own confirmation, in plain, ApiResponse-wrapped and asynchronous forms.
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
    /// Starting chats with the author of a post or comment.
    /// </summary>
    public interface IGrapevinechateventsApi : IApiAccessor
    {
        /// <summary>
        /// Starting a chat is declared here, while sending messages, marking chats as read and
        /// flagging are declared in the separate ICommunicationchateventsApi.
        /// </summary>
        ClientChatStartOnPostConfirmation OnClientChatStartOnPostRequestUsingPOST(ClientChatStartOnPostRequest request);

        ApiResponse<ClientChatStartOnPostConfirmation> OnClientChatStartOnPostRequestUsingPOSTWithHttpInfo(ClientChatStartOnPostRequest request);

        Task<ClientChatStartOnPostConfirmation> OnClientChatStartOnPostRequestUsingPOSTAsync(ClientChatStartOnPostRequest request);

        Task<ApiResponse<ClientChatStartOnPostConfirmation>> OnClientChatStartOnPostRequestUsingPOSTAsyncWithHttpInfo(ClientChatStartOnPostRequest request);

        /// <summary>
        /// The comment variant mirrors the post variant, with comment-specific request and
        /// confirmation types.
        /// </summary>
        ClientChatStartOnCommentConfirmation OnClientChatStartOnCommentRequestUsingPOST(ClientChatStartOnCommentRequest request);

        ApiResponse<ClientChatStartOnCommentConfirmation> OnClientChatStartOnCommentRequestUsingPOSTWithHttpInfo(ClientChatStartOnCommentRequest request);

        Task<ClientChatStartOnCommentConfirmation> OnClientChatStartOnCommentRequestUsingPOSTAsync(ClientChatStartOnCommentRequest request);

        Task<ApiResponse<ClientChatStartOnCommentConfirmation>> OnClientChatStartOnCommentRequestUsingPOSTAsyncWithHttpInfo(ClientChatStartOnCommentRequest request);

    }
}
