/*
 * Keeps chats, participants and messages in three Realm repositories behind the storage calls that
 * the chat service makes. It hands back the repositories' change sets so the service can raise
 * events from them. Lookups that need navigation or non-key filters first list the objects with
 * ToList and then filter or sort them in memory. Updates by key go through small delegates that
 * set a field and report whether its value differed. Unread counts are summed from the chat
 * records, not counted from messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Base.Storage;
using RENLAVO.PlatformComponents.Service.Base.Util;
using RENLAVO.PlatformComponents.Service.Common.Model;
using DorfFunkShared.Services.Chat.Model;
using DorfFunkShared.Services.Chat.Storage.Comparer;
using DorfFunkShared.Services.Chat.Storage.Model;

namespace DorfFunkShared.Services.Chat.Storage
{
    /// <summary>
    /// Chats, their participants and messages in Realm. Deleting a chat deletes its messages and
    /// the participants no other chat lists (ChatRealmRepository).
    /// </summary>
    public sealed class ChatStorage : IChatStorage
    {
        /// <summary>
        /// Chats use their own repository type, while participants and messages use the generic
        /// Realm repository, each with its own equality comparer.
        /// </summary>
        private readonly IRepository<StoredChat, ChatModel> _chatRepository;
        private readonly IRepository<StoredParticipant, ParticipantModel> _participantRepository;
        private readonly IRepository<StoredMessage, MessageModel> _messageRepository;

        public ChatStorage(IStorageToServiceMapper<ChatModel, StoredChat> chatMapper,
            IStorageToServiceMapper<ParticipantModel, StoredParticipant> participantMapper,
            IStorageToServiceMapper<MessageModel, StoredMessage> messageMapper)
        {
            _chatRepository = new ChatRealmRepository(chatMapper);
            _participantRepository = new RealmRepository<StoredParticipant, ParticipantModel>(participantMapper,
                StoredParticipantEqualityComparer.Default);
            _messageRepository = new RealmRepository<StoredMessage, MessageModel>(messageMapper,
                StoredMessageEqualityComparer.Default);
        }

        #region Chat CRUD

        public Task<ChangeSet<ChatModel>> UpdateAllChatsAsync(IEnumerable<StoredChat> chats)
        {
            // Chats the sequence does not hold are deleted, with their messages.
            return _chatRepository.ReplaceAllObjectsAsync(chats);
        }

        public Task<ChangeSet<ChatModel>> CreateOrUpdateChatAsync(StoredChat chat)
        {
            // Creates the chat when its key is not stored, otherwise updates it, and returns what
            // changed.
            return _chatRepository.CreateOrUpdateObjectAsync(chat);
        }

        /// <summary>
        /// ToList comes first, so the null-conditional ordering runs in memory over all stored
        /// chats.
        /// </summary>
        public Task<IList<ChatModel>> ReadChatsAsync()
        {
            // The inbox shows the chat with the latest message first; chats without a message
            // come last.
            return _chatRepository.ReadObjectsAsync(query => query.ToList()
                .OrderByDescending(chat => chat.LastMessage?.CreatedTimestamp ?? DateTimeOffset.MinValue));
        }

        public Task<IList<ChatModel>> ReadChatsForPersonAsync(string personId)
        {
            // Filters in memory over all stored chats; the person may be any participant.
            return _chatRepository.ReadObjectsAsync(query => query.ToList()
                .Where(chat => chat.HasPersonAsParticipant(personId)));
        }

        public Task<ChatModel> ReadOptionalChatAsync(string chatId)
        {
            return _chatRepository.ReadOptionalObjectByPrimaryKeyAsync(chatId);
        }

        public Task<ChatModel> ReadChatAsync(string chatId)
        {
            return _chatRepository.ReadObjectByPrimaryKeyAsync(chatId);
        }

        public async Task<ChatModel> ReadOptionalChatForMessageAsync(string messageId)
        {
            // Only the message's ChatId is read, and a message that is not stored gives null and
            // therefore no chat.
            var chatId = await _messageRepository.ReadOptionalDataByPrimaryKeyAsync(messageId, message => message.ChatId)
                .ConfigureAwait(false);
            return chatId == null ? null : await ReadOptionalChatAsync(chatId).ConfigureAwait(false);
        }

        public Task<ChatModel> ReadOptionalChatForPostAsync(string postId)
        {
            return ReadOptionalChatForReferencedEntityAsync(postId);
        }

        public Task<ChatModel> ReadOptionalChatForCommentAsync(string commentId)
        {
            return ReadOptionalChatForReferencedEntityAsync(commentId);
        }

        /// <summary>
        /// A chat started on a post or comment is the chat of a message that refers to it.
        /// </summary>
        private async Task<ChatModel> ReadOptionalChatForReferencedEntityAsync(string entityId)
        {
            var messages = await _messageRepository.ReadObjectsAsync(query => query.ToList()
                .Where(message => message.ReferencedEntityId == entityId)).ConfigureAwait(false);
            // The first stored message that refers to the entity decides the chat.
            var chatId = messages.FirstOrDefault()?.ChatId;
            if (chatId != null)
            {
                return await ReadOptionalChatAsync(chatId).ConfigureAwait(false);
            }

            // Fallback when no stored message refers to the entity: a chat whose last message
            // refers to it, so the chat is still found when its messages are not stored.
            return (await _chatRepository.ReadObjectsAsync(query => query.ToList()
                .Where(chat => chat.LastMessage?.ReferencedEntityId == entityId)).ConfigureAwait(false)).FirstOrDefault();
        }

        public async Task<ChatModel> ReadOptionalChatForPersonAsync(string selfPersonId, string partnerPersonId)
        {
            // The first stored chat with both persons among its participants, or null when no chat
            // has them.
            return (await _chatRepository.ReadObjectsAsync(query => query.ToList()
                    .Where(chat => chat.HasPersonsAsParticipants(selfPersonId, partnerPersonId))).ConfigureAwait(false))
                .FirstOrDefault();
        }

        public Task<ChangeSet<ChatModel>> DeleteChatAsync(string chatId)
        {
            return _chatRepository.DeleteObjectByPrimaryKeyAsync(chatId);
        }

        public Task<ChangeSet<ChatModel>> DeleteAllChatsAsync()
        {
            return _chatRepository.DeleteObjectsAsync();
        }

        public Task<ChangeSet<ChatModel>> UpdateChatFilterStatusAsync(string chatId, FilterStatus filterStatus)
        {
            return _chatRepository.UpdateDataByPrimaryKeyAsync(chatId, storedChat =>
            {
                // The delegate reports whether the stored value differed, and the repository's
                // change set follows from that; ChatService raises no chat event for an empty set.
                var changed = storedChat.FilterStatus != (int)filterStatus;
                storedChat.FilterStatus = (int)filterStatus;
                return changed;
            });
        }

        public Task<ChangeSet<ChatModel>> UpdateChatUnreadMessageCountAsync(string chatId, long unreadMessageCount)
        {
            return _chatRepository.UpdateDataByPrimaryKeyAsync(chatId, storedChat =>
            {
                // Same pattern as the filter status: setting a count of 0 on a chat already at 0
                // reports no change.
                var changed = storedChat.UnreadMessageCount != unreadMessageCount;
                storedChat.UnreadMessageCount = unreadMessageCount;
                return changed;
            });
        }

        public Task<ChangeSet<ChatModel>> UpdateChatUnreadMessageCountAndLastMessageAsync(string chatId, long unreadMessageCount, string lastMessageId)
        {
            return _chatRepository.UpdateDataByPrimaryKeyAsync(chatId, storedChat =>
            {
                // The last message is the stored message of the same realm, so the chat links to it.
                var lastMessage = storedChat.Realm.Find<StoredMessage>(lastMessageId);
                // Compared by id, so linking the same message again is no change.
                var changed = storedChat.UnreadMessageCount != unreadMessageCount || storedChat.LastMessage?.Id != lastMessage?.Id;
                storedChat.UnreadMessageCount = unreadMessageCount;
                storedChat.LastMessage = lastMessage;
                return changed;
            });
        }

        #endregion

        #region ChatStatus CRD

        public Task<DateTime?> ReadReceivedForChatAsync(string chatId)
        {
            // Null when the chat is not stored or has no received time. The stored offset comes
            // back as a UTC DateTime.
            return _chatRepository.ReadOptionalDataByPrimaryKeyAsync(chatId, storedChat => storedChat.ReceivedTimestamp?.UtcDateTime);
        }

        public Task WriteReceivedForChatAsync(string chatId, DateTime dateTime)
        {
            return _chatRepository.UpdateDataByPrimaryKeyAsync(chatId, storedChat =>
            {
                // Stored as UTC; a DateTime of Local kind is converted first.
                storedChat.ReceivedTimestamp = new DateTimeOffset(dateTime.ToUniversalTime());
            });
        }

        #endregion

        #region Participant CRUD

        public async Task<ParticipantModel> ReadParticipantAsync(string chatId, string personId)
        {
            // Uses the non-optional read, so the chat must be stored. The participant is then
            // picked from the chat by person id.
            var chat = await ReadChatAsync(chatId).ConfigureAwait(false);
            return chat.GetParticipantByPerson(personId);
        }

        public async Task<ChatModel> ReadChatForParticipantAsync(string participantId)
        {
            // The first stored chat that lists the participant, or null.
            return (await _chatRepository.ReadObjectsAsync(query => query.ToList()
                .Where(chat => chat.HasParticipant(participantId))).ConfigureAwait(false)).FirstOrDefault();
        }

        public async Task<ChangeSet<ParticipantModel>> UpdateParticipantChatReadTimestampAsync(string participantId, DateTimeOffset? readTimestamp)
        {
            // A participant that is not stored yields an empty change set instead of an update by
            // key.
            if (await _participantRepository.ReadOptionalObjectByPrimaryKeyAsync(participantId).ConfigureAwait(false) == null)
            {
                return new ChangeSet<ParticipantModel>(new ParticipantModel[0]);
            }

            return await _participantRepository.UpdateDataByPrimaryKeyAsync(participantId, storedParticipant =>
            {
                // An unchanged timestamp reports no change. Null is accepted and clears the read
                // time.
                var changed = storedParticipant.ReadTimestamp != readTimestamp;
                storedParticipant.ReadTimestamp = readTimestamp;
                return changed;
            }).ConfigureAwait(false);
        }

        #endregion

        #region Message CRUD

        public Task<ChangeSet<MessageModel>> CreateOrUpdateMessagesAsync(string chatId, IEnumerable<StoredMessage> messages)
        {
            Check.ArgumentIsValidId(chatId, nameof(chatId));
            // Listed once, so the ChatId set below stays on the very objects that are stored.
            var chatMessages = messages.ToList();
            // Messages that carry their own ChatId keep it; only those without one get chatId.
            chatMessages.ForEach(message => message.ChatId = message.ChatId ?? chatId);
            return _messageRepository.CreateOrUpdateObjectsAsync(chatMessages);
        }

        public Task<ChangeSet<MessageModel>> CreateOrUpdateMessageAsync(StoredMessage message)
        {
            return _messageRepository.CreateOrUpdateObjectAsync(message);
        }

        public Task<ChangeSet<MessageModel>> ReplaceMessageAsync(string messageId, StoredMessage message)
        {
            // The message stored under messageId gives way to the given message, which may carry a
            // different id.
            return _messageRepository.ReplaceOrUpdateObjectByPrimaryKeyAsync(messageId, message);
        }

        /// <summary>
        /// Sent messages are ordered by their sent time, and ties and unsent messages by their
        /// creation time.
        /// </summary>
        public Task<IList<MessageModel>> ReadMessagesAsync(string chatId)
        {
            // Messages still being sent have no sent time yet and come after the sent ones.
            return _messageRepository.ReadObjectsAsync(query => query.ToList()
                .Where(message => message.ChatId == chatId)
                .OrderBy(message => message.SentTimestamp == null)
                .ThenBy(message => message.SentTimestamp)
                .ThenBy(message => message.CreatedTimestamp));
        }

        public Task<MessageModel> ReadMessageAsync(string messageId)
        {
            return _messageRepository.ReadOptionalObjectByPrimaryKeyAsync(messageId);
        }

        public ChangeSet<MessageModel> DeleteMessage(string messageId)
        {
            // Synchronous, unlike the other writes; HandleSendMessageFailed calls it directly.
            return _messageRepository.DeleteObjectByPrimaryKey(messageId);
        }

        #endregion

        #region Additional reads

        public long CountMessagesFromOtherUsers(string chatId, string selfUserId, DateTimeOffset? since)
        {
            // Counts the chat's messages from anyone but selfUserId. When since is null every such
            // message counts; otherwise only those created strictly after since.
            return _messageRepository.SumObjects(message => message.ChatId == chatId
                                                            && message.SenderId != selfUserId
                                                            && (since == null || message.CreatedTimestamp > since));
        }

        public async Task<MessageModel> GetLastMessageAsync(string chatId)
        {
            // Last in ReadMessagesAsync order, so a message still being sent counts as the last
            // one.
            return (await ReadMessagesAsync(chatId).ConfigureAwait(false)).LastOrDefault();
        }

        public async Task<MessageModel> GetLastMessageFromOtherUsersAsync(string chatId, string selfUserId)
        {
            // Same order as GetLastMessageAsync, but skipping the user's own messages.
            return (await ReadMessagesAsync(chatId).ConfigureAwait(false)).LastOrDefault(message => message.SenderId != selfUserId);
        }

        public async Task<List<string>> GetReferencedEntityIdsAsync()
        {
            var messages = await _messageRepository.ReadObjectsAsync(query => query.ToList()
                .Where(message => message.ReferencedEntityId != null)).ConfigureAwait(false);
            // Each referenced id appears once, even when several messages refer to it.
            return messages.Select(message => message.ReferencedEntityId).Distinct().ToList();
        }

        #endregion

        #region Statistics

        public long CountUnreadMessages(bool includeBlocked = false)
        {
            // Sums UnreadMessageCount over the chats, leaving blocked chats out unless
            // includeBlocked is set. For example, a normal chat with 2 and a blocked chat with 5
            // give 2, or 7 with includeBlocked.
            return _chatRepository.SumObjects(chat => includeBlocked || chat.FilterStatus != (int)FilterStatus.Blocked,
                chat => chat.UnreadMessageCount);
        }

        #endregion
    }
}
