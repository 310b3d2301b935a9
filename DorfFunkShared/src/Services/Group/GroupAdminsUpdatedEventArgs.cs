using System;
using DorfFunkShared.Services.Group.Model;

namespace DorfFunkShared.Services.Group
{
    /// <summary>
    /// The admins of a group were fetched and stored: the admins as stored.
    /// </summary>
    public sealed class GroupAdminsUpdatedEventArgs : EventArgs
    {
        public GroupAdminsModel UpdatedGroupAdmins { get; set; }
    }
}
