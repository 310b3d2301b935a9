using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Service.Base.Util;
using RENLAVO.PlatformComponents.Service.Common.Model;
using DorfFunkShared.Services.Chat.Model;
using DorfFunkShared.Services.Chat.Storage.Model;

namespace DorfFunkShared.Services.Chat.Storage
{
    /// <summary>
    /// Local chat, participant and message storage. Writes return a ChangeSet, so the service can
    /// raise its change events from exactly what changed.
    /// </summary>
    public interface IChatStorage
    {
        #region Chat CRUD

        /// <summary>
        /// Update all chats in the storage.
        /// </summary>
        /// <param name="chats">chats to store</param>
        /// <returns>task without value</returns>
        Task<ChangeSet<ChatModel>> UpdateAllChatsAsync(IEnumerable<StoredChat> chats);

        /// <summary>
        /// Create a new chat or update an existing one if an entry with the given chat id exists.
        /// </summary>
        /// <param name="chat">chat to store</param>
        /// <returns>task without value</returns>
        Task<ChangeSet<ChatModel>> CreateOrUpdateChatAsync(StoredChat chat);

        /// <summary>
        /// Get chats for the inbox view.
        /// </summary>
        /// <returns>chats</returns>
        Task<IList<ChatModel>> ReadChatsAsync();

        /// <summary>
        /// Get chats for a particular person involved in the chat.
        /// </summary>
        /// <returns>chats</returns>
        Task<IList<ChatModel>> ReadChatsForPersonAsync(string personId);

        /// <summary>
        /// Get a chat with the given id or null if none exists.
        /// </summary>
        /// <param name="chatId">id of the chat</param>
        /// <returns></returns>
        Task<ChatModel> ReadOptionalChatAsync(string chatId);

        /// <summary>
        /// Get a chat with the given id or throw if none exists.
        /// </summary>
        /// <param name="chatId">id of the chat</param>
        /// <returns>chat</returns>
        Task<ChatModel> ReadChatAsync(string chatId);

        /// <summary>
        /// Get a chat for the given message id or null if none exists.
        /// </summary>
        /// <returns>chat</returns>
        Task<ChatModel> ReadOptionalChatForMessageAsync(string messageId);

        /// <summary>
        /// Get a chat for the given post id or null if none exists.
        /// </summary>
        /// <returns>chat</returns>
        Task<ChatModel> ReadOptionalChatForPostAsync(string postId);

        /// <summary>
        /// Get a chat for the given comment id or null if none exists.
        /// </summary>
        /// <returns>chat</returns>
        Task<ChatModel> ReadOptionalChatForCommentAsync(string commentId);

        /// <summary>
        /// Get a chat with the persons given by their ids or null if none exists.
        /// </summary>
        /// <returns>chat</returns>
        Task<ChatModel> ReadOptionalChatForPersonAsync(string selfPersonId, string partnerPersonId);

        /// <summary>
        /// Delete a chat with the given id or do nothing if none exists.
        /// </summary>
        /// <param name="chatId">id of the chat</param>
        /// <returns>task without value</returns>
        Task<ChangeSet<ChatModel>> DeleteChatAsync(string chatId);

        /// <summary>
        /// Delete all chats in the storage.
        /// </summary>
        /// <returns>task without value</returns>
        Task<ChangeSet<ChatModel>> DeleteAllChatsAsync();

        /// <summary>
        /// Update the filter status of an existing chat.
        /// </summary>
        /// <param name="chatId"></param>
        /// <param name="filterStatus"></param>
        /// <returns></returns>
        Task<ChangeSet<ChatModel>> UpdateChatFilterStatusAsync(string chatId, FilterStatus filterStatus);

        /// <summary>
        /// Update the unread message count of an existing chat.
        /// </summary>
        /// <param name="chatId">id of the chat</param>
        /// <param name="unreadMessageCount">new unread message count</param>
        /// <returns>task without value</returns>
        Task<ChangeSet<ChatModel>> UpdateChatUnreadMessageCountAsync(string chatId, long unreadMessageCount);

        /// <summary>
        /// Update the unread message count and last message id of an existing chat.
        /// </summary>
        /// <param name="chatId">id of the chat</param>
        /// <param name="unreadMessageCount">new unread message count</param>
        /// <param name="lastMessageId">id of the most revent message</param>
        /// <returns>task without value</returns>
        Task<ChangeSet<ChatModel>> UpdateChatUnreadMessageCountAndLastMessageAsync(string chatId, long unreadMessageCount, string lastMessageId);

        #endregion

        #region ChatStatus CRD

        /// <summary>
        /// Get the time at which the chat was last loaded or null, if the chat has never been loaded.
        /// </summary>
        /// <param name="chatId">id of the chat</param>
        /// <returns>chat</returns>
        Task<DateTime?> ReadReceivedForChatAsync(string chatId);

