/*
 * Holds one chat participant as an immutable value: the person behind it plus optional received
 * and read times. Instances are compared by value, using the id together with all three
 * properties. The hash code is built from the same four values, so equal participants hash alike.
 */
using System;
using System.Collections.Generic;
using RENLAVO.PlatformComponents.Service.Base.Model;
using RENLAVO.PlatformComponents.Service.Base.Util;
using RENLAVO.PlatformComponents.Service.Person.Model;
using JetBrains.Annotations;

namespace DorfFunkShared.Services.Chat.Model
{
    [PublicAPI]
    /// <summary>
    /// Model for a participant of a chat.
    /// Not modifiable.
    /// </summary>
    public sealed class ParticipantModel : IdentifiableBase, IEquatable<ParticipantModel>
    {
        /// <summary>
        /// Reference to the person this user really is.
        /// </summary>
        public PersonReferenceModel PersonReference { get; }

        /// <summary>
        /// Timestamp for when participant received the last message of this chat.
        /// </summary>
        [CanBeNull]
        public DateTime? ReceivedTimestamp { get; }

        /// <summary>
        /// True if this participant has received any messages of this chat.
        /// </summary>
        public bool HasReceivedAnyMessage => ReceivedTimestamp.HasValue;

        /// <summary>
        /// Timestamp for when participant read the last message of this chat.
        /// </summary>
        [CanBeNull]
        public DateTime? ReadTimestamp { get; }

        /// <summary>
        /// True if this participant has read any messages of this chat.
        /// </summary>
        public bool HasReadAnyMessage => ReadTimestamp.HasValue;

        public ParticipantModel(string id, PersonReferenceModel personReference, DateTime? receivedTimestamp,
            DateTime? readTimestamp)
            : base(id)
        {
            // Only the person reference is checked here; either timestamp may be null.
            Check.ArgumentIsNotNull(personReference, nameof(personReference));

            PersonReference = personReference;
            ReceivedTimestamp = receivedTimestamp;
            ReadTimestamp = readTimestamp;
        }

        #region equals and hash-code

        public bool Equals(ParticipantModel other)
        {
            if (ReferenceEquals(this, other)) return true;
            if (other == null) return false;
            
            // DateTime equality compares ticks only and ignores Kind, so a local value and a UTC
            // value with the same clock reading count as equal. Person references are compared
            // through their own Equals.
            return Id == other.Id &&
                   EqualityComparer<PersonReferenceModel>.Default.Equals(PersonReference, other.PersonReference) &&
                   EqualityComparer<DateTime?>.Default.Equals(ReceivedTimestamp, other.ReceivedTimestamp) &&
                   EqualityComparer<DateTime?>.Default.Equals(ReadTimestamp, other.ReadTimestamp);
        }

        public override bool Equals(object obj)
        {
            // Null, or an object of any other type, gives false before the typed overload runs.
            return obj is ParticipantModel participantModel && Equals(participantModel);
        }

        /// <summary>
        /// Hashes exactly the fields that Equals compares; a field hashed here but ignored by
        /// Equals would let equal participants hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            // Unchecked lets the repeated multiply-and-add wrap on overflow instead of throwing in
            // a checked build.
            unchecked
            {
                var hashCode = -87520560;
                hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Id);
                hashCode = hashCode * -1521134295 +
                           EqualityComparer<PersonReferenceModel>.Default.GetHashCode(PersonReference);
                hashCode = hashCode * -1521134295 +
                           EqualityComparer<DateTime?>.Default.GetHashCode(ReceivedTimestamp);
                hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(ReadTimestamp);
                return hashCode;
            }
        }

        #endregion
    }
}
