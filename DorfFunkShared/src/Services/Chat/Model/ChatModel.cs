/*
 * Immutable chat value holding a filter status, last message, unread count and participant list,
 * all fixed at construction. The constructor rejects a negative count, null participants and an
 * empty participant sequence before assigning anything. A blocked chat reports zero unread
 * messages while keeping the stored count. Equality and hashing cover the id, status, last
 * message, stored count and participants in sequence order.
 */
namespace DorfFunkShared.Services.Chat.Model
{
    using System.Collections.Generic;
    using de.bravavex.vellania.dd.BaseComponents;
    using RENLAVO.PlatformComponents.Service.Base.Model;
    using RENLAVO.PlatformComponents.Service.Base.Util;
    using RENLAVO.PlatformComponents.Service.Common.Model;

    public sealed class ChatModel : IdentifiableBase, System.IEquatable<ChatModel>
    {
        public FilterStatus FilterStatus { get; }

        public bool IsBlocked => FilterStatus == FilterStatus.Blocked;

        public bool IsFlagged => FilterStatus == FilterStatus.Flagged;

        public MessageModel LastMessage { get; }

        private long _unreadMessageCount;

        public long UnreadMessageCount
        {
            // Blocked hides the stored count: Blocked with 5 stored reports 0, while Flagged with
            // 5 stored reports 5.
            get => IsBlocked ? 0 : _unreadMessageCount;
            private set => _unreadMessageCount = value;
        }

        public IEnumerable<ParticipantModel> Participants { get; }

        public ChatModel(
            string id,
            FilterStatus filterStatus,
            MessageModel lastMessage,
            long unreadMessageCount,
            IEnumerable<ParticipantModel> participants)
            : base(id)
        {
            // Any failing check throws before a field is set, so no partly built chat exists.
            Check.ArgumentIsNonNegative(unreadMessageCount, nameof(unreadMessageCount));
            Check.ArgumentDoesNotContainsNull(participants, nameof(participants));
            Check.ArgumentIsNotEmpty(participants, nameof(participants));

            FilterStatus = filterStatus;
            LastMessage = lastMessage;
            UnreadMessageCount = unreadMessageCount;
            // The participant sequence is kept as passed, with no copy made here.
            Participants = participants;
        }

        public bool Equals(ChatModel other)
        {
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // The stored count is compared, not the reported one, so two blocked chats storing 3
            // and 7 are unequal although both report 0.
            return other != null
                   && Id == other.Id
                   && FilterStatus == other.FilterStatus
                   && EqualityComparer<MessageModel>.Default.Equals(LastMessage, other.LastMessage)
                   && _unreadMessageCount == other._unreadMessageCount
                   && Enumerables.SequenceEqual(Participants, other.Participants);
        }

        public override bool Equals(object obj)
        {
            return obj is ChatModel casted && Equals(casted);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = 832693126;
                hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Id);
                hashCode = hashCode * -1521134295 + FilterStatus.GetHashCode();
                hashCode = hashCode * -1521134295 + EqualityComparer<MessageModel>.Default.GetHashCode(LastMessage);
                // The reported count is hashed; equal chats share status and stored count, so they
                // still report the same count and hash alike.
                hashCode = hashCode * -1521134295 + UnreadMessageCount.GetHashCode();
                hashCode = hashCode * -1521134295 + Enumerables.SequenceHashCode(Participants);
                return hashCode;
            }
        }

        public override string ToString()
        {
            // Unread count and participants are left out of the text.
            return base.ToString() + ": Status=" + FilterStatus + " LastMessage=" + LastMessage;
        }
    }
}
