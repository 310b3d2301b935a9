using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DorfFunkShared.Services.Chat.Model;
using RENLAVO.PlatformComponents.Service.Base;

namespace DorfFunkShared.Services.Chat
{
    /// <summary>
    /// Chat service over local storage. Refresh methods pull from the backend into the database,
    /// Get methods read only the database, and changes are reported through the events.
    /// </summary>
    public interface IChatService : IService
    {
        #region Events

        /// <summary>
        /// Event triggered when a chat's properties change that are stored in the local database.
        ///
        /// This includes the following properties and trigger functions:
        ///  - Chat
        ///  - ReadTimestamp
        ///  - LastMessageId
        /// </summary>
        event EventHandler<ChatsChangedEventArgs> OnChatsChanged;

        /// <summary>
        /// Event triggered when a participant's properties change that are stored in the local database.
        /// 
        /// This event is not triggered by any API call.
        /// The API is currently unable to yield a changed Participant for now reason 
        /// other than a message it sends.
        ///  - when a new participant adds a message, etc. => messageId must be updated in local storage
        /// 
        /// 
        /// Unless the API can supply new participants, 
        /// this event is will not be triggered. 
        /// </summary>
        [Obsolete("Event is currently only invoked when the service makes changes to the participant (not the backend). Use OnChatsChanged event instead to get all changes for participants")]
        event EventHandler<ParticipantsChangedEventArgs> OnParticipantsChanged;

        /// <summary>
        /// Event triggered when a service properties change that are stored in the local database.
        ///
        /// This includes the following properties and trigger functions:
        ///  - Message
        ///  - SentTimestamp
        ///  - SendStatus
        /// </summary>
        event EventHandler<MessagesChangedEventArgs> OnMessagesChanged;

        /// <summary>
        /// This event is fired when a new message arrives over the network connection and if this data changes the status of the messages in you inbox
        /// </summary>
        event EventHandler<UnreadMessagesChangedEventArgs> OnUnreadMessagesChanged;

        #endregion

        // Chats

        Task RefreshChatsAsync();
        /// <summary>
        /// Stores chats received some other way, without a backend call.
        /// </summary>
        Task PersistChatsAsync(System.Collections.Generic.IEnumerable<IO.Swagger.Model.ClientChat> chats);
        Task RefreshChatAsync(string chatId);
        Task RefreshMessagesAsync(string chatId);
        Task RefreshMessageAsync(string messageId);

        Task<System.Collections.Generic.IList<ChatModel>> GetChatsAsync();
        Task<ChatModel> GetChatAsync(string chatId);
        /// <summary>
        /// These lookups read local data. They return a chat only if one already exists locally for
        /// the post, comment or person.
        /// </summary>
        Task<ChatModel> GetChatForPostAsync(string postId);
        Task<ChatModel> GetChatForCommentAsync(string commentId);
        Task<ChatModel> GetChatForPersonAsync(string personId);
        Task<System.Collections.Generic.IList<MessageModel>> GetMessagesAsync(string chatId);
        Task<MessageModel> GetMessageAsync(string messageId);

        /// <summary>
        /// Ids of entities that stored chats refer to, such as the posts or comments they started
        /// on.
        /// </summary>
        Task<System.Collections.Generic.List<string>> GetReferencedEntityIdsAsync();
        
        // Inbox
        Task ClearChatsAsync();

        // Conversation (New Messages)
        Task AddMessageAsync(string chatId, string text);
        /// <summary>
        /// Unlike AddMessageAsync, this may first have to start the chat on the post, which cannot
        /// be queued offline.
        /// </summary>
        Task AddMessageRegardingPostAsync(string postId, string text);
        Task AddMessageRegardingCommentAsync(string commentId, string text);
        
        Task SetChatReadTimeAsync(string chatId, DateTime readTimestamp);
        /// <summary>
        /// Marks a chat as read, without an explicit timestamp.
        /// </summary>
        Task SetChatReadAsync(string chatId);
        Task SetChatParticipantReadTimeAsync(string participantId, DateTime readTimestamp);

        Task FlagChatAsync(string chatId, string comment);

        /// <summary>
        /// Synchronous count taken from local storage.
        /// </summary>
        long GetUnreadMessageCount();
    }
}
