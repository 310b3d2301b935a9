/*
 * Keeps the local chat store in step with the server and tells listeners what changed. Each public
 * call checks its ids, then runs a server exchange, a storage write or both through the base
 * class's RunAsync or RunRefreshAsync wrappers. The change set that each write returns becomes
 * OnChatsChanged, OnMessagesChanged or OnParticipantsChanged. Writes that can move unread counts
 * go through WithUnreadMessageCountAsync, which compares the total before and after the write.
 * Login starts a full chat refresh and logout empties the store. Sending is split in two:
 * AddMessageAsync stores the message and queues it, and the exchange's success and failure events
 * later finish the send.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.Service.Base;
using RENLAVO.PlatformComponents.Service.Base.Exchange;
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Base.Util;
using RENLAVO.PlatformComponents.Service.Common;
using RENLAVO.PlatformComponents.Service.Common.Model;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Services.Chat.Exchange;
using DorfFunkShared.Services.Chat.Model;
using DorfFunkShared.Services.Chat.Storage;
using DorfFunkShared.Services.Chat.Storage.Model;
using IO.Swagger.Model;

namespace DorfFunkShared.Services.Chat
{
    /// <summary>
    /// Mirrors the signed-in person's chats and messages into local storage and raises the change
    /// events from what each write changed. A message is stored at once under a temporary id while
    /// it is being sent (through the event queue), and replaced by the server's message when the
    /// send succeeded.
    /// </summary>
    public sealed class ChatService : ServiceBase, IChatService
    {
        /// <summary>
        /// All chat state lives in storage, and its writes return the change sets the Notify
        /// methods turn into events; the service keeps no state of its own besides the lock set.
        /// </summary>
        private readonly IChatStorage _storage;
        private readonly IChatExchange _exchange;
        private readonly IModelMapper<ChatModel, StoredChat, ClientChat> _chatMapper;
        private readonly IModelMapper<MessageModel, StoredMessage, ClientChatMessage> _messageMapper;
        private readonly IUserContext _userContext;

        /// <summary>
        /// Passed to every RunRefreshAsync call, with a key string in most of them. Chat refreshes
        /// use the chat id, message refreshes use "messages " plus the chat id, and single-message
        /// refreshes use "message " plus the message id, so keys of the three kinds never coincide.
        /// </summary>
        private readonly Locks _chatLocks = new Locks();

        public event EventHandler<ChatsChangedEventArgs> OnChatsChanged;

        [Obsolete("Event is currently only invoked when the service makes changes to the participant (not the backend). Use OnChatsChanged event instead to get all changes for participants")]
        public event EventHandler<ParticipantsChangedEventArgs> OnParticipantsChanged;

        public event EventHandler<MessagesChangedEventArgs> OnMessagesChanged;

        public event EventHandler<UnreadMessagesChangedEventArgs> OnUnreadMessagesChanged;

        public ChatService(IChatStorage storage, IChatExchange exchange,
            IModelMapper<ChatModel, StoredChat, ClientChat> chatMapper,
            IModelMapper<MessageModel, StoredMessage, ClientChatMessage> messageMapper,
            IUserContext userContext, IServiceContext context)
        {
            Check.ArgumentIsNotNull(storage, nameof(storage));
            Check.ArgumentIsNotNull(exchange, nameof(exchange));
            Check.ArgumentIsNotNull(chatMapper, nameof(chatMapper));
            Check.ArgumentIsNotNull(messageMapper, nameof(messageMapper));
            Check.ArgumentIsNotNull(userContext, nameof(userContext));
            Check.ArgumentIsNotNull(context, nameof(context));

            _storage = storage;
            _exchange = exchange;
            _chatMapper = chatMapper;
            _messageMapper = messageMapper;
            _userContext = userContext;
            ExceptionDetailsExtractor = context.ExceptionDetailsExtractor;

            // Queued sends report back through the exchange's events, not through the send call.
            _exchange.OnSendMessageSuccessful += HandleSendMessageSuccessful;
            // Both handlers match the outcome to the stored message by the request's Identifier,
            // which is the temporary id handed to SendMessageAsync.
            _exchange.OnSendMessageFailed += HandleSendMessageFailed;

            // Handlers on the static AuthManager instance: a login fetches all chats, and a logout
            // empties the store.
            AuthManager.Instance.LoggedIn += HandleUserLoggedIn;
            AuthManager.Instance.LoggedOut += HandleUserLoggedOut;
        }

        #region Notifications

        private void NotifyChatsChanged(ChangeSet<ChatModel> changeSet)
        {
            // An empty change set raises no event; only a log line records the call.
            if (changeSet.IsEmpty)
            {
                Logger.Info("Chats haven't changed");
                return;
            }

            InvokeEventFailsafe(OnChatsChanged, () => new ChatsChangedEventArgs(changeSet));
        }

        private void NotifyMessagesChanged(string chatId, ChangeSet<MessageModel> changeSet)
        {
            if (changeSet.IsEmpty)
            {
                Logger.Info($"Messages of chat {chatId} haven't changed");
                return;
            }

            InvokeEventFailsafe(OnMessagesChanged, () => new MessagesChangedEventArgs(chatId, changeSet));
        }

        private void NotifyParticipantsChanged(string chatId, ChangeSet<ParticipantModel> changeSet)
        {
            // Unlike the other notifications, an empty participant change set is passed over
            // without logging.
            if (!changeSet.IsEmpty)
            {
#pragma warning disable 618
                // Warning 618 is the obsolete warning; it is suppressed because the service itself
                // raises the event it marks obsolete.
                InvokeEventFailsafe(OnParticipantsChanged, () => new ParticipantsChangedEventArgs(chatId, changeSet));
#pragma warning restore 618
            }
        }

        /// <summary>
        /// Runs a write that may change the unread count of the chats, and raises
        /// OnUnreadMessagesChanged when it did.
        /// </summary>
        private async Task<T> WithUnreadMessageCountAsync<T>(Func<Task<T>> write)
        {
            // The counts are taken directly around the write. For example, 3 unread before a
            // chat's count is set to 0 and 0 after gives UnreadMessagesChangedEventArgs(3, 0),
            // while equal counts raise nothing. The write's own result is handed back unchanged.
            long oldCount = _storage.CountUnreadMessages();
            T result = await write().ConfigureAwait(false);
            long newCount = _storage.CountUnreadMessages();
            if (oldCount != newCount)
            {
                InvokeEventFailsafe(OnUnreadMessagesChanged, () => new UnreadMessagesChangedEventArgs(oldCount, newCount));
            }

            return result;
        }

        #endregion

        #region Handling of events of other components

        private async void HandleUserLoggedIn(object sender, EventArgs e)
        {
            // async void because it is an event handler; the refresh completes after the login
            // event has already returned.
            await RefreshChatsAsync().ConfigureAwait(false);
        }

        private async void HandleUserLoggedOut(object sender, EventArgs e)
        {
            // The next person must not see this person's chats.
            await ClearChatsAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// The server's message takes the place of the one stored under the temporary id, and
        /// the chat is fetched again for its new last message.
        /// </summary>
        private async void HandleSendMessageSuccessful(object sender,
            ExchangeSuccessfulEventArgs<ClientChatMessageSendRequest, ClientChatMessageSentConfirmation> e)
        {
            var chatId = e.RequestObject.ChatId;
            await RunAsync(async () =>
            {
                var sentMessage = _messageMapper.ToStorageModel(e.ConfirmationObject.ChatMessage);
                // The request's Identifier is the temporary id AddMessageAsync gave the local
                // message, so it names the stored row that the confirmed message replaces.
                var changeSet = await _storage.ReplaceMessageAsync(e.RequestObject.Identifier, sentMessage).ConfigureAwait(false);
                NotifyMessagesChanged(chatId, changeSet);
            }, ActivityType.SendMessage).ConfigureAwait(false);
            // Runs after the replacement and outside the RunAsync wrapper, asking the server again
            // so the stored chat's last message and unread count follow the new message.
            await RefreshChatAsync(chatId).ConfigureAwait(false);
        }

        /// <summary>
        /// A message the server did not take is removed again and the error reported.
        /// </summary>
        private void HandleSendMessageFailed(object sender, ExchangeFailedEventArgs<ClientChatMessageSendRequest> e)
        {
            // Deleted synchronously by the temporary id. The failure is then reported under
            // AddMessageAsync's name, the call the person made.
            var changeSet = _storage.DeleteMessage(e.RequestObject.Identifier);
            NotifyMessagesChanged(e.RequestObject.ChatId, changeSet);
            HandleException(e.Exception, ActivityType.SendMessage, nameof(AddMessageAsync));
        }

        #endregion

        #region Chats

        public Task RefreshChatsAsync()
        {
            Logger.Info("Refresh chats");
            return RunRefreshAsync(async () =>
            {
                // Fetches the full chat list, which StoreAllChatsAsync then uses to replace the
                // whole stored set.
                var remoteChats = await _exchange.GetChatsAsync().ConfigureAwait(false);
                await StoreAllChatsAsync(remoteChats).ConfigureAwait(false);
            }, _chatLocks);
        }

        public Task PersistChatsAsync(IEnumerable<ClientChat> chats)
        {
            Logger.Info("Persist chats");
            // Takes the same store path as RefreshChatsAsync, without a server call, under the
            // same lock set and likewise without a key.
            return RunRefreshAsync(() => StoreAllChatsAsync(chats), _chatLocks);
        }

        private async Task StoreAllChatsAsync(IEnumerable<ClientChat> chats)
        {
            var storedChats = _chatMapper.ToStorageModelList(chats);
            // Wrapped so that a changed unread total across the replaced chats raises
            // OnUnreadMessagesChanged before OnChatsChanged is raised.
            var changeSet = await WithUnreadMessageCountAsync(() => _storage.UpdateAllChatsAsync(storedChats)).ConfigureAwait(false);
            NotifyChatsChanged(changeSet);
        }

        public Task RefreshChatAsync(string chatId)
        {
            Check.ArgumentIsValidId(chatId, nameof(chatId));
            Logger.Info($"Refresh chat {chatId}");
            return RunRefreshAsync(async () =>
            {
                var remoteChat = await _exchange.GetChatAsync(chatId).ConfigureAwait(false);
                // Creates the chat if it is not stored yet, otherwise updates it.
                var changeSet = await WithUnreadMessageCountAsync(() =>
                    _storage.CreateOrUpdateChatAsync(_chatMapper.ToStorageModel(remoteChat))).ConfigureAwait(false);
                NotifyChatsChanged(changeSet);
            }, _chatLocks, chatId);
        }

        /// <summary>
        /// Fetches the messages received since the last fetch of the chat (all of them the first
        /// time).
        /// </summary>
        public Task RefreshMessagesAsync(string chatId)
        {
            Check.ArgumentIsValidId(chatId, nameof(chatId));
            Logger.Info($"Refresh messages of chat {chatId}");
            return RunRefreshAsync(async () =>
            {
                // Taken before the request starts, so a message arriving while the request runs is
                // at worst fetched again next time, where create-or-update just stores it under
                // its id again, and is never skipped.
                var fetchTime = DateTime.UtcNow;
                // Null while the chat has never been fetched or is not stored.
                var since = await _storage.ReadReceivedForChatAsync(chatId).ConfigureAwait(false);
                var remoteMessages = await _exchange.GetMessagesAsync(chatId, since).ConfigureAwait(false);
                var changeSet = await _storage.CreateOrUpdateMessagesAsync(chatId, _messageMapper.ToStorageModelList(remoteMessages))
                    .ConfigureAwait(false);
                // The received time is a field of the stored chat, so it can only be written while
                // the chat exists. Messages of a chat that is not stored are still kept, but they
                // are fetched in full again next time.
                if (await _storage.ReadOptionalChatAsync(chatId).ConfigureAwait(false) != null)
                {
                    await _storage.WriteReceivedForChatAsync(chatId, fetchTime).ConfigureAwait(false);
                }

                NotifyMessagesChanged(chatId, changeSet);
            }, _chatLocks, "messages " + chatId);
        }

        /// <summary>
        /// Fetches one message (e.g. announced by a push message) and then its chat, whose last
        /// message and unread count it changes.
        /// </summary>
        public async Task RefreshMessageAsync(string messageId)
        {
            Check.ArgumentIsValidId(messageId, nameof(messageId));
            Logger.Info($"Refresh message {messageId}");
            // Set inside the refresh delegate once the message has been fetched. If the fetch
            // never got that far it stays null, and the chat is then not refreshed.
            string chatId = null;
            await RunRefreshAsync(async () =>
            {
                var remoteMessage = await _exchange.GetMessageAsync(messageId).ConfigureAwait(false);
                chatId = remoteMessage.ChatId;
                var changeSet = await _storage.CreateOrUpdateMessageAsync(_messageMapper.ToStorageModel(remoteMessage)).ConfigureAwait(false);
                NotifyMessagesChanged(chatId, changeSet);
            }, _chatLocks, "message " + messageId).ConfigureAwait(false);
            if (chatId != null)
            {
                await RefreshChatAsync(chatId).ConfigureAwait(false);
            }
        }

        public Task<IList<ChatModel>> GetChatsAsync()
        {
            // The second delegate supplies the fallback result, here an empty list; the
            // single-item reads below use null.
            return RunAsync(() => _storage.ReadChatsAsync(), () => new List<ChatModel>(), ActivityType.Read);
        }

        public Task<ChatModel> GetChatAsync(string chatId)
        {
            Check.ArgumentIsValidId(chatId, nameof(chatId));
            return RunAsync(() => _storage.ReadOptionalChatAsync(chatId), () => null, ActivityType.Read);
        }

        public Task<ChatModel> GetChatForPostAsync(string postId)
        {
            Check.ArgumentIsValidId(postId, nameof(postId));
            return RunAsync(() => _storage.ReadOptionalChatForPostAsync(postId), () => null, ActivityType.Read);
        }

        public Task<ChatModel> GetChatForCommentAsync(string commentId)
        {
            Check.ArgumentIsValidId(commentId, nameof(commentId));
            return RunAsync(() => _storage.ReadOptionalChatForCommentAsync(commentId), () => null, ActivityType.Read);
        }

        public Task<ChatModel> GetChatForPersonAsync(string personId)
        {
            Check.ArgumentIsValidId(personId, nameof(personId));
            // The current user is the first person, so the chat found has both the user and the
            // given person as participants.
            return RunAsync(() => _storage.ReadOptionalChatForPersonAsync(_userContext.CurrentUserId, personId), () => null,
                ActivityType.Read);
        }

        public Task<IList<MessageModel>> GetMessagesAsync(string chatId)
        {
            Check.ArgumentIsValidId(chatId, nameof(chatId));
            return RunAsync(() => _storage.ReadMessagesAsync(chatId), () => new List<MessageModel>(), ActivityType.Read);
        }

        public Task<MessageModel> GetMessageAsync(string messageId)
        {
            Check.ArgumentIsValidId(messageId, nameof(messageId));
            return RunAsync(() => _storage.ReadMessageAsync(messageId), () => null, ActivityType.Read);
        }

        public Task<List<string>> GetReferencedEntityIdsAsync()
        {
            // Distinct ids of the posts and comments that stored messages refer to.
            return RunAsync(() => _storage.GetReferencedEntityIdsAsync(), () => new List<string>(), ActivityType.Read);
        }

        public Task ClearChatsAsync()
        {
            Logger.Info("Clear chats");
            return RunAsync(async () =>
            {
                // Raises the unread event when the total drops, e.g. from 4 to 0, and then raises
                // the chat event for the deleted chats.
                var changeSet = await WithUnreadMessageCountAsync(() => _storage.DeleteAllChatsAsync()).ConfigureAwait(false);
                NotifyChatsChanged(changeSet);
            }, ActivityType.Delete);
        }

        #endregion

        #region Conversation

        /// <summary>
        /// Stores the message under a temporary id, shown as being sent, and queues its send.
        /// </summary>
        public Task AddMessageAsync(string chatId, string text)
        {
            Check.ArgumentIsValidId(chatId, nameof(chatId));
            Check.ArgumentIsNotNullAndNotEmpty(text, nameof(text));
            Logger.Info($"Add message to chat {chatId}");
            return RunAsync(async () =>
            {
                // A local id, never a server id. It keys the stored message until the success
                // handler replaces it or the failure handler deletes it.
                var temporaryId = TemporaryIdManager.Instance.GetTemporaryIdForType(TemporaryIdType.Local);
                // A null SentTimestamp marks the message as not yet sent; ReadMessagesAsync places
                // such messages after all sent ones.
                var localMessage = new StoredMessage
                {
                    Id = temporaryId,
                    ChatId = chatId,
                    CreatedTimestamp = DateTimeOffset.UtcNow,
                    SentTimestamp = null,
                    SenderId = _userContext.CurrentUserId,
                    Text = text
                };
                var changeSet = await _storage.CreateOrUpdateMessageAsync(localMessage).ConfigureAwait(false);
                // The event is raised before the send is queued, so the message appears at once
                // whatever the send's outcome.
                NotifyMessagesChanged(chatId, changeSet);
                // Only queues the send; the outcome arrives later through
                // HandleSendMessageSuccessful or HandleSendMessageFailed.
                await _exchange.SendMessageAsync(temporaryId, chatId, text).ConfigureAwait(false);
            }, ActivityType.SendMessage);
        }

        public Task AddMessageRegardingPostAsync(string postId, string text)
        {
            Check.ArgumentIsValidId(postId, nameof(postId));
            Check.ArgumentIsNotNullAndNotEmpty(text, nameof(text));
            // The stored-chat lookup for posts and the exchange's chat-start call for posts are
            // passed in, so posts and comments share one flow.
            return AddMessageRegardingAsync(postId, text, _storage.ReadOptionalChatForPostAsync, _exchange.SendChatStartOnPostAsync);
        }

        public Task AddMessageRegardingCommentAsync(string commentId, string text)
        {
            Check.ArgumentIsValidId(commentId, nameof(commentId));
            Check.ArgumentIsNotNullAndNotEmpty(text, nameof(text));
            return AddMessageRegardingAsync(commentId, text, _storage.ReadOptionalChatForCommentAsync, _exchange.SendChatStartOnCommentAsync);
        }

        /// <summary>
        /// With a chat on the post or comment stored, the message goes to it; else the chat is
        /// started with the message (online only), stored, and its messages fetched.
        /// </summary>
        private async Task AddMessageRegardingAsync(string entityId, string text,
            Func<string, Task<ChatModel>> readExistingChat, Func<string, string, Task<ClientChat>> startChat)
        {
            // A failed lookup falls back to null, which leads to starting a new chat.
            var existingChat = await RunAsync(() => readExistingChat(entityId), () => null, ActivityType.Read).ConfigureAwait(false);
            if (existingChat != null)
            {
                await AddMessageAsync(existingChat.Id, text).ConfigureAwait(false);
                return;
            }

            string chatId = null;
            await RunAsync(async () =>
            {
                // The text goes with the start request, so no temporary message is stored on this
                // path.
                var startedChat = await startChat(entityId, text).ConfigureAwait(false);
                chatId = startedChat.Id;
                var changeSet = await WithUnreadMessageCountAsync(() =>
                    _storage.CreateOrUpdateChatAsync(_chatMapper.ToStorageModel(startedChat))).ConfigureAwait(false);
                NotifyChatsChanged(changeSet);
            }, ActivityType.SendMessage, nameof(AddMessageAsync)).ConfigureAwait(false);
            // Set only when the server returned the started chat; otherwise there are no messages
            // to fetch.
            if (chatId != null)
            {
                await RefreshMessagesAsync(chatId).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Tells the server the chat was read up to the time, and sets the chat's unread count
        /// and the person's read time here.
        /// </summary>
        public Task SetChatReadTimeAsync(string chatId, DateTime readTimestamp)
        {
            Check.ArgumentIsValidId(chatId, nameof(chatId));
            return RunAsync(async () =>
            {
                // The server is told first, so if that call throws, the local unread count and
                // read time stay as they were.
                await _exchange.SendChatReadAsync(chatId, readTimestamp).ConfigureAwait(false);
                // The unread count becomes 0 whatever timestamp was given.
                var changeSet = await WithUnreadMessageCountAsync(() => _storage.UpdateChatUnreadMessageCountAsync(chatId, 0))
                    .ConfigureAwait(false);
                NotifyChatsChanged(changeSet);

                // The person's own participant is found through the stored chat and then updated
                // by its id.
                var self = await _storage.ReadParticipantAsync(chatId, _userContext.CurrentUserId).ConfigureAwait(false);
                var participantChangeSet = await _storage.UpdateParticipantChatReadTimestampAsync(self.Id,
                    new DateTimeOffset(readTimestamp.ToUniversalTime())).ConfigureAwait(false);
                NotifyParticipantsChanged(chatId, participantChangeSet);
            }, ActivityType.Update);
        }

        public Task SetChatReadAsync(string chatId)
        {
            // DateTime.Now has Local kind, and ToUniversalTime in SetChatReadTimeAsync turns it
            // into UTC before it is stored.
            return SetChatReadTimeAsync(chatId, DateTime.Now);
        }

        /// <summary>
        /// A participant's read time reported by the server (e.g. the partner read the chat):
        /// the participant and, through it, the chat change.
        /// </summary>
        public Task SetChatParticipantReadTimeAsync(string participantId, DateTime readTimestamp)
        {
            Check.ArgumentIsValidId(participantId, nameof(participantId));
            return RunAsync(async () =>
            {
                // Read before the update so that it can serve as the old value of the chat change
                // raised below.
                var oldChat = await _storage.ReadChatForParticipantAsync(participantId).ConfigureAwait(false);
                if (oldChat == null)
                {
                    Logger.Info($"No chat of participant {participantId} is stored");
                    return;
                }

                var participantChangeSet = await _storage.UpdateParticipantChatReadTimestampAsync(participantId,
                    new DateTimeOffset(readTimestamp.ToUniversalTime())).ConfigureAwait(false);
                NotifyParticipantsChanged(oldChat.Id, participantChangeSet);
                // The participant lives in its own repository, so its update yields no chat change
                // set. One is built by hand instead, with no created chats and a single update
                // from the chat before to the chat after.
                if (!participantChangeSet.IsEmpty)
                {
                    var newChat = await _storage.ReadChatAsync(oldChat.Id).ConfigureAwait(false);
                    NotifyChatsChanged(new ChangeSet<ChatModel>(new ChatModel[0], new[] { new Update<ChatModel>(oldChat, newChat) }));
                }
            }, ActivityType.Update);
        }

        public Task FlagChatAsync(string chatId, string comment)
        {
            Check.ArgumentIsValidId(chatId, nameof(chatId));
            return RunAsync(async () =>
            {
                // The chat is flagged locally only after the server call has returned.
                await _exchange.SendFlagChatAsync(chatId, comment).ConfigureAwait(false);
                var changeSet = await _storage.UpdateChatFilterStatusAsync(chatId, FilterStatus.Flagged).ConfigureAwait(false);
                NotifyChatsChanged(changeSet);
            }, ActivityType.Update);
        }

        public long GetUnreadMessageCount()
        {
            // Runs synchronously, with 0 as the fallback result.
            return Run(() => _storage.CountUnreadMessages(), () => 0L, ActivityType.Read);
        }

        #endregion
    }
}