        /// <summary>
        /// Set the time at which the chat was last loaded
        /// </summary>
        /// <param name="chatId"></param>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        Task WriteReceivedForChatAsync(string chatId, DateTime dateTime);

        #endregion

        #region Participant CRUD

        /// <summary>
        /// Get a chat involved with the given id.
        /// </summary>
        /// <param name="chatId">id of the chat the person is involved in</param>
        /// <param name="personId">id of the person</param>
        /// <returns>participant</returns>
        Task<ParticipantModel> ReadParticipantAsync(string chatId, string personId);

        /// <summary>
        /// Get a chat that a participant relates to.
        /// </summary>
        /// <param name="participantId">id of the participant</param>
        /// <returns>chat</returns>
        Task<ChatModel> ReadChatForParticipantAsync(string participantId);

        /// <summary>
        /// Update the read timestamp for a participant or do nothing if none exists.
        /// </summary>
        /// <param name="participantId"></param>
        /// <param name="readTimestamp"></param>
        /// <returns></returns>
        Task<ChangeSet<ParticipantModel>> UpdateParticipantChatReadTimestampAsync(string participantId, DateTimeOffset? readTimestamp);

        #endregion

        #region Message CRUD

        /// <summary>
        /// Create or update messages of a chat.
        /// </summary>
        /// <param name="chatId">id of the chat to which the messages belong</param>
        /// <param name="messages">messages to create or update</param>
        /// <returns>task without value</returns>
        Task<ChangeSet<MessageModel>> CreateOrUpdateMessagesAsync(string chatId, IEnumerable<StoredMessage> messages);

        /// <summary>
        /// Create or update a message, find the chat the message belongs to in storage.
        /// </summary>
        /// <param name="message">message to create or update</param>
        /// <returns>task without value</returns>
        Task<ChangeSet<MessageModel>> CreateOrUpdateMessageAsync(StoredMessage message);

        /// <summary>
        /// Replace a message with an id for a new message.
        /// </summary>
        /// <param name="messageId">old id of the message</param>
        /// <param name="message">new message to replace the old one</param>
        /// <returns>task without value</returns>
        Task<ChangeSet<MessageModel>> ReplaceMessageAsync(string messageId, StoredMessage message);

        /// <summary>
        /// Get the latest messages of a chat.
        /// 
        /// Messages are sorted by sentTimestamp.
        /// </summary>
        /// <param name="chatId">id of the chat</param>
        /// <returns>latest messages</returns>
        Task<IList<MessageModel>> ReadMessagesAsync(string chatId);

        /// <summary>
        /// Get a message with a given id or null if none exists.
        /// </summary>
        /// <param name="messageId">id of the message</param>
        /// <returns>message</returns>
        Task<MessageModel> ReadMessageAsync(string messageId);

        /// <summary>
        /// Delete a message by id or do nothing if none exists.
        /// </summary>
        /// <param name="messageId">id of the message</param>
        /// <returns>task without value</returns>
        ChangeSet<MessageModel> DeleteMessage(string messageId);

        #endregion

        #region Additional reads

        /// <summary>
        /// Count all messages of the chat from other participants than the user.
        /// </summary>
        /// <param name="chatId">id of the chat</param>
        /// <param name="selfUserId">id of the user</param>
        /// <param name="since">start time</param>
        /// <returns>number of messages</returns>
        long CountMessagesFromOtherUsers(string chatId, string selfUserId, DateTimeOffset? since);

        /// <summary>
        /// Get the lastest message of the chat.
        /// 
        /// Messages are sorted by sentTimestamp.
        /// </summary>
        /// <param name="chatId">id of the chat</param>
        /// <returns>latest messages</returns>
        Task<MessageModel> GetLastMessageAsync(string chatId);

        /// <summary>
        /// Get the most recent message of a chat that was not sent by the user.
        /// </summary>
        /// <param name="chatId">id of the chat</param>
        /// <param name="selfUserId">my userId</param>
        /// <returns></returns>
        Task<MessageModel> GetLastMessageFromOtherUsersAsync(string chatId, string selfUserId);

        /// <summary>
        /// Ids of entities referenced by stored chats.
        /// </summary>
        Task<List<string>> GetReferencedEntityIdsAsync();

        #endregion
        #region Statistics

        /// <summary>
        /// Counts the number of unread messages of all chats involving the local personId
        /// </summary>
        /// <param name="includeBlocked">Indicates if blocked chats shall be included in the statistics</param>
        /// <returns>The number of messages unread by the local person over all chats</returns>
        long CountUnreadMessages(bool includeBlocked = false);

        #endregion
    }
}
