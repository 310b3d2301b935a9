/*
 * Shows one group's post feed, with a FeedContent placed in grid row 1, and offers sorting,
 * joining, leaving, flagging, editing and group info through action sheets. The constructor builds
 * the view model, restores the stored sort order and works out admin rights in a background task.
 * OnAppearing subscribes to group service events and reloads the group, and OnDisappearing
 * unsubscribes again. When a delete exchange for this group succeeds, the wasDeleted flag is set
 * and the page removes itself from the navigation stack, then again on later events or
 * appearances. Member and admin lists reach the paged person list popup through three callbacks
 * backed by the group service.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Settings;
using System.Linq;
using BaseComponents;
using RENLAVO.Xam.BaseUI.LoadingIndicator;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Group;
using DorfFunkShared.Services.Group.Exchange;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Shared.Service;
using DorfFunkShared.Shared.UI.Groups.GroupDetail;
using DorfFunkShared.Shared.UI.Groups.GroupMember;
using DorfFunkShared.Shared.UI.PagedPersonList;
using RENLAVO.PlatformComponents.Service.Base.Util;
using DorfFunkShared.Util;
using IO.Swagger.Model;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DorfFunkShared.Shared.UI.FlagContent;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;

namespace DorfFunkShared.Shared.UI.Groups.GroupFeed
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GroupFeedPage
    {
        /// <summary>
        /// Reads through to the view model, so it reflects the group last assigned in OnAppearing
        /// or OnGroupsChanged.
        /// </summary>
        public GroupModel Group => _viewModel.Group;

        /// <summary>
        /// Created once in the constructor; this page forwards its appearing and disappearing calls
        /// to it and routes sort changes through it.
        /// </summary>
        private readonly FeedContent _currentFeedContent;
        private readonly GroupFeedPageViewModel _viewModel;
        private readonly IGroupService _groupService;
        
        /// <summary>
        /// Written by the constructor's background task and false until that task finishes, so a
        /// More tap before then leaves out the edit option.
        /// </summary>
        private bool hasAdminRights;
        /// <summary>
        /// Set only by OnDeleteGroupSuccessful, then checked on appearing, on group changes and on
        /// errors so the page leaves the stack.
        /// </summary>
        private bool wasDeleted;
        
        /// <summary>
        /// These texts are both the button labels and the case labels in MoreButton_Tapped, so the
        /// chosen button is identified by its text. Renaming one keeps the two in step.
        /// </summary>
        private const string LeaveGroupText = "Gruppe verlassen";
        private const string GroupMemberListText = "Mitfunker*innen ansehen";
        private const string CancelText = "Abbrechen";
        private const string JoinGroupText = "Gruppe beitreten";
        private const string FlagGroupText = "Unangemessene Gruppe?";
        private const string EditGroupText = "Bearbeiten";
        private const string ShowGroupInfoText = "Beschreibung anzeigen";

        public GroupFeedPage(GroupModel group = null)
        {
            InitializeComponent();
 
            _groupService = IoC.Resolve<IGroupService>();
            _viewModel = new GroupFeedPageViewModel(group);
            BindingContext = _viewModel;
            
            NavigationPage.SetHasNavigationBar(this, false);

            // Stores ACTIVITY when nothing is saved yet, so the ToEnum call below always gets a
            // string. ACTIVITY is also passed to it as the default.
            if (LocalSettings.CurrentGroupPostSorting == null)
            {
                LocalSettings.CurrentGroupPostSorting = PostSortType.ACTIVITY.ToString();
            }

            // default(ClientPost.PostTypeEnum) is the enum's zero value; the feed is placed in
            // column 0, row 1 of the page grid.
            _currentFeedContent = new FeedContent(default(ClientPost.PostTypeEnum),
                LocalSettings.CurrentGroupPostSorting.ToEnum(PostSortType.ACTIVITY), group);
            GroupFeedPageGrid.Children.Add(_currentFeedContent, 0 , 1);

            // Admins are fetched first so the following check reads fresh admin data. The
            // constructor does not wait for this task.
            Task.Run(async () =>
            {
                await _groupService.FetchGroupAdminsAsync(group?.Id).ConfigureAwait(false);
                bool isAdmin = await IsCurrentUserAdminOfGroup().ConfigureAwait(false);
                hasAdminRights = isAdmin;
            });
            // OnParentSet later removes this handler and adds it back, so pushing the page does
            // not leave a second subscription.
            IoC.Resolve<IGroupExchange>().OnDeleteGroupSuccessful += OnDeleteGroupSuccessful;
        }

        /// <summary>
        /// Detaches whatever handlers are still attached when the finalizer runs.
        /// </summary>
        ~GroupFeedPage()
        {
            _groupService.OnGroupsChanged -= OnGroupsChanged;
            _groupService.OnError -= OnError;
            IoC.Resolve<IGroupExchange>().OnDeleteGroupSuccessful -= OnDeleteGroupSuccessful;
        }

        private void OnDeleteGroupSuccessful(object sender, RENLAVO.PlatformComponents.Service.Base.Exchange.ExchangeSuccessfulEventArgs<IO.Swagger.Model.ClientGroupDeleteRequest, ClientGroupDeleteConfirmation> e)
        {
            // Reacts only to deletions whose request names the group shown here.
            if (e?.RequestObject?.GroupId == _viewModel?.Group?.Id)
            {
                wasDeleted = true;
                SafeRemovePageFromNavigationStack();
            }
        }


        /// <summary>
        /// async void: the group reload is awaited, and the badge reset and membership refresh
        /// start only after it.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            _currentFeedContent.OnAppearing();
            
            _groupService.OnGroupsChanged += OnGroupsChanged;
            _groupService.OnError += OnError;
            // Replaces the view model's group with the service's copy; Group and its Id must be
            // set before this line.
            _viewModel.Group = await _groupService.GetGroupAsync(_viewModel.Group.Id);

            //Persist the badge value, so that FeedOverviewPages knows to show a badge
            //If you opened a page, you saw all updates, so reset data
            Task.Run(async () =>
            {
                // Stores a badge value of 0, so the overview shows no pending updates for this
                // group.
                await FeedBadgeService.Instance.PersistGroupBadgeValueAsync(_viewModel.Group?.Id, 0).ConfigureAwait(false);
            }).RunDetached();

            //Refresh group membership info
            Task.Run(async () =>
            {
                await _groupService.RefreshGroupAsync(_viewModel.Group.Id).ConfigureAwait(false);
            }).RunDetached();

            // Repeats the removal when the page appears again after its group was deleted.
            if (wasDeleted)
            {
                SafeRemovePageFromNavigationStack();
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _currentFeedContent.OnDisappearing();
            
            // Group changes and errors are only followed while the page is visible.
            _groupService.OnGroupsChanged -= OnGroupsChanged;
            _groupService.OnError -= OnError;
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();

            // The deletion handler stays attached while the page belongs to a navigation stack,
            // so deletions are still noticed while other pages cover it.
            IoC.Resolve<IGroupExchange>().OnDeleteGroupSuccessful -= OnDeleteGroupSuccessful;
            if (Parent != null)
            {
                IoC.Resolve<IGroupExchange>().OnDeleteGroupSuccessful += OnDeleteGroupSuccessful;
            }
        }

        /// <summary>
        /// Leaves the current group in place unless the change set holds an updated copy of it.
        /// </summary>
        private void OnGroupsChanged(object sender, DorfFunkShared.Services.Group.GroupsChangedEventArgs e)
        {
            if (wasDeleted)
            {
                SafeRemovePageFromNavigationStack();
            }

            if (e.ChangeSet.TryGetUpdated(_viewModel.Group, out GroupModel updatedGroup))
            {
                _viewModel.Group = updatedGroup;
            }
        }
        
        private void OnError(object sender, RENLAVO.PlatformComponents.Service.Base.ErrorEventArgs e)
        {
            if (wasDeleted)
            {
                SafeRemovePageFromNavigationStack();
            }
        }

        /// <summary>
        /// Contains no await; SafeRemovePage itself catches and logs navigation errors.
        /// </summary>
        private async void BackButton_Tapped(object sender, EventArgs e)
        {
            SafeRemovePage();
        }

        /// <summary>
        /// The current sort's label gets a space and a check mark, built from code point U+2713.
        /// For example, with CREATED active, only the CREATED label carries the mark. The chosen
        /// text is then compared with these same strings.
        /// </summary>
        public async void SortButton_Tapped(object sender, EventArgs e)
        {
            PostSortType currentSortType = _currentFeedContent.SortType;
            
            var checkMarkCodePoint = UnicodeCodePointsToStringConverter.Convert("U+2713");
            
            var activityButtonString = PostSortType.ACTIVITY.ToHumanString() + 
                                       (currentSortType == PostSortType.ACTIVITY ? " " + checkMarkCodePoint : "");
            var createdButtonString = PostSortType.CREATED.ToHumanString() +
                                      (currentSortType == PostSortType.CREATED ? " " + checkMarkCodePoint : "");
            
            var actionList = new List<string>()
            {
                activityButtonString,
                createdButtonString
            };
            var action = await DisplayActionSheet("Sortieren nach:", CancelText , null, actionList.ToArray());

            // DisplayActionSheet returns null when the sheet is dismissed without a choice.
            if (action == null || action.Equals(CancelText))
                return;
            
            if (action.Equals(activityButtonString))
            {
                UpdateSorting(PostSortType.ACTIVITY);
            }
            else if (action.Equals(createdButtonString))
            {
                UpdateSorting(PostSortType.CREATED);
            }
        }

        /// <summary>
        /// The sort is set on the feed and saved in LocalSettings, which the constructor reads, so
        /// the next opened group feed starts with it. UpdateSortingAsync is not awaited.
        /// </summary>
        private void UpdateSorting(PostSortType sortType)
        {
            if (_currentFeedContent != null)
            {
                _currentFeedContent.SortType = sortType;
                LocalSettings.CurrentGroupPostSorting = sortType.ToString();

                Logger.AlwaysInfo("Changing sorting for GroupFeed " + _currentFeedContent.Group.Id + " to " + sortType);
            }

            _currentFeedContent?.UpdateSortingAsync();
        }

        private async Task<Boolean> IsCurrentUserAdminOfGroup()
        {
            // The current user counts as admin when any admin's PersonReference.Id equals
            // PlatformComponentsSettings.PersonId.
            return (await GroupMembersPage_GetGroupAdminsAsync().ConfigureAwait(true)).Any(p => p?.PersonReference?.Id == PlatformComponentsSettings.PersonId);
        }
        
        private async void MoreButton_Tapped(object sender, EventArgs e)
        {
            // The options are added in this order: info, members (feature flag), flag, edit (admin
            // rights and feature flag), join, and leave (each depending on membership status).
            var options = new List<string>();

            options.Add(ShowGroupInfoText);

            if (FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.group.list-members"))
            {
                options.Add(GroupMemberListText);
            }

            options.Add(FlagGroupText);
            
            if (hasAdminRights && FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.group.creation"))
            {
                options.Add(EditGroupText);
            }

            if (Group.MembershipStatus.CanJoin())
            {
                options.Add(JoinGroupText);
            }
            
            if (Group.MembershipStatus.CanLeave())
            {
                options.Add(LeaveGroupText);
            }

            // The id is read before the sheet opens; every action except the member list checks it
            // for null.
            string groupId = _viewModel.Group?.Id;
            
            string action = await DisplayActionsAsync(null, CancelText, null, options.ToArray()).ConfigureAwait(true);
            switch (action)
            {
                case JoinGroupText:
                    if (groupId != null)
                    {
                        // The indicator is started with a timeout and stopped once the join call
                        // returns.
                        ChangeActivityIndicatorState(true);
                        await IoC.Resolve<IGroupService>().JoinGroupAsync(groupId, String.Empty).ConfigureAwait(true);
                        ChangeActivityIndicatorState(false);
                    }
                    else
                    {
                        Logger.Error(
                            "Request for joining the group. Id of the group is null. The operation could not be completed");
                    }

                    break;
                case LeaveGroupText:
                    // Asks for confirmation first. After the leave call the page is popped and the
                    // indicator is left to its timeout.
                    if (await DisplayAlert(LeaveGroupText, "Willst Du die Gruppe wirklich verlassen?", "Ja", "Nein").ConfigureAwait(true))
                    {
                        if (groupId != null)
                        {
                            ChangeActivityIndicatorState(true);
                            await IoC.Resolve<IGroupService>().LeaveGroupAsync(groupId).ConfigureAwait(true);
                            SafeRemovePage();
                        }
                        else
                        {
                            Logger.Error(
                                "Request for leaving the group. Id of the group is null. The operation could not be completed");
                        }
                    }

                    break;
                case GroupMemberListText:
                    await OpenGroupMembersPageAsync().ConfigureAwait(true);
                    break;
                case FlagGroupText:
                    if (groupId != null)
                    {
                        // Each navigation runs through Debouncer under its own key with a
                        // two-second interval.
                        Debouncer.Debounce("FlagGroup", () =>
                        {
                            Navigation.PushPopupAsync(new FlagContentPage(FlagContentPage.FlagType.GROUP, groupId));
                        }, TimeSpan.FromSeconds(2));
                    }

                    break;
                case EditGroupText:
                    if (groupId != null)
                    {
                        Debouncer.Debounce("GroupCreationPage", () =>
                        {
                            Navigation.PushModalAsync(
                                new NavigationPage(new GroupCreation.GroupCreationPage(Group)));
                        }, TimeSpan.FromSeconds(2));
                    }
                    break;
                case ShowGroupInfoText:
                    if (groupId != null)
                    {
                        Debouncer.Debounce("ShowGroupInfo", () =>
                        {
                            var groupDetail = new GroupDetailPage(Group.Id);
                            
                            // Editing from the detail popup opens the same modal creation page as
                            // the edit option, using the current Group.
                            groupDetail.OnEditGroup += (s, args) => Navigation.PushModalAsync(
                                new NavigationPage(new GroupCreation.GroupCreationPage(Group)));
                            
                            Navigation.PushPopupAsync(groupDetail);
                        }, TimeSpan.FromSeconds(2));
                    }

                    break;
                default:
                    break;
            }
        }

        private void ChangeActivityIndicatorState(bool shouldRun)
        {
            if (shouldRun)
            {
                TimeoutActivityIndicator.StartActivityIndicatorWithTimeout(1);
            }
            else
            {
                TimeoutActivityIndicator.StopActivityIndicator();
            }
        }

        /// <summary>
        /// Navigation errors are caught and logged because an exception escaping an async void
        /// method cannot be observed by a caller.
        /// </summary>
        private async void SafeRemovePage()
        {
            try
            {
                await Navigation.PopAsync().ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                Logger.Warn("Exception on Navigation:" + exception.Message, exception);
            }
        }

        private void SafeRemovePageFromNavigationStack()
        {
            // Posted to the main thread because it is also called from service and exchange event
            // handlers. RemovePage takes this page out even when it is not on top.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    Navigation.RemovePage(this);
                }
                catch (Exception exception)
                {
                    Logger.Warn("Exception on Navigation:" + exception.Message, exception);
                }
            });
        }

        /// <summary>
        /// A non-empty destruction text is added as an ordinary button, and null goes to
        /// DisplayActionSheet as its destruction argument.
        /// </summary>
        private Task<string> DisplayActionsAsync(string title, string cancel, string destruction, params string[] buttons)
        {
            var actionList = new List<string>(buttons);

            if (!string.IsNullOrEmpty(destruction))
                actionList.Add(destruction);

            return DisplayActionSheet(title, cancel, null, actionList.ToArray());
        }

        async void Title_Tapped(object sender, System.EventArgs e)
        {
            // The same feature flag is checked again inside OpenGroupMembersPageAsync.
            if (FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.group.list-members"))
            {
                await OpenGroupMembersPageAsync().ConfigureAwait(true);
            }
        }

        private async Task OpenGroupMembersPageAsync()
        {
            if (FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.group.list-members"))
            {
                // The popup receives a getter and a fetcher for member pages, an empty string and
                // the admin getter, and uses them to load its lists.
                var pagedPersonListPopupPage = new PagedPersonListPopupPage(GroupMembersPage_GetPageForNumberAsync, GroupMembersPage_FetchPageForNumberAsync, "", GroupMembersPage_GetGroupAdminsAsync);
                await Navigation.PushPopupAsync(pagedPersonListPopupPage).ConfigureAwait(true);
            }
        }
        
        private async Task<IPersonReferencePage> GroupMembersPage_FetchPageForNumberAsync(int pageNumber)
        {
            // Requests page pageNumber with page size 20. Any result that is not a
            // GroupMembersPageModel becomes null.
            return (await _groupService.FetchGroupMembersPageAsync(_viewModel.Group.Id, pageNumber, 20)
                .ConfigureAwait(false)) is GroupMembersPageModel groupMemberPage ? new GroupMembersPageViewModel(groupMemberPage) : null;
        }

        private async Task<IPersonReferencePage> GroupMembersPage_GetPageForNumberAsync(int pageNumber)
        {
            // Same as the fetcher but through GetGroupMembersPageAsync with no page size given;
            // results that are not a GroupMembersPageModel become null.
            return (await _groupService.GetGroupMembersPageAsync(_viewModel.Group.Id, pageNumber)
                .ConfigureAwait(false)) is GroupMembersPageModel groupMemberPage ? new GroupMembersPageViewModel(groupMemberPage) : null;
        }
        
        private async Task<List<IPersonReferenceWithRole>> GroupMembersPage_GetGroupAdminsAsync()
        {
            // Wraps each admin in a GroupAdmin; the result is null when the service does not
            // return a GroupAdminsModel.
            return (await _groupService.GetGroupAdminsAsync(_viewModel.Group.Id).ConfigureAwait(false)) is GroupAdminsModel adminData ? adminData.Admins.Select(a => new GroupAdmin(a)).ToList<IPersonReferenceWithRole>() : null;
        }
        
    }
}
