/*
 * Keeps a local store of groups, their member pages and their admin lists in step with a remote
 * exchange, and reports every change through events. Reads go straight to storage. Refreshes pull
 * from the exchange, write to storage and then raise notifications. Join, leave, create and change
 * requests are sent through the exchange, and its success or failure events feed back into storage
 * through the handlers wired in the constructor. The instance-wide _groupLocks set is passed to
 * the refresh runs and is also locked per group id by the member-page and admin fetches, which
 * skip their work while that id is held. Login, logout and geo area changes clear and reload the
 * local data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BaseComponents;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.Base;
using RENLAVO.PlatformComponents.Service.Base.Exchange;
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Base.Util;
using RENLAVO.PlatformComponents.Service.GeoArea;
using RENLAVO.PlatformComponents.Service.Person.Model;
using RENLAVO.PlatformComponents.Service.Person.Storage.Model;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.BaseComponents.Extensions;
using DorfFunkShared.Services.Group.Exchange;
using DorfFunkShared.Services.Group.Mapper;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Services.Group.Storage;
using DorfFunkShared.Services.Group.Storage.Model;
using IO.Swagger.Model;

namespace DorfFunkShared.Services.Group
{
    public sealed class GroupService : ServiceBase, IGroupService
    {
        //
        // Fields
        //

        private static readonly GroupModelMapper GroupMapper = new GroupModelMapper();

        /// <summary>
        /// Storage is the only source for the read methods; the exchange is used only to fetch
        /// remote data or send requests, and its outcomes arrive later as events.
        /// </summary>
        private readonly IGroupStorage _storage;
        private readonly IGroupExchange _exchange;

        /// <summary>
        /// Converts received member pages into their storage form before they are written.
        /// </summary>
        private readonly IModelMapper<GroupMembersPageModel, StoredGroupMembersPage, ClientGroupMembersPage>
            _groupMembersPageModelMapper;

        /// <summary>
        /// Converts the exchange's admin person references into storage references, which are
        /// placed in the StoredGroupAdmins record.
        /// </summary>
        private readonly
            IModelMapper<PersonReferenceModel, StoredPersonReference, ClientPersonReference> _personReferenceMapper;

        /// <summary>
        /// A per-instance lock set keyed by group id. The fetch methods take the lock for their
        /// group id, and the refresh runs receive the same set, so concurrent work on one group id
        /// is skipped instead of interleaved.
        /// </summary>
        private readonly Locks _groupLocks = new Locks();


        //
        // Events
        //

        public event EventHandler<GroupsChangedEventArgs> OnGroupsChanged;

        /// <summary>
        /// Raised from SetGroupMembershipStatusAsync only when the stored status actually changes;
        /// it carries the updated group and the status it had before.
        /// </summary>
        public event EventHandler<GroupMembershipChangedEventArgs> OnGroupMembershipChanged;

        /// <summary>
        /// Raised after a fetched member page is written, and also by RefreshGroupMembersPageAsync,
        /// which delegates to the fetch.
        /// </summary>
        public event EventHandler<GroupMembersPageUpdatedEventArgs> OnGroupMembersPageUpdated;

        /// <summary>
        /// Raised after a fetched admin list is written.
        /// </summary>
        public event EventHandler<GroupAdminsUpdatedEventArgs> OnGroupAdminsUpdated;


        //
        // Constructor
        //

        public GroupService(IGroupStorage groupStorage, IGroupExchange groupExchange,
            IModelMapper<GroupMembersPageModel, StoredGroupMembersPage, ClientGroupMembersPage>
                groupMembersPageModelMapper,
            IModelMapper<PersonReferenceModel, StoredPersonReference, ClientPersonReference> personReferenceMapper)
        {
            // All four collaborators are required; the events subscribed below would fail on a
            // null exchange.
            Check.ArgumentIsNotNull(groupStorage, nameof(groupStorage));
            Check.ArgumentIsNotNull(groupExchange, nameof(groupExchange));
            Check.ArgumentIsNotNull(groupMembersPageModelMapper, nameof(groupMembersPageModelMapper));
            Check.ArgumentIsNotNull(personReferenceMapper, nameof(personReferenceMapper));

            _storage = groupStorage;
            _exchange = groupExchange;
            _groupMembersPageModelMapper = groupMembersPageModelMapper;
            _personReferenceMapper = personReferenceMapper;

            // These handlers complete the two-step request flow: the public methods only send, and
            // these handlers update storage once the exchange reports an outcome. Create and
            // change have no failure handlers here.
            _exchange.OnJoinGroupSuccessful += HandleJoinGroupSuccessful;
            _exchange.OnSendJoinGroupFailed += HandleJoinGroupFailed;
            _exchange.OnLeaveGroupSuccessful += HandleLeaveGroupSuccessful;
            _exchange.OnSendLeaveGroupFailed += HandleLeaveGroupFailed;
            _exchange.OnCreateGroupSuccessful += HandleCreateGroupSuccessful;
            _exchange.OnChangeGroupSuccessful += HandleChangeGroupSuccessful;

            // These singletons hold references to this instance's handlers, so the service keeps
            // receiving login and geo area events for as long as those singletons live.
            AuthManager.Instance.LoggedIn += HandleUserLoggedIn;
            AuthManager.Instance.LoggedOut += HandleUserLoggedOut;

            // Both the home area change and the selected area change trigger the same full reset
            // and reload.
            GeoAreaService.Instance.HomeGeoAreaChanged += HandleGeoAreaChanged;
            GeoAreaService.Instance.SelectedGeoAreasChanged += HandleGeoAreaChanged;
        }


        //
        // Private methods
        //

        private void NotifyGroupsChanged(ChangeSet<GroupModel> changeSet)
        {
            // An empty change set raises no event, so subscribers are only woken for real
            // differences.
            if (!changeSet.IsEmpty)
            {
                OnGroupsChanged?.Invoke(this, new GroupsChangedEventArgs(changeSet));
            }
            else
            {
                Logger.Info("Groups haven't changed");
            }
        }

        private void NotifyGroupMembershipChanged(GroupModel groupModel, MembershipStatus oldMembershipStatus)
        {
            OnGroupMembershipChanged?.Invoke(this,
                new GroupMembershipChangedEventArgs(groupModel, oldMembershipStatus));
        }


        //
        // Handling of events of other components
        //

        private async void HandleUserLoggedIn(object sender, EventArgs e)
        {
            // The handler is async void, so any exception that escapes RefreshGroupsAsync has no
            // awaiting caller.
            await RefreshGroupsAsync().ConfigureAwait(false);
        }

        private async void HandleUserLoggedOut(object sender, EventArgs e)
        {
            // The three clears run one after another, so groups, member pages and admins are all
            // gone before any later refresh starts writing.
            await ClearGroupsAsync().ConfigureAwait(false);
            await DeleteAllGroupMembersPagesAsync().ConfigureAwait(false);
            await DeleteAllGroupAdminsAsync().ConfigureAwait(false);
        }

        private async void HandleGeoAreaChanged(object sender, EventArgs e)
        {
            // Clearing comes before the refresh so that groups from the previous area do not
            // survive the refresh. The member pages and admins are dropped as well, because they
            // belong to groups that may no longer be listed.
            await ClearGroupsAsync().ConfigureAwait(false);
            await DeleteAllGroupMembersPagesAsync().ConfigureAwait(false);
            await DeleteAllGroupAdminsAsync().ConfigureAwait(false);
            await RefreshGroupsAsync().ConfigureAwait(false);
        }


        //
        // Public methods
        //

        /// <inheritdoc />
        public Task RefreshGroupsAsync()
        {
            Logger.Info("Refresh groups");
            // The whole group list is replaced in one storage call, and storage returns the
            // resulting change set. Geo area loading is started after the notification, on a
            // detached task.
            return RunRefreshAsync(async () =>
            {
                IEnumerable<ClientGroup> remoteGroups = await _exchange.GetGroupsAsync().ConfigureAwait(false);
                IEnumerable<StoredGroup> storedGroups = GroupMapper.ToStorageModelEnumerable(remoteGroups);
                // Only the differences computed by storage are announced, so a refresh that
                // returns identical data raises no OnGroupsChanged.
                ChangeSet<GroupModel> changeSet = await _storage.UpdateAllGroupsAsync(storedGroups).ConfigureAwait(true);
                NotifyGroupsChanged(changeSet);
                RefreshGeoAreas();
            }, _groupLocks);
        }

        /// <inheritdoc />
        public Task RefreshGroupAsync(string groupId)
        {
            Check.ArgumentIsValidId(groupId, nameof(groupId));

            Logger.Info("Refresh group " + groupId);
            // The group id is passed with the shared lock set, so this refresh is tied to the same
            // key that the member-page and admin fetches lock on.
            return RunRefreshAsync(async () =>
            {
                ClientGroup remoteGroup = await _exchange.GetGroupAsync(groupId).ConfigureAwait(false);
                StoredGroup storedGroup = GroupMapper.ToStorageModel(remoteGroup);
                ChangeSet<GroupModel> changeSet = await _storage.WriteGroupAsync(storedGroup).ConfigureAwait(true);
                NotifyGroupsChanged(changeSet);
                RefreshGeoAreas();
            }, _groupLocks, groupId);
        }


        /// <inheritdoc />
        public Task RefreshGroupMembersPageAsync(string groupId, int pageNumber, int count = 20)
        {
            // The fetched page is discarded here; callers who need it use
            // FetchGroupMembersPageAsync.
            return FetchGroupMembersPageAsync(groupId, pageNumber, count);
        }

        /// <inheritdoc />
        public Task<GroupMembersPageModel> FetchGroupMembersPageAsync(string groupId, int pageNumber, int count = 20)
        {
            // pageNumber is zero-based and count must be at least one. For example, page 2 with
            // count 20 asks the exchange for the third block of 20 members.
            Check.ArgumentIsNotNullAndNotEmpty(groupId, nameof(groupId));
            Check.ArgumentIsGreaterZero(count, nameof(count));
            Check.ArgumentIsNonNegative(pageNumber, nameof(pageNumber));

            Logger.Info("Fetch GroupMembersPage");
            return RunAsync(async () =>
            {
                // When another operation holds the lock for this group, the fetch is skipped and
                // null is returned without contacting the exchange.
                if (!_groupLocks.Lock(groupId))
                {
                    Logger.Info($"There is a lock for '{groupId}'. FetchGroupMembersPageAsync action is skipped");
                    return null;
                }

                try
                {
                    ClientGroupMembersPage receivedPage =
                        await _exchange.GetGroupMembersPageAsync(groupId, pageNumber, count).ConfigureAwait(false);

                    StoredGroupMembersPage storedPage =
                        _groupMembersPageModelMapper.ToStorageModel(receivedPage);

                    // Only a received first page resets the stored pages. For example, if pages 0
                    // to 3 are stored and page 0 is fetched again, pages 1 to 3 are removed so
                    // pages from an older member list cannot mix with the new one. Later pages are
                    // only added or updated.
                    if (pageNumber == 0 && receivedPage != null)
                    {
                        // In case the first page is received successfully, we delete the previously 
                        // stored pages first.
                        await _storage.DeleteGroupMembersPagesAsync(groupId).ConfigureAwait(false);
                    }

                    GroupMembersPageModel updatedPage = await _storage
                        .CreateOrUpdateGroupMembersPageAsync(storedPage).ConfigureAwait(false);

                    // Copying the value into a separate local gives the event-args lambda its own
                    // captured variable.
                    GroupMembersPageModel updatedPageToInvokeEvent = updatedPage;
                    InvokeEventFailsafe(OnGroupMembersPageUpdated,
                        () => new GroupMembersPageUpdatedEventArgs
                        {
                            UpdatedPage = updatedPageToInvokeEvent
                        });

                    return updatedPage;
                }
                finally
                {
                    // The unlock sits in finally, so an exception from the exchange or storage
                    // still releases the group id for later fetches.
                    _groupLocks.Unlock(groupId);
                }
            }, () => null);
        }

        /// <inheritdoc />
        public Task RefreshGroupAdminsAsync(string groupId)
        {
            return FetchGroupAdminsAsync(groupId);
        }

        /// <inheritdoc />
        public Task<GroupAdminsModel> FetchGroupAdminsAsync(string groupId)
        {
            Check.ArgumentIsNotNullAndNotEmpty(groupId, nameof(groupId));

            Logger.Info("Fetch GroupAdmins");
            return RunAsync(async () =>
            {
                // As with member pages, a held lock for this group makes the call return null
                // without fetching.
                if (!_groupLocks.Lock(groupId))
                {
                    Logger.Info($"There is a lock for '{groupId}'. FetchGroupAdminsAsync action is skipped");
                    return null;
                }

                try
                {
                    List<ClientPersonReference> receivedGroupAdmin =
                        await _exchange.GetGroupAdminsAsync(groupId).ConfigureAwait(false);

                    // Both Id and GroupId are set to the group id, so each fetch for the same
                    // group writes to the same admins record instead of adding a new one.
                    StoredGroupAdmins storedGroupAdmins = new StoredGroupAdmins
                    {
                        Id = groupId,
                        GroupId = groupId
                    };
                    // The received admins are copied into the record's Admins list through the
                    // person reference mapper.
                    storedGroupAdmins.Admins.AddRange(
                        _personReferenceMapper.ToStorageModelEnumerable(receivedGroupAdmin));

                    GroupAdminsModel updatedGroupAdmins =
                        await _storage.CreateOrUpdateGroupAdmins(storedGroupAdmins).ConfigureAwait(false);

                    GroupAdminsModel updatedGroupAdminsToInvokeEvent = updatedGroupAdmins;
                    InvokeEventFailsafe(OnGroupAdminsUpdated,
                        () => new GroupAdminsUpdatedEventArgs
                        {
                            UpdatedGroupAdmins = updatedGroupAdminsToInvokeEvent
                        });

                    return updatedGroupAdmins;
                }
                finally
                {
                    _groupLocks.Unlock(groupId);
                }
            }, () => null);
        }

        /// <inheritdoc />
        public Task<List<GroupModel>> GetGroupsAsync(GroupType? groupType)
        {
            Logger.Info("Get groups");
            return RunAsync(async () =>
                {
                    IList<GroupModel> readGroups = await _storage.ReadGroupsAsync().ConfigureAwait(true);
                    // A null groupType means every type. Each stored group is kept or dropped
                    // according to its membership status, as judged by GroupUtil.IsInGroupType.
                    IEnumerable<GroupModel> result =
                        readGroups.Where(e => GroupUtil.IsInGroupType(groupType ?? GroupType.ALL, e.MembershipStatus));
                    return result.ToList();
                }, () => new List<GroupModel>(),
                ActivityType.Read);
        }

        /// <inheritdoc />
        public Task<GroupModel> GetGroupAsync(string groupId)
        {
            Check.ArgumentIsValidId(groupId, nameof(groupId));

            Logger.Info("Get group " + groupId);
            // The read comes from local storage only; a group that has not been refreshed yet is
            // not fetched from the exchange.
            return RunAsync(async () => await _storage.ReadGroupAsync(groupId).ConfigureAwait(true), () => null,
                ActivityType.Read);
        }

        /// <inheritdoc />
        public GroupModel GetGroup(string groupId)
        {
            Check.ArgumentIsValidId(groupId, nameof(groupId));

            Logger.Info("Get group " + groupId);
            // This is the synchronous counterpart of GetGroupAsync and also reads only local
            // storage.
            return Run(() => _storage.ReadGroup(groupId), () => null, ActivityType.Read);
        }

        /// <inheritdoc />
        public Task<IList<GroupMembersPageModel>> GetGroupMembersPagesAsync(string groupId)
        {
            Check.ArgumentIsNotNullAndNotEmpty(groupId, nameof(groupId));

            Logger.Info("Get GroupMembersPage");
            // These getters validate only that the id is non-empty, unlike the group getters,
            // which use the stricter valid-id check.
            return RunAsync(() => _storage.ReadGroupMembersPagesAsync(groupId), () => null, ActivityType.Read);
        }

        /// <inheritdoc />
        public Task<GroupMembersPageModel> GetGroupMembersPageAsync(string groupId, int pageNumber)
        {
            Check.ArgumentIsNotNullAndNotEmpty(groupId, nameof(groupId));
            Check.ArgumentIsNonNegative(pageNumber, nameof(pageNumber));

            Logger.Info("Get GroupMembersPage");
            return RunAsync(() => _storage.ReadGroupMembersPageAsync(groupId, pageNumber), () => null,
                ActivityType.Read);
        }

        /// <inheritdoc />
        public Task<GroupAdminsModel> GetGroupAdminsAsync(string groupId)
        {
            Check.ArgumentIsNotNullAndNotEmpty(groupId, nameof(groupId));

            Logger.Info("Get GroupAdmins");
            return RunAsync(() => _storage.ReadGroupAdminsAsync(groupId), () => null, ActivityType.Read);
        }

        /// <inheritdoc />
        public Task ClearGroupsAsync()
        {
            Logger.Info("Clear groups");
            return RunAsync(async () =>
            {
                // Storage reports the removed groups as a change set, so subscribers learn that
                // the groups disappeared.
                ChangeSet<GroupModel> changeSet = await _storage.DeleteAllGroupsAsync().ConfigureAwait(false);
                NotifyGroupsChanged(changeSet);
            }, ActivityType.Delete);
        }

        /// <inheritdoc />
        public Task DeleteAllGroupMembersPagesAsync()
        {
            Logger.Info("Delete All GroupMembersPages");
            // Member pages and admins are deleted without raising an event of their own.
            return RunAsync(() => _storage.DeleteAllGroupMembersPagesAsync(), ActivityType.Delete);
        }

        /// <inheritdoc />
        public Task DeleteAllGroupAdminsAsync()
        {
            Logger.Info("Delete All GroupAdmins");
            return RunAsync(() => _storage.DeleteAllGroupAdminsAsync(), ActivityType.Delete);
        }


        //
        // Membership
        //

        private async Task<MembershipStatus> GetGroupMembershipStatusAsync(string groupId)
        {
            // Reads the stored group and returns only its status; SetGroupMembershipStatusAsync
            // uses it to decide whether anything changes.
            return (await _storage.ReadGroupAsync(groupId).ConfigureAwait(true)).MembershipStatus;
        }

        /// <inheritdoc />
        public Task JoinGroupAsync(string groupId, string memberIntroductionText)
        {
            Check.ArgumentIsValidId(groupId, nameof(groupId));

            Logger.Info("Join group " + groupId);
            return RunAsync(async () =>
            {
                GroupModel groupModel = await _storage.ReadGroupAsync(groupId).ConfigureAwait(true);

                // CanJoin on the stored status decides whether joining is allowed; if it is not,
                // the exception stops the request before anything is stored or sent.
                if (!groupModel.MembershipStatus.CanJoin())
                {
                    throw new GroupMembershipException(groupId,
                        "Can't join group with membership status " + groupModel.MembershipStatus);
                }

                // The status is set before sending, so the interface reflects the request at once.
                // A public group becomes Member and any other group becomes InvitationPending.
                // HandleJoinGroupFailed reverts this to NotMember, and HandleJoinGroupSuccessful
                // replaces it with the status the exchange reports.
                MembershipStatus newMembershipStatus = groupModel.IsPublicAccessible
                    ? MembershipStatus.Member
                    : MembershipStatus.InvitationPending;
                await SetGroupMembershipStatusAsync(groupId, newMembershipStatus).ConfigureAwait(false);

                await _exchange.SendJoinGroupAsync(groupId, memberIntroductionText).ConfigureAwait(false);
            }, ActivityType.Update);
        }

        private async void HandleJoinGroupSuccessful(object sender, SendJoinGroupSuccessfulEventArgs e)
        {
            // The status reported by the exchange is written first, and then the group data from
            // the confirmation is stored. The confirmed status therefore overrides the optimistic
            // one set in JoinGroupAsync.
            MembershipStatus newMembershipStatus = MembershipStatusMapper.Default.MapFrom(e.NewStatus);
            Logger.Info("Join group " + e.RequestObject.GroupId + " successful (new membership status " +
                        newMembershipStatus + ")");
            await SetGroupMembershipStatusAsync(e.RequestObject.GroupId, newMembershipStatus).ConfigureAwait(false);
            await UpdateGroupAsync(GroupMapper.ToStorageModel(e.ConfirmationObject.Group)).ConfigureAwait(false);
        }

        private async void HandleJoinGroupFailed(object sender, ExchangeFailedEventArgs<ClientGroupJoinRequest> e)
        {
            Logger.Info("Join group " + e.RequestObject.GroupId + " failed");
            // Resets the optimistic status to NotMember, whatever status the join had set, and
            // then routes the exchange error through the common exception handling under the
            // JoinGroupAsync name.
            await SetGroupMembershipStatusAsync(e.RequestObject.GroupId, MembershipStatus.NotMember).ConfigureAwait(false);
            HandleException(e.Exception, ActivityType.Update, nameof(JoinGroupAsync));
        }

        /// <inheritdoc />
        public Task LeaveGroupAsync(string groupId)
        {
            Check.ArgumentIsValidId(groupId, nameof(groupId));

            Logger.Info("Leave group " + groupId);
            return RunAsync(async () =>
            {
                GroupModel groupModel = await _storage.ReadGroupAsync(groupId).ConfigureAwait(true);

                // Unlike joining, leaving changes nothing locally before sending; the status
                // becomes NotMember only when the exchange confirms.
                if (!groupModel.MembershipStatus.CanLeave())
                {
                    throw new GroupMembershipException(groupId,
                        "Can't leave group with membership status " + groupModel.MembershipStatus);
                }

                await _exchange.SendLeaveGroupAsync(groupId).ConfigureAwait(false);
            }, ActivityType.Update);
        }

        private async void HandleLeaveGroupSuccessful(object sender,
            ExchangeSuccessfulEventArgs<ClientGroupLeaveRequest, ClientGroupLeaveConfirmation> e)
        {
            Logger.Info("Leave group " + e.RequestObject.GroupId + " successful");
            // The status is set before the confirmed group data is written, so the membership
            // event fires with the pre-leave status as the old value.
            await SetGroupMembershipStatusAsync(e.RequestObject.GroupId, MembershipStatus.NotMember).ConfigureAwait(false);
            await UpdateGroupAsync(GroupMapper.ToStorageModel(e.ConfirmationObject.Group)).ConfigureAwait(false);
        }

        private void HandleLeaveGroupFailed(object sender, ExchangeFailedEventArgs<ClientGroupLeaveRequest> e)
        {
            Logger.Info("Leave group " + e.RequestObject.GroupId + " failed");
            // Nothing in storage changed on the way out, so nothing is restored here; only the
            // error is reported.
            HandleException(e.Exception, ActivityType.Update, nameof(LeaveGroupAsync));
        }

        private Task UpdateGroupAsync(StoredGroup group)
        {
            return RunAsync(async () =>
            {
                // Used by the join and leave success handlers to store the group returned in the
                // confirmation and announce any difference.
                ChangeSet<GroupModel> changeSet = await _storage.UpdateGroupAsync(group).ConfigureAwait(false);
                NotifyGroupsChanged(changeSet);
            }, ActivityType.Update);
        }

        /// <inheritdoc />
        public Task SetGroupMembershipStatusAsync(string groupId, MembershipStatus membershipStatus)
        {
            Check.ArgumentIsValidId(groupId, nameof(groupId));

            Logger.Info("Set membership status for group " + groupId + " to " + membershipStatus);
            return RunAsync(async () =>
            {
                MembershipStatus oldMembershipStatus = await GetGroupMembershipStatusAsync(groupId).ConfigureAwait(false);
                // Writing and both notifications happen only on a real change. Setting Member on a
                // group that is already Member does nothing and raises no event.
                if (membershipStatus != oldMembershipStatus)
                {
                    ChangeSet<GroupModel> changeSet = await _storage
                        .UpdateGroupMembershipStatusAsync(groupId, membershipStatus).ConfigureAwait(false);
                    NotifyGroupsChanged(changeSet);
                    // SingleUpdated().New is the group as stored after the update; it is sent with
                    // the previous status so subscribers can compare the two.
                    GroupModel groupModel = changeSet.SingleUpdated().New;

                    NotifyGroupMembershipChanged(groupModel, oldMembershipStatus);
                }
            }, ActivityType.Update);
        }


        //
        // Creation, changing and deletion of groups and escalation
        //

        /// <inheritdoc />
        public Task CreateGroupAsync(string description = null, List<string> excludedGeoAreaIds = null,
            Accessibility accessibility = Accessibility.ApprovalRequired,
            ContentVisibility contentVisibility = ContentVisibility.Members,
            Visibility visibility = Visibility.SameHomeArea, List<string> includedGeoAreaIds = null,
            string logoTemporaryMediaItemId = null, string mainGeoAreaId = null, string name = null,
            string shortName = null)
        {
            Logger.Info("Create group " + name);
            return RunAsync(async () =>
            {
                // Nothing is stored locally at this point. The new group is loaded only when
                // HandleCreateGroupSuccessful refreshes it by the id in the confirmation.
                await _exchange.SendCreateGroupAsync(
                    description,
                    excludedGeoAreaIds,
                    accessibility,
                    contentVisibility,
                    visibility,
                    includedGeoAreaIds,
                    logoTemporaryMediaItemId,
                    mainGeoAreaId,
                    name,
                    shortName).ConfigureAwait(false);
            }, ActivityType.Create);
        }

        private async void HandleCreateGroupSuccessful(object sender,
            ExchangeSuccessfulEventArgs<ClientGroupCreateRequest, ClientGroupCreateConfirmation> e)
        {
            Logger.Info(
                "Create group " + e.ConfirmationObject.CreatedGroup.Id + " successful");
            // Refreshing by the confirmed id pulls the created group from the exchange into
            // storage and raises the usual change notification.
            await RefreshGroupAsync(e.ConfirmationObject.CreatedGroup.Id).ConfigureAwait(false);
        }

        /// <inheritdoc />
        public Task ChangeGroupAsync(string description = null, List<string> excludedGeoAreaIds = null,
            Accessibility accessibility = Accessibility.ApprovalRequired,
            ContentVisibility contentVisibility = ContentVisibility.Members, string groupId = null,
            Visibility visibility = Visibility.SameHomeArea, List<string> includedGeoAreaIds = null,
            ClientMediaItemPlaceHolder logo = null, string mainGeoAreaId = null, string name = null,
            string shortName = null)
        {
            // Unlike creation, a change needs an existing group id, and it is validated before
            // anything is sent.
            Check.ArgumentIsValidId(groupId, nameof(groupId));

            Logger.Info("Change group " + groupId);
            return RunAsync(async () =>
            {
                await _exchange.SendChangeGroupAsync(
                    description,
                    excludedGeoAreaIds,
                    accessibility,
                    contentVisibility,
                    groupId,
                    visibility,
                    includedGeoAreaIds,
                    logo,
                    mainGeoAreaId,
                    name,
                    shortName).ConfigureAwait(false);

                // The group is refreshed right after sending. HandleChangeGroupSuccessful also
                // refreshes the same id when the exchange confirms, so the group is fetched twice.
                await RefreshGroupAsync(groupId).ConfigureAwait(false);
            }, ActivityType.Update);
        }

        private async void HandleChangeGroupSuccessful(object sender,
            ExchangeSuccessfulEventArgs<ClientGroupChangeRequest, ClientGroupChangeConfirmation> e)
        {
            Logger.Info(
                "Change group " + e.ConfirmationObject.UpdatedGroup.Id + " successful");
            // Refreshes the group named in the confirmation, which may arrive after the refresh
            // already done in ChangeGroupAsync.
            await RefreshGroupAsync(e.ConfirmationObject.UpdatedGroup.Id).ConfigureAwait(false);
        }

        /// <inheritdoc />
        public Task FlagGroupAsync(string groupId, string comment = null)
        {
            Check.ArgumentIsValidId(groupId, nameof(groupId));

            Logger.Info("Flag group " + groupId);
            return RunAsync(async () =>
            {
                // Flagging only sends the request; stored group data is not touched and no event
                // is raised here.
                await _exchange.SendFlagGroupAsync(
                    groupId,
                    comment).ConfigureAwait(false);
            }, ActivityType.Update);
        }

        /// <inheritdoc />
        public Task DeleteGroupAsync(string groupId)
        {
            Check.ArgumentIsValidId(groupId, nameof(groupId));

            Logger.Info("Delete group " + groupId);
            return RunAsync(async () =>
            {
                // Only the request is sent. The stored group stays until a later refresh or clear
                // removes it.
                await _exchange.SendDeleteGroupAsync(
                    groupId).ConfigureAwait(false);
            }, ActivityType.Delete);
        }


        //
        //  GeoAreas
        //

        private void RefreshGeoAreas()
        {
            // Runs detached, so the caller's refresh completes without waiting for the geo areas.
            // Exceptions in this task do not reach the refresh caller.
            Task.Run(async () =>
                {
                    List<GroupModel> groupModels = await GetGroupsAsync(GroupType.ALL).ConfigureAwait(false);

                    // With no stored groups there are no geo areas to load, and no notification is
                    // raised.
                    if (groupModels == null || !groupModels.Any())
                    {
                        return;
                    }

                    List<string> missingGeoAreaIds = GetReferencedGeoAreaIds(groupModels);

                    await GeoAreaService.Instance.FetchGeoAreasAsync(missingGeoAreaIds.ToList(),true).ConfigureAwait(false);

                    // After the geo areas are loaded, a non-empty change set built from the first
                    // group is raised, so subscribers get a groups-changed notification once the
                    // geo area data is available.
                    NotifyGroupsChanged(new ChangeSet<GroupModel>(new[] {groupModels[0]}));
                })
                .RunDetached();
        }

        /// <summary>
        /// Collects up to limitPerGroup geo area ids from each group, without duplicates or nulls.
        /// For example, 20 groups with 3 distinct ids each give 60 ids, which is under the limit
        /// and returned as is.
        /// </summary>
        private List<string> GetReferencedGeoAreaIds(IList<GroupModel> groups,
            int limitPerGroup = 3, int totalLimit = 100)
        {
            // Distinct runs before the null filter, so at most one null survives Distinct, and it
            // is then removed by the Where.
            List<string> geoAreaIds = groups.SelectMany(g => g.GeoAreaIds.Take(limitPerGroup))
                .Distinct()
                .Where(id => id != null)
                .ToList();

            // When the first pass exceeds the limit, it is recomputed with one id per group and
            // cut to totalLimit. For example, 50 groups with 3 distinct ids each give 150 ids; the
            // second pass yields at most 50 ids. With 150 groups, their first ids are trimmed to
            // 100.
            if (geoAreaIds.Count > totalLimit)
            {
                // we have to limit the maximum # of referenced geo areas, otherwise we will get into some trouble in 
                // the backend.
                // reduce to only requesting one geo area per group, max. 100 groups result in max. 100 geo areas.
                limitPerGroup = 1;
                // The lambda reads the reassigned limitPerGroup, so this pass takes only the first
                // id of each group.
                geoAreaIds = groups.SelectMany(g => g.GeoAreaIds.Take(limitPerGroup))
                    .Distinct()
                    .Where(id => id != null)
                    .Take(totalLimit)
                    .ToList();
            }

            return geoAreaIds;
        }
    }
}
