/*
 * Talks to the chat backend through three generated API clients and sends each call one of two
 * ways. Reads, and starting a chat on a post or comment, run at once inside RunAuthorizedAsync and
 * return the server result. Message sends, read marks and flag requests are built as request
 * objects and passed to the base class's SendRequestAsync. The constructor registers a queue
 * listener for ClientChatMessageSendRequest. The Dequeue overrides turn that type's queued outcome
 * into OnSendMessageSuccessful or OnSendMessageFailed and pass every other type to the base class.
 */
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.Service.Base.Exchange;
using RENLAVO.PlatformComponents.Service.Base.Util;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using IO.Swagger.Api;
using IO.Swagger.Model;
using de.bravavex.vellania.dd.BaseComponents;

namespace DorfFunkShared.Services.Chat.Exchange
{
    public sealed class ChatExchange : OfflineCapableRestExchangeBase, IChatExchange
    {
        /// <summary>
        /// Serves the read of the user's own chat list.
        /// </summary>
        private readonly IGrapevinechatApi _chatApi;
        /// <summary>
        /// Serves the two chat-start POSTs, which return a response holding the chat.
        /// </summary>
        private readonly IGrapevinechateventsApi _chatEventsApi;
        /// <summary>
        /// Serves the single-chat, message-list and single-message reads by id.
        /// </summary>
        private readonly ICommunicationchatApi _communicationApi;

        #region Chat Events 

        /// <summary>
        /// Raised from DequeueSuccessful when a queued chat message send completes; it carries the
        /// original request and the server confirmation.
        /// </summary>
        public event EventHandler<ExchangeSuccessfulEventArgs<ClientChatMessageSendRequest, ClientChatMessageSentConfirmation>> OnSendMessageSuccessful;
        /// <summary>
        /// Raised from DequeueFailed, with the original request and the exception, when a queued
        /// chat message send fails.
        /// </summary>
        public event EventHandler<ExchangeFailedEventArgs<ClientChatMessageSendRequest>> OnSendMessageFailed;

        #endregion

        /// <summary>
        /// Throws for any null API client before storing it, so later calls use the fields without
        /// checks. Only the message send request type is registered for queue status, which is why
        /// only that type has its own events; any other request reaching the Dequeue overrides
        /// falls through to the base handlers.
        /// </summary>
        public ChatExchange(IRestExchangeContext context, IEventQueue eventQueue, IGrapevinechatApi chatApi, IGrapevinechateventsApi chatEventsApi, ICommunicationchatApi communicationApi) : base(context, eventQueue)
        {
            Check.ArgumentIsNotNull(chatApi, nameof(chatApi));
            Check.ArgumentIsNotNull(chatEventsApi, nameof(chatEventsApi));
            Check.ArgumentIsNotNull(communicationApi, nameof(communicationApi));
            _chatApi = chatApi;
            _chatEventsApi = chatEventsApi;
            _communicationApi = communicationApi;

            RegisterQueueStatusListener(typeof(ClientChatMessageSendRequest));
        }

        /// <summary>
        /// Undoes the constructor's registration only when the garbage collector finalizes the
        /// instance, so its timing is not deterministic.
        /// </summary>
        ~ChatExchange()
        {
            UnregisterQueueStatusListener(typeof(ClientChatMessageSendRequest));
        }

        #region Notifications

        /// <summary>
        /// With no subscribers the null-conditional invoke does nothing, and the outcome is simply
        /// dropped.
        /// </summary>
        private void NotifyMessageSendSuccessful(ClientChatMessageSendRequest requestObject,
            ClientChatMessageSentConfirmation confirmationObject)
        {
            OnSendMessageSuccessful?.Invoke(this, new ExchangeSuccessfulEventArgs<ClientChatMessageSendRequest, ClientChatMessageSentConfirmation>(requestObject, confirmationObject));
        
        }
        private void NotifyMessageSendFailed(ClientChatMessageSendRequest requestObject,
            Exception exception)
        {
            OnSendMessageFailed?.Invoke(this, new ExchangeFailedEventArgs<ClientChatMessageSendRequest>(requestObject, exception));
        }
     
        /// <summary>
        /// The confirmation is cast directly, so a send request completed with any other
        /// confirmation type throws InvalidCastException here instead of raising the event.
        /// </summary>
        public override void DequeueSuccessful(IQueueableEvent requestObject, object confirmationObject)
        {
            if (requestObject is ClientChatMessageSendRequest message)
            {
                ClientChatMessageSentConfirmation clientChatMessageSentConfirmation = (ClientChatMessageSentConfirmation)confirmationObject;
                ClientChatMessage clientChatMessage = clientChatMessageSentConfirmation.ChatMessage;
                NotifyMessageSendSuccessful(message, clientChatMessageSentConfirmation);
            }
            else
            {
                base.DequeueSuccessful(requestObject, confirmationObject);
            }
        }

        /// <summary>
        /// Send request failures become OnSendMessageFailed; every other request type is left to
        /// the base class.
        /// </summary>
        public override void DequeueFailed(IQueueableEvent requestObject, Exception exception)
        {
            if (requestObject is ClientChatMessageSendRequest message)
            {
                
                NotifyMessageSendFailed(message, exception);
            }
            else
            {
                base.DequeueFailed(requestObject, exception);
            }
        }
        #endregion

