/*
 * Value equality for stored participants, exposed through one shared instance. Two participants
 * match when the id, the person reference (via the person comparer) and both nullable timestamps
 * agree. The hash mixes the same four fields in the same order.
 */
namespace DorfFunkShared.Services.Chat.Storage.Comparer
{
    using System.Collections.Generic;
    using DorfFunkShared.Services.Chat.Storage.Model;
    using RENLAVO.PlatformComponents.Service.Person.Storage.Comparer;

    internal sealed class StoredParticipantEqualityComparer : IEqualityComparer<StoredParticipant>
    {
        /// <summary>
        /// The comparer holds no state, so a single instance serves every caller.
        /// </summary>
        public static IEqualityComparer<StoredParticipant> Default { get; } = new StoredParticipantEqualityComparer();

        public bool Equals(StoredParticipant x, StoredParticipant y)
        {
            if (object.ReferenceEquals(x, y))
            {
                return true;
            }

            if (x is null || y is null)
            {
                return false;
            }

            // Timestamps compare as nullable values: null equals only null, and set values compare
            // as DateTimeOffset does.
            return x.Id == y.Id
                   && StoredPersonReferenceEqualityComparer.Default.Equals(x.PersonReference, y.PersonReference)
                   && EqualityComparer<System.DateTimeOffset?>.Default.Equals(x.ReceivedTimestamp, y.ReceivedTimestamp)
                   && EqualityComparer<System.DateTimeOffset?>.Default.Equals(x.ReadTimestamp, y.ReadTimestamp);
        }

        public int GetHashCode(StoredParticipant obj)
        {
            unchecked
            {
                // Each step multiplies by -1521134295 and adds the next field's hash, inside
                // unchecked so overflow wraps instead of throwing.
                var hashCode = -1003356310;
                hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(obj.Id);
                // Hashing the reference with the same comparer used in Equals keeps equal
                // participants at equal hashes.
                hashCode = hashCode * -1521134295 + StoredPersonReferenceEqualityComparer.Default.GetHashCode(obj.PersonReference);
                hashCode = hashCode * -1521134295 + EqualityComparer<System.DateTimeOffset?>.Default.GetHashCode(obj.ReceivedTimestamp);
                hashCode = hashCode * -1521134295 + EqualityComparer<System.DateTimeOffset?>.Default.GetHashCode(obj.ReadTimestamp);

                return hashCode;
            }
        }
    }
}
