/*
 * Contract for chat backend access, with events for the results of queued message sends. Reads and
 * both chat starts are marked SupportsOffline(false). Message send, read mark and flag are marked
 * true, which matches the calls ChatExchange passes to SendRequestAsync.
 */
using RENLAVO.PlatformComponents.Service.Base.Exchange;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using IO.Swagger.Model;

namespace DorfFunkShared.Services.Chat.Exchange
{
    public interface IChatExchange
    {
        event EventHandler<ExchangeSuccessfulEventArgs<ClientChatMessageSendRequest, ClientChatMessageSentConfirmation>> OnSendMessageSuccessful;
        event EventHandler<ExchangeFailedEventArgs<ClientChatMessageSendRequest>> OnSendMessageFailed;

        [SupportsOffline(false)]
        Task<IEnumerable<ClientChat>> GetChatsAsync();
        [SupportsOffline(false)]
        Task<ClientChat> GetChatAsync(string chatId);

        [SupportsOffline(false)]
        Task<IEnumerable<ClientChatMessage>> GetMessagesAsync(string chatId, DateTime? since = null);
        [SupportsOffline(false)]
        Task<ClientChatMessage> GetMessageAsync(string messageId);

        [SupportsOffline(true)]
        Task SendMessageAsync(string exchangeIdentifier, string chatId, string text);
        [SupportsOffline(false)]
        Task<ClientChat> SendChatStartOnPostAsync(string postId, string text);
        [SupportsOffline(false)]
        Task<ClientChat> SendChatStartOnCommentAsync(string commentId, string text);
        [SupportsOffline(true)]
        Task SendChatReadAsync(string chatId, DateTime readTimestamp);

        [SupportsOffline(true)]
        Task SendFlagChatAsync(string chatId, string comment);
    }
}
