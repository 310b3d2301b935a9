using RENLAVO.PlatformComponents.Service.Base;
using DorfFunkShared.Services.Group.Model;
using IO.Swagger.Model;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DorfFunkShared.Services.Group
{
    public enum GroupType
    {
        MYGROUPS,
        GROUPSSUGGESTIONS,
        ALL,

        // The names the group pages use for these types (same values, so they match up).
        MyGroups = MYGROUPS,
        Suggestions = GROUPSSUGGESTIONS,
        All = ALL
    }

    public interface IGroupService : IService
    {
        /// <summary>
        /// Occurs when a group list has changed.
        /// </summary>
        /// <remarks>
        /// To reliably display information received this way interact with the UI context
        /// </remarks>
        event EventHandler<GroupsChangedEventArgs> OnGroupsChanged;

        /// <summary>
        /// Occurs when membership state in a specific group has changed.
        /// </summary>
        [PublicAPI]
        event EventHandler<GroupMembershipChangedEventArgs> OnGroupMembershipChanged;

        /// <summary>
        /// Occurs when a page of members in a specific group has changed.
        /// </summary>
        [PublicAPI]
        event EventHandler<GroupMembersPageUpdatedEventArgs> OnGroupMembersPageUpdated;

        /// <summary>
        /// Occurs when the admins of a specific group have changed.
        /// </summary>
        [PublicAPI]
        event EventHandler<GroupAdminsUpdatedEventArgs> OnGroupAdminsUpdated;

        /// <summary>
        /// Refreshes the servicecs state by forcing a download of all relevant resources.
        /// </summary>
        Task RefreshGroupsAsync();

        Task RefreshGroupAsync(string groupId);

        /// <summary>
        /// Pages default to 20 entries; the same page number with a different count covers
        /// different members.
        /// </summary>
        Task RefreshGroupMembersPageAsync(string groupId, int pageNumber, int count = 20);

        /// <summary>
        /// Shares the paging defaults of the refresh call but hands the page back to the caller.
        /// </summary>
        Task<GroupMembersPageModel> FetchGroupMembersPageAsync(string groupId, int pageNumber, int count = 20);

        Task RefreshGroupAdminsAsync(string groupId);

        Task<GroupAdminsModel> FetchGroupAdminsAsync(string groupId);

        /// <summary>
        /// A null group type is allowed by the signature.
        /// </summary>
        Task<List<GroupModel>> GetGroupsAsync(GroupType? groupType);

        Task<GroupModel> GetGroupAsync(string groupId);

        /// <summary>
        /// Synchronous counterpart of GetGroupAsync, for callers that cannot await.
        /// </summary>
        GroupModel GetGroup(string groupId);

        Task<IList<GroupMembersPageModel>> GetGroupMembersPagesAsync(string groupId);

        Task<GroupMembersPageModel> GetGroupMembersPageAsync(string groupId, int pageNumber);

        Task<GroupAdminsModel> GetGroupAdminsAsync(string groupId);

        Task ClearGroupsAsync();

        Task DeleteAllGroupMembersPagesAsync();

        Task DeleteAllGroupAdminsAsync();

        /// <summary>
        /// Membership changes go through the exchange, whose join and leave calls may be queued
        /// while offline, so the result can arrive later through the events.
        /// </summary>
        Task JoinGroupAsync(string groupId, string memberIntroductionText);

        Task LeaveGroupAsync(string groupId);

        /// <summary>
        /// Sets the membership state passed in; Pending, Approved, Rejected and NotMember are the
        /// known values.
        /// </summary>
        Task SetGroupMembershipStatusAsync(string groupId, MembershipStatus membershipStatus);

        /// <summary>
        /// Every argument is optional; an enum left at default is 0, which matches none of the
        /// named values of Accessibility, ContentVisibility or Visibility.
        /// </summary>
        Task CreateGroupAsync(string description = default, List<string> excludedGeoAreaIds = default, Accessibility accessibility = default, ContentVisibility contentVisibility = default, Visibility visibility = default, List<string> includedGeoAreaIds = default, string logoTemporaryMediaItemId = default, string mainGeoAreaId = default, string name = default, string shortName = default);

        /// <summary>
        /// Takes a logo placeholder rather than a temporary media item id as used on creation.
        /// </summary>
        Task ChangeGroupAsync(string description = default, List<string> excludedGeoAreaIds = default, Accessibility accessibility = default, ContentVisibility contentVisibility = default, string groupId = default, Visibility visibility = default, List<string> includedGeoAreaIds = default, ClientMediaItemPlaceHolder logo = default, string mainGeoAreaId = default, string name = default, string shortName = default);

        Task FlagGroupAsync(string groupId, string comment = default);

        Task DeleteGroupAsync(string groupId);
    }
}
