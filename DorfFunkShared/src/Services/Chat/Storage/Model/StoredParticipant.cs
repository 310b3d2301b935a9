/*
 * Realm-stored chat participant keyed by its own Id, linking a person reference with optional
 * received and read times.
 */
namespace DorfFunkShared.Services.Chat.Storage.Model 
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using Realms;
    using RENLAVO.PlatformComponents.Service.Base.Util;
    using RENLAVO.PlatformComponents.Service.Person.Storage.Model;

    /// <summary>
    /// Persistable representation of an Participant.
    /// </summary>
    public sealed class StoredParticipant : RealmObject, IIdentifiable
    {
        [PrimaryKey]
        [Preserve]
        public string Id { get; set; }

        /// <summary>
        /// Chat extensions read its Id when matching persons.
        /// </summary>
        [Preserve]
        public StoredPersonReference PersonReference { get; set; }

        /// <summary>
        /// Null means no time is recorded; the participant comparer treats two nulls as equal.
        /// </summary>
        [Preserve]
        public DateTimeOffset? ReceivedTimestamp { get; set; }

        [Preserve]
        public DateTimeOffset? ReadTimestamp { get; set; }
    }
}
