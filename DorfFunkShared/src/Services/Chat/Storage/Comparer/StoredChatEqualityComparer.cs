/*
 * Compares stored chats field by field for callers that pass it explicitly. Last messages and
 * participants go through their own stored comparers. Participants must match in the same order.
 * Hashing combines the same fields, so chats that compare equal hash alike.
 */
namespace DorfFunkShared.Services.Chat.Storage.Comparer
{
    using System.Collections.Generic;
    using de.bravavex.vellania.dd.BaseComponents;
    using DorfFunkShared.Services.Chat.Storage.Model;

    #pragma warning disable S1210 // StoredChatEqualityComparer not purposed to be used as Default
    internal sealed class StoredChatEqualityComparer : IEqualityComparer<StoredChat>
    #pragma warning restore S1210
    {
        public bool Equals(StoredChat x, StoredChat y)
        {
            if (object.ReferenceEquals(x, y))
            {
                return true;
            }

            // Two nulls already matched by reference above, so here exactly one side is null.
            if (x is null || y is null)
            {
                return false;
            }

            // ReceivedTimestamp is not compared, so chats differing only there count as equal.
            return x.Id == y.Id
                   && x.FilterStatus == y.FilterStatus
                   && StoredMessageEqualityComparer.Default.Equals(x.LastMessage, y.LastMessage)
                   && x.UnreadMessageCount == y.UnreadMessageCount
                   && Enumerables.SequenceEqual(x.Participants, y.Participants, StoredParticipantEqualityComparer.Default);
        }

        public int GetHashCode(StoredChat obj)
        {
            unchecked
            {
                int hashCode = -87215840;

                // A null chat keeps the seed -87215840 as its hash.
                if (obj != null)
                {
                    hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(obj.Id);
                    hashCode = hashCode * -1521134295 + obj.FilterStatus.GetHashCode();
                    // A null last message adds 0 instead of being passed to the message comparer.
                    hashCode = hashCode * -1521134295 + (obj.LastMessage is null ? 0 : StoredMessageEqualityComparer.Default.GetHashCode(obj.LastMessage));
                    hashCode = hashCode * -1521134295 + obj.UnreadMessageCount.GetHashCode();
                    // Hashing participants in sequence order mirrors the ordered comparison in
                    // Equals.
                    hashCode = hashCode * -1521134295 + Enumerables.SequenceHashCode(obj.Participants, StoredParticipantEqualityComparer.Default);
                }

                return hashCode;
            }
        }
    }
}
