/*
 * Realm-stored chat record keyed by Id, with the filter status kept as an int, an optional last
 * message, an unread count, a participant list and a received time.
 */
namespace DorfFunkShared.Services.Chat.Storage.Model 
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using Realms;
    using RENLAVO.PlatformComponents.Service.Base.Util;

    /// <summary>
    /// Persistable representation of an Chat.
    /// </summary>
    public sealed class StoredChat : RealmObject, IIdentifiable
    {
        [PrimaryKey]
        [Preserve]
        public string Id { get; set; }

        /// <summary>
        /// Kept as an int, while the chat model uses the FilterStatus type.
        /// </summary>
        [Preserve]
        public int FilterStatus { get; set; }

        [Preserve]
        public StoredMessage LastMessage { get; set; }

        [Preserve]
        public long UnreadMessageCount { get; set; }

        /// <summary>
        /// Get-only, so participants are added to or removed from this list rather than replaced.
        /// </summary>
        [Preserve]
        public IList<StoredParticipant> Participants { get; } = new List<StoredParticipant>();

        /// <summary>
        /// The stored chat comparer ignores this field.
        /// </summary>
        [Preserve]
        public DateTimeOffset? ReceivedTimestamp { get; set; }
    }
}
