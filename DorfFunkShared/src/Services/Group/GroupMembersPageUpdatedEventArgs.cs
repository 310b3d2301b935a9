using System;
using DorfFunkShared.Services.Group.Model;

namespace DorfFunkShared.Services.Group
{
    /// <summary>
    /// A page of a group's members was fetched and stored: the page as stored.
    /// </summary>
    public sealed class GroupMembersPageUpdatedEventArgs : EventArgs
    {
        public GroupMembersPageModel UpdatedPage { get; set; }
    }
}
