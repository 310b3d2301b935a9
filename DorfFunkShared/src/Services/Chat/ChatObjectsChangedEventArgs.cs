using RENLAVO.PlatformComponents.Service.Base;
using RENLAVO.PlatformComponents.Service.Base.Util;
using DorfFunkShared.Services.Chat.Model;
using DorfFunkShared.Services.Common.Storage.Model;

namespace DorfFunkShared.Services.Chat
{
    /// <summary>
    /// <see cref="ObjectsChangedEventArgs{T}"/> implementation, which provides information about chat messages updates.
    /// </summary>
    public class ChatObjectsChangedEventArgs<T> : ObjectsChangedEventArgs<T> where T : class, IIdentifiable
    {
        /// <summary>
        /// Gets the chat id, on which this event was fired.
        /// </summary>
        public string ChatId { get; }

        /// <summary>
        /// Event data for changes to objects within one chat. The change set itself is handed to
        /// the base class unchanged.
        /// </summary>
        public ChatObjectsChangedEventArgs(string chatId, ChangeSet<T> changeSet) : base(changeSet)
        {
            // The chat id is checked before it is stored, so a new instance never carries an
            // invalid ChatId.
            Check.ArgumentIsValidId(chatId, nameof(chatId));

            ChatId = chatId;
        }
    }
}