        /// <summary>
        /// Wraps the call in RunAuthorizedAsync from the base class; ConfigureAwait(false) lets the
        /// continuation resume on any thread.
        /// </summary>
        public async Task<IEnumerable<ClientChat>> GetChatsAsync()
        {
            return await RunAuthorizedAsync(async () => await _chatApi.GetOwnChatsUsingGETAsync().ConfigureAwait(false));
        }

        public async Task<ClientChat> GetChatAsync(string chatId)
        {
            // Validates the id before any network work, so a bad id fails at once with an argument
            // error.
            Check.ArgumentIsValidId(chatId, nameof(chatId));
            return await RunAuthorizedAsync(()=> _communicationApi.GetChatUsingGETAsync(chatId));
        }

        public async Task<IEnumerable<ClientChatMessage>> GetMessagesAsync(string chatId, DateTime? since = null)
        {
            Check.ArgumentIsValidId(chatId, nameof(chatId));
            // A null since is sent as -1; otherwise it is converted with toUtcMillis. Example:
            // GetMessagesAsync(id) with no since requests with since = -1.
            return await RunAuthorizedAsync(async () => await _communicationApi.GetChatMessagesUsingGETAsync(chatId, since?.toUtcMillis() ?? -1).ConfigureAwait(false));
        }

        public async Task<ClientChatMessage> GetMessageAsync(string messageId)
        {
            Check.ArgumentIsValidId(messageId, nameof(messageId));
            return await RunAuthorizedAsync(()  => _communicationApi.GetChatMessageUsingGETAsync(messageId));
        }
        
        /// <summary>
        /// exchangeIdentifier is not validated and is copied into Identifier, while MessageId stays
        /// null. SentTime comes from DateTime.Now at call time, not from when SendRequestAsync
        /// delivers the request.
        /// </summary>
        public async Task SendMessageAsync(string exchangeIdentifier, string chatId, string text)
        {
            Check.ArgumentIsValidId(chatId, nameof(chatId));
            Check.ArgumentIsNotNullAndNotEmpty(text, nameof(text));

            var message = new ClientChatMessageSendRequest(MessageId: null)
            {
                Identifier = exchangeIdentifier,
                ChatId = chatId,
                Message = text,
                SentTime = DateTime.Now.toUtcMillis(),
            };
            await SendRequestAsync(message);
        }

        /// <summary>
        /// Not queued: the POST runs immediately and only the Chat property of the response is
        /// returned to the caller.
        /// </summary>
        public async Task<ClientChat> SendChatStartOnPostAsync(string postId, string text)
        {
            Check.ArgumentIsValidId(postId, nameof(postId));
            Check.ArgumentIsNotNullAndNotEmpty(text, nameof(text));

            return await RunAuthorizedAsync<ClientChat>(async () =>
            {
                var request = new ClientChatStartOnPostRequest()
                {
                    PostId = postId,
                    Message = text,
                    SentTime = DateTime.Now.toUtcMillis(),
                };
                var response = await _chatEventsApi.OnClientChatStartOnPostRequestUsingPOSTAsync(request).ConfigureAwait(false);
                return response.Chat;
            });
        }

        /// <summary>
        /// Same flow as the post variant, keyed by a comment id.
        /// </summary>
        public async Task<ClientChat> SendChatStartOnCommentAsync(string commentId, string text)
        {
            Check.ArgumentIsValidId(commentId, nameof(commentId));
            Check.ArgumentIsNotNullAndNotEmpty(text, nameof(text));

            return await RunAuthorizedAsync<ClientChat>(async () =>
            {
                var request = new ClientChatStartOnCommentRequest()
                {
                    CommentId = commentId,
                    Message = text,
                    SentTime = DateTime.Now.toUtcMillis(),
                };
                var response = await _chatEventsApi.OnClientChatStartOnCommentRequestUsingPOSTAsync(request).ConfigureAwait(false);
                return response.Chat; 
            });
        }
        
        public async Task SendChatReadAsync(string chatId, DateTime readTimestamp)
        {
            Check.ArgumentIsValidId(chatId, nameof(chatId));
            // Rejects the Unix epoch start, so that value is never sent as a read time.
            Check.ArgumentIsNotUnixEpochBegin(readTimestamp, nameof(readTimestamp));
            var message = new ClientChatReadRequest(null)
            {
                ChatId = chatId,
                ReadTime = readTimestamp.toUtcMillis()
            };
            await SendRequestAsync(message);
        }

        /// <summary>
        /// This method allows to request for a user to be flagged. The chat ID submitted ensures that the user is
        /// makes a request to the flag only for a user participating in chats.
        /// </summary>
        /// <param name="chatId"></param>
        /// <param name="comment">Short comment the user writes about the participant </param>
        /// <returns></returns>
        public async Task SendFlagChatAsync(string chatId, string comment)
        {
            Check.ArgumentIsValidId(chatId, nameof(chatId));
            // Only null is rejected, so unlike the message texts above an empty comment is
            // accepted.
            Check.ArgumentIsNotNull(comment, nameof(comment));

            ClientChatFlagRequest message = new ClientChatFlagRequest(null)
            {
                ChatId = chatId,
                Comment = comment
            };

            // Passed to SendRequestAsync like message sends, but with no dedicated success or
            // failure events.
            await SendRequestAsync(message);
        }
    }
}
