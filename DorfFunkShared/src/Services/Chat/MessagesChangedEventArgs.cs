using System;

using RENLAVO.PlatformComponents.Service.Base.Util;

using DorfFunkShared.Services.Chat.Model;

namespace DorfFunkShared.Services.Chat
{
    /// <summary>
    /// Describe the changes in a chat's collection of messages.
    /// </summary>
    public sealed class MessagesChangedEventArgs : ChatObjectsChangedEventArgs<MessageModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessagesChangedEventArgs"/> class for the specified chat with the specified change set.
        /// </summary>
        /// <param name="chatId">The unique ID of the chat for which the property has changed.</param>
        /// <param name="changeSet">The change set describing the changes.</param>
        /// <exception cref="ArgumentNullException">The parameter <paramref name="chatId"/> or <paramref name="changeSet"/> is <c>null</c>.</exception>
        /// <seealso cref="DD.PlatformComponents.Service.Base.Util.ChangeSet{ChatObject}"/>
        public MessagesChangedEventArgs(string chatId, ChangeSet<MessageModel> changeSet) : base(chatId, changeSet)
        {
        }
    }
}
