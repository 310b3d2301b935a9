using RENLAVO.PlatformComponents.Service.Base;
using RENLAVO.PlatformComponents.Service.Base.Util;
using DorfFunkShared.Services.Group.Model;

namespace DorfFunkShared.Services.Group
{
    /// <summary>
    /// The stored groups changed: what was added, updated or removed.
    /// </summary>
    public sealed class GroupsChangedEventArgs : ObjectsChangedEventArgs<GroupModel>
    {
        public GroupsChangedEventArgs(ChangeSet<GroupModel> changeSet) : base(changeSet)
        {
        }
    }
}
