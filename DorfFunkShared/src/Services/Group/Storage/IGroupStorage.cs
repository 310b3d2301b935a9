/*
 * Local store for groups, their member pages and their admins. Group writes take StoredGroup
 * records or single fields and return a ChangeSet of GroupModel, while member-page and admin
 * writes return the resulting model instead.
 */
using RENLAVO.PlatformComponents.Service.Base.Util;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Services.Group.Storage.Model;
using RENLAVO.PlatformComponents.Service.Common.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DorfFunkShared.Services.Group.Storage
{
    public interface IGroupStorage
    {
        Task<ChangeSet<GroupModel>> UpdateAllGroupsAsync(
            IEnumerable<StoredGroup> groups);

        Task<ChangeSet<GroupModel>> UpdateGroupAsync(StoredGroup group);

        Task<ChangeSet<GroupModel>> UpdateGroupMembershipStatusAsync(string groupId,
            MembershipStatus membershipStatus);

        Task<GroupMembersPageModel> CreateOrUpdateGroupMembersPageAsync(
            StoredGroupMembersPage page);

        Task<GroupAdminsModel> CreateOrUpdateGroupAdmins(
            StoredGroupAdmins admins);

        /// <summary>
        /// Uses the shared FilterStatus type rather than a group-specific one.
        /// </summary>
        Task<ChangeSet<GroupModel>> UpdateGroupFilterStatusAsync(string groupId, FilterStatus filterStatus);

        Task<IList<GroupModel>> ReadGroupsAsync();

        Task<GroupModel> ReadGroupAsync(string groupId);

        /// <summary>
        /// Synchronous counterpart of ReadGroupAsync.
        /// </summary>
        GroupModel ReadGroup(string groupId);

        Task<IList<GroupMembersPageModel>> ReadGroupMembersPagesAsync(string groupId);

        /// <summary>
        /// Looks up a page by its own id; the overload below selects it by group id and page
        /// number.
        /// </summary>
        Task<GroupMembersPageModel> ReadGroupMembersPageAsync(string id);

        Task<GroupMembersPageModel> ReadGroupMembersPageAsync(string groupId, int pageNumber);

        Task<GroupAdminsModel> ReadGroupAdminsAsync(string groupId);

        Task<ChangeSet<GroupModel>> WriteGroupAsync(StoredGroup group);

        /// <summary>
        /// Returns no ChangeSet, unlike DeleteAllGroupsAsync, so a single delete reports no changes
        /// to the caller.
        /// </summary>
        Task DeleteGroupAsync(string groupId);

        Task<ChangeSet<GroupModel>> DeleteAllGroupsAsync();

        Task DeleteGroupMembersPagesAsync(string groupId);

        Task DeleteAllGroupMembersPagesAsync();

        Task DeleteGroupAdminsAsync(string groupId);

        Task DeleteAllGroupAdminsAsync();
    }

}
