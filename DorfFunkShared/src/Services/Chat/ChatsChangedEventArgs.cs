using RENLAVO.PlatformComponents.Service.Base;
using RENLAVO.PlatformComponents.Service.Base.Util;
using DorfFunkShared.Services.Chat.Model;

namespace DorfFunkShared.Services.Chat
{
    /// <summary>
    /// <see cref="ObjectsChangedEventArgs{T}"/> implementation, which provides information about added/updated/deleted chats.
    /// </summary>
    public sealed class ChatsChangedEventArgs : ObjectsChangedEventArgs<ChatModel>
    {
        /// <summary>
        /// Event data for added, updated or deleted chats. It adds nothing to the base class beyond
        /// fixing the item type to ChatModel.
        /// </summary>
        public ChatsChangedEventArgs(ChangeSet<ChatModel> changeSet) : base(changeSet)
        {
        }
    }
}
