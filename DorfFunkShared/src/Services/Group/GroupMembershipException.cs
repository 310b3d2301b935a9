/*
 * Defines a serializable exception that carries the id of the affected group with its message;
 * only the constructor taking both is public, so callers must supply a group id.
 */
using System;
using System.Runtime.Serialization;
namespace DorfFunkShared.Services.Group
{
    [Serializable]
    public sealed class GroupMembershipException : ApplicationException
    {
        public string GroupId { get; }
        private GroupMembershipException() { }
        private GroupMembershipException(string message) : base(message) { }
        private GroupMembershipException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// Chains through the private message constructor so the base exception keeps the message,
        /// then records the group id.
        /// </summary>
        public GroupMembershipException(string groupId, string message) : this(message)
        {
            GroupId = groupId;
        }
        private GroupMembershipException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
