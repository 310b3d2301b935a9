using System;
using DorfFunkShared.Services.Group.Model;

namespace DorfFunkShared.Services.Group
{
    /// <summary>
    /// The membership status of the person in a group changed: the group (with the new status)
    /// and the status before.
    /// </summary>
    public sealed class GroupMembershipChangedEventArgs : EventArgs
    {
        public GroupMembershipChangedEventArgs(GroupModel group, MembershipStatus oldMembershipStatus)
        {
            Group = group;
            OldMembershipStatus = oldMembershipStatus;
        }

        public GroupModel Group { get; }

        public MembershipStatus OldMembershipStatus { get; }
    }
}
