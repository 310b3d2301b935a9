/*
 * Shows the groups of one GroupType in up to three sections (approved, pending, all other
 * memberships) and keeps the list current while the view is visible. OnAppearing subscribes to the
 * group-change and badge events inside a debounced action, which then runs RefreshOnAppearing.
 * RefreshOnAppearing shows stored groups first and then asks the group service to fetch from the
 * server. Each event handler rebuilds the list through GetStoredGroupsAsync and
 * PopulateGroupsToListAsync. Every path brackets its work in the view model's RefreshState with a
 * Batch pair around a Load or Request pair, and OnDisappearing detaches the handlers and resets
 * that state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.Util;
using DorfFunkShared.Services.Group;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Shared.Service;
using DorfFunkShared.Shared.UI.Common;
using DorfFunkShared.Shared.UI.Groups.GroupFeed;
using DorfFunkShared.Shared.UI.Groups.GroupList.GroupListCell;
using DorfFunkShared.Shared.UI.ScrollFilterBar;
using DorfFunkShared.Shared.Util;
using RENLAVO.PlatformComponents.Service.Person;
using FFImageLoading.Forms;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using RENLAVO.PlatformComponents.Service.Base.Model;

namespace DorfFunkShared.Shared.UI.Groups.GroupList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GroupListContentView : FilterBarPageContentView
    {
        /// <summary>
        /// Lets XAML choose which sections the view shows; the default All shows every section.
        /// Type is also read when building the debounce key in OnAppearing and when filtering in
        /// GetStoredGroupsAsync.
        /// </summary>
        public static readonly BindableProperty TypeProperty =
            BindableProperty.Create("Type", typeof(GroupType),
                typeof(GroupListContentView), GroupType.All, BindingMode.OneWay, null,
                null, null, null, null);

        public GroupType Type
        {
            get => (GroupType) GetValue(TypeProperty);
            set => SetValue(TypeProperty, value);
        }

        /// <summary>
        /// Single instance, set as BindingContext in the constructor; its GroupItems and
        /// RefreshState are shared by every refresh path in this class.
        /// </summary>
        private readonly GroupListContentViewModel viewModel = new GroupListContentViewModel();

        /// <summary>
        /// An initial and maximum count of one makes this an async mutual-exclusion lock, so two
        /// concurrent reloads cannot interleave their Clear and AddRange calls.
        /// </summary>
        private readonly SemaphoreSlim _viewModelItemsSemaphore = new SemaphoreSlim(1, 1);

        private readonly IGroupService groupService;

        /// <summary>
        /// An event handler to pass through the <see cref="GroupListPage.NavigateToGroupFeedEventHandler"/>
        /// </summary>
        public EventHandler<NavigateToGroupFeedEvent> NavigateToGroupFeedEventHandler;

        /// <summary>
        /// Create a new "Groups"-overview content.
        /// </summary>
        public GroupListContentView()
        {
            InitializeComponent();

            BindingContext = viewModel;

            // Pull-to-refresh on the list runs RefreshCommand, which contacts the server only when
            // a connection is reported.
            GroupedList.RefreshCommand = RefreshCommand;

            // Resolved once, so the handlers removed in OnAppearing and OnDisappearing are
            // detached from the same instance they were attached to.
            groupService = IoC.Resolve<IGroupService>(true);
        }

        /// <inheritdoc />
        public override async void OnAppearing()
        {
            //Unsubscribe to be sure we don't subscribe multiple times (C#-Events are multi-subscribe by default).
            groupService.OnGroupsChanged -= OnLocalGroupsChanged;
            FeedBadgeService.Instance.GroupBadgeUpdatedEvent -= OnGroupBadgeUpdatedEvent;

            // The key joins the class name and Type, e.g. "GroupListContentView-MyGroups", so
            // views showing different group types use separate keys. Events are subscribed only
            // inside the debounced action, so the view receives no change or badge events until it
            // runs.
            Debouncer.Debounce($"{nameof(GroupListContentView)}-{Type}",
                async () =>
                {
                    //Subscribe
                    groupService.OnGroupsChanged += OnLocalGroupsChanged;
                    FeedBadgeService.Instance.GroupBadgeUpdatedEvent += OnGroupBadgeUpdatedEvent;
                    
                    //Wait before updating ui, because it looks better
                    await Task.Delay(500).ConfigureAwait(false);

                    await RefreshOnAppearing().ConfigureAwait(false);
                }, TimeSpan.FromSeconds(2));
        }

        private async Task RefreshOnAppearing()
        {
            // The Batch pair opens first and closes last, so it spans both the local load and the
            // server request made afterwards; Load closes once stored groups are on screen.
            await viewModel.RefreshState.BeginRefreshAsync(RefreshType.Batch, nameof(RefreshOnAppearing)).ConfigureAwait(false);
            await viewModel.RefreshState.BeginRefreshAsync(RefreshType.Load, nameof(RefreshOnAppearing)).ConfigureAwait(false);

            //Give UI some time before requesting data to let the animation finish. 
            //Not a Task.Delay to finish this method, to wait for other potential interactions to complete first or get them delayed as well.
            var uiDelayTask = Task.Delay(XamarinInfo.PagePopAnimationDuration).ConfigureAwait(false);

            //As soon as items are read from DB set them to ViewModel.
            var groupItemsTask = GetStoredGroupsAsync().ConfigureAwait(false);
            // Both tasks were started before this await, so the storage read runs during the
            // animation delay, and its result is applied only after the delay has passed.
            await uiDelayTask;
            
            var groupItems = await groupItemsTask;
            // Stored groups are shown before the server request, so the list does not wait on the
            // network.
            await PopulateGroupsToListAsync(groupItems).ConfigureAwait(false);
            await viewModel.RefreshState.EndRefreshAsync(RefreshType.Load, nameof(RefreshOnAppearing)).ConfigureAwait(false);

            //Trigger update of local groups
            await TriggerRefreshOfLocalGroupsAsync().ConfigureAwait(false);

            // Closing the Batch only here keeps it open across TriggerRefreshOfLocalGroupsAsync,
            // which opens and closes its own nested Batch and Request pairs.
            await viewModel.RefreshState.EndRefreshAsync(RefreshType.Batch, nameof(RefreshOnAppearing)).ConfigureAwait(false);
            
        }

        /// <inheritdoc />
        public override async void OnDisappearing()
        {
            // Mirrors the subscription in OnAppearing; removing a handler that was never added is
            // a no-op for C# events, so this holds even if the debounced action never ran.
            groupService.OnGroupsChanged -= OnLocalGroupsChanged;
            FeedBadgeService.Instance.GroupBadgeUpdatedEvent -= OnGroupBadgeUpdatedEvent;

            // Done after detaching the handlers, so no event handler can open a new refresh
            // bracket on this view after the reset.
            await viewModel.RefreshState.ResetAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Reloads from storage only and does not call TriggerRefreshOfLocalGroupsAsync, so a
        /// change reported by the group service leads to no further server request from this view.
        /// </summary>
        private async void OnLocalGroupsChanged(object sender, GroupsChangedEventArgs e)
        {
            await viewModel.RefreshState.BeginRefreshAsync(RefreshType.Batch, nameof(OnLocalGroupsChanged)).ConfigureAwait(false);
            await viewModel.RefreshState.BeginRefreshAsync(RefreshType.Load, nameof(OnLocalGroupsChanged)).ConfigureAwait(false);

            var groupItems = await GetStoredGroupsAsync().ConfigureAwait(false);
            await PopulateGroupsToListAsync(groupItems).ConfigureAwait(false);
            
            await viewModel.RefreshState.EndRefreshAsync(RefreshType.Load, nameof(OnLocalGroupsChanged)).ConfigureAwait(false);
            await viewModel.RefreshState.EndRefreshAsync(RefreshType.Batch, nameof(OnLocalGroupsChanged)).ConfigureAwait(false);
        }

        /// <summary>
        /// Badge changes rebuild the whole list the same way, because cell view models are created
        /// fresh from stored groups in GetStoredGroupsAsync.
        /// </summary>
        private async void OnGroupBadgeUpdatedEvent(object sender, EventArgs e)
        {
            await viewModel.RefreshState.BeginRefreshAsync(RefreshType.Batch, nameof(OnGroupBadgeUpdatedEvent)).ConfigureAwait(false);
            await viewModel.RefreshState.BeginRefreshAsync(RefreshType.Load, nameof(OnGroupBadgeUpdatedEvent)).ConfigureAwait(false);
            
            var groupItems = await GetStoredGroupsAsync().ConfigureAwait(false);
            await PopulateGroupsToListAsync(groupItems).ConfigureAwait(false);
            
            await viewModel.RefreshState.EndRefreshAsync(RefreshType.Load, nameof(OnGroupBadgeUpdatedEvent)).ConfigureAwait(false);
            await viewModel.RefreshState.EndRefreshAsync(RefreshType.Batch, nameof(OnGroupBadgeUpdatedEvent)).ConfigureAwait(false);
        }

        /// <summary>
        /// The command to refresh the group's content
        /// </summary>
        public ICommand RefreshCommand => new Command(async () =>
        {
            // Checked here as well as inside TriggerRefreshOfLocalGroupsAsync, because that method
            // returns silently when offline, while this command must stop the refresh indicator
            // and tell the user.
            bool isConnected = CrossConnectivity.Current.IsConnected;

            if (isConnected)
            {
                // ConfigureAwait(true) resumes on the captured context, so UpdateChildrenLayout
                // runs in the context the command was invoked from.
                await TriggerRefreshOfLocalGroupsAsync().ConfigureAwait(true);

                UpdateChildrenLayout();
            }
            else
            {
                // The spinner and the alert are queued as separate main-thread actions, so the
                // indicator stops even while the alert is still open.
                Device.BeginInvokeOnMainThread(() => { GroupedList.IsRefreshing = false; });
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Application.Current.MainPage.DisplayAlert("Aktualisieren nicht möglich",
                        "Bitte prüfe deine Internetverbindung und versuche es erneut.", "Alles klar!");
                });
            }
        });

        /// <summary>
        /// Waits for the semaphore, then replaces GroupItems on the main thread and shows the
        /// placeholder when there is nothing to list.
        /// </summary>
        private async Task PopulateGroupsToListAsync(IEnumerable<GroupListSectionViewModel> groupItems)
        {
            //ViewModel contains much more UI-Objects and therefore need much more resources when populated to the UI.
            //To avoid parallel access its content is locked out which colliding calls.
            await _viewModelItemsSemaphore.WaitAsync().ConfigureAwait(false);

            try
            {
                Logger.Debug("Starting update of group list");

                try
                {
                    await DeviceUtils.InvokeOnMainThreadAsync(() =>
                    {
                        // The result replaces the previous items; an empty or null one leaves
                        // the list empty under the placeholder.
                        viewModel.GroupItems.Clear();
                        // With a null argument the comparison is null > 0, which is false, so null
                        // takes the placeholder branch just like an empty sequence does.
                        if (groupItems?.Count() > 0)
                        {
                            viewModel.GroupItems.AddRange(groupItems);
                            PlaceholderView.IsVisible = false;
                        }
                        else
                        {
                            PlaceholderView.IsVisible = true;
                        }
                    }).ConfigureAwait(true);
                }
                catch (Exception e)
                {
                    // Failures in the main-thread update are logged and not rethrown; the outer
                    // finally still releases the semaphore, so later reloads are not blocked.
                    Logger.Error("Update group list failed", e);
                }

                Logger.Debug("Finishing update of group list");
            }
            finally
            {
                _viewModelItemsSemaphore.Release();
            }
        }

        /// <summary>
        /// Sorts every stored group of the current Type into one of three sections, then returns
        /// only the non-empty sections that Type allows, in a fixed order: mine, waiting,
        /// suggestions.
        /// </summary>
        private async Task<List<GroupListSectionViewModel>> GetStoredGroupsAsync()
        {
            GroupListSectionViewModel myGroups = new GroupListSectionViewModel("MEINE GRUPPEN");
            GroupListSectionViewModel requestedGroups = new GroupListSectionViewModel("WARTET AUF FREISCHALTUNG");
            GroupListSectionViewModel suggestedGroups =
                new GroupListSectionViewModel("GRUPPEN IN DEINER REICHWEITE");

            var storedGroups = await groupService.GetGroupsAsync(Type).ConfigureAwait(false);

            // When this feature is off, only groups with IsPublicAccessible are listed; when on,
            // every stored group is sorted into a section.
            var privateGroupsEnabled = FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.group.accessibility.approval-required");

            storedGroups.ForEach(group =>
            {
                if (privateGroupsEnabled || group.IsPublicAccessible)
                {
                    try
                    {
                        // Pending goes to the waiting section and Approved to my groups; every
                        // other status, such as NotMember or Rejected, lands in suggestions.
                        switch (group.MembershipStatus)
                        {
                            case MembershipStatus.Pending:
                                requestedGroups.Add(new GroupListCellViewModel(group));
                                break;
                            case MembershipStatus.Approved:
                                myGroups.Add(new GroupListCellViewModel(group));
                                break;
                            default:
                                suggestedGroups.Add(new GroupListCellViewModel(group));
                                break;
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception while creating one cell is logged and only that group is
                        // left out; the rest of the list is still built.
                        Logger.Error($"Group {group?.Id} caused an exception during " +
                                     $"{nameof(GroupListCellViewModel)} creation: {e.Message}", e);
                    }
                }
            });

            List<GroupListSectionViewModel> result = new List<GroupListSectionViewModel>();

            // Example: Type MyGroups with two approved, no pending and three other groups yields
            // one section holding two cells, while the suggestions are dropped. An empty result
            // makes PopulateGroupsToListAsync show the placeholder.
            if (Type == GroupType.MyGroups || Type == GroupType.All)
            {
                if (myGroups.Any())
                {
                    // Marks the final cell of each section so it can be told apart from the
                    // others; a fresh set of cell view models is built on each call.
                    myGroups.Last().IsLast = true;
                    result.Add(myGroups);
                }

                if (requestedGroups.Any())
                {
                    requestedGroups.Last().IsLast = true;
                    result.Add(requestedGroups);
                }
            }

            if (Type == GroupType.Suggestions || Type == GroupType.All)
            {
                if (suggestedGroups.Any())
                {
                    suggestedGroups.Last().IsLast = true;
                    result.Add(suggestedGroups);
                }
            }

            return result;
        }

        void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            object item = e.Item;

            if (item is GroupListCellViewModel tappedItem)
            {
                // Public groups open their feed whatever the membership; non-public groups open
                // only for approved members, and every other case falls to an alert below.
                if (tappedItem.Group is {} && (tappedItem.Group.IsPublicAccessible || tappedItem.Group.MembershipStatus == MembershipStatus.Approved))
                {
                    NavigateToGroupFeedEventHandler?.InvokeSafely(this,
                        new NavigateToGroupFeedEvent() {Group = tappedItem.Group});
                }
                else if (tappedItem.Group is {} && tappedItem.Group.MembershipStatus == MembershipStatus.NotMember)
                {
                    DisplayAlertEventManager.Instance.TriggerDisplayAlertEvent(new DisplayAlertEventManager.DisplayAlertEventArgs()
                    {
                        Title = "Zugang anfragen?",
                        Text = "Die Gruppe ist nur für eingeladene Funker zugänglich. Bei Interesse kannst du eine Anfrage an die Gruppenadmins stellen.",
                        OkText = "Anfragen",
                        OkAction = () =>
                        {
                            // Opens the join form as a popup for the tapped group once the user
                            // confirms the alert.
                            this.Navigation.PushPopupAsync(new JoinGroupFormModal(tappedItem.Group));
                        },
                        CancelText = "Später"
                    });
                }
                else if (tappedItem.Group is {} && tappedItem.Group.MembershipStatus == MembershipStatus.Pending)
                {
                    DisplayAlertEventManager.Instance.TriggerDisplayAlertEvent(new DisplayAlertEventManager.DisplayAlertEventArgs()
                    {
                        Title = "Anfrage bereits verschickt",
                        Text = "Deine Anfrage wurde bereits an die Gruppenadmins geschickt. Nun nur noch ein klein wenig Geduld...",
                        OkText = "Alles klar"
                    });
                }
                else if (tappedItem.Group is {} && tappedItem.Group.MembershipStatus == MembershipStatus.Rejected)
                {
                    DisplayAlertEventManager.Instance.TriggerDisplayAlertEvent(new DisplayAlertEventManager.DisplayAlertEventArgs()
                    {
                        Title = "Deine Anfrage wurde abgelehnt",
                        Text = "Deine Anfrage wurde leider vom Gruppenadmin abgelehnt.",
                        OkText = "Na gut"
                    });
                }
                else if (tappedItem.GroupName.Equals("Neue Gruppe gründen"))
                {

                    // Reached only when no group-status branch applied, for example a cell without
                    // a Group, and its GroupName equals the fixed text.
                    DisplayAlertEventManager.Instance.TriggerDisplayAlertEvent(new DisplayAlertEventManager.DisplayAlertEventArgs()
                    {
                        Title = "Neue Gruppe gründen?",
                        Text = "Eine neue Gruppe kann in wenigen Schritten über unsere Webseite angefragt werden.",
                        OkText = "Anfragen",
                        OkAction = () =>
                        {
                            var me = PersonService.Instance.GetOwnPersonFromDB();
                            var currentEnvironment = "prod";
                            // Name and email are escaped with Uri.EscapeDataString before going
                            // into the query string; a null value becomes an empty parameter.
                            Device.OpenUri(new Uri($"https://www.villagenet.example/neue-gruppe-gruenden-via-app/?author-name={Uri.EscapeDataString(me.FullName ?? string.Empty)}&author-email={Uri.EscapeDataString(me.Email ?? string.Empty)}&environment={currentEnvironment}"));
                        },
                        CancelText = "Abbrechen",
                        CancelAction = () =>
                        {
                            Logger.Info("The request for a new group was cancelled");
                        }
                    });
                }
            }
        }

        void Handle_GroupHeaderTapped(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// Returns without work when offline or while RefreshState reports a request in progress,
        /// so overlapping pulls and appearances share one server request.
        /// </summary>
        private async Task TriggerRefreshOfLocalGroupsAsync()
        {
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                return;
            }

            //Only request data if not already requesting to save some ressources.
            if (viewModel.RefreshState.IsRequesting)
            {
                return;
            }

            Logger.Info("Start requesting groups");

            await viewModel.RefreshState.BeginRefreshAsync(RefreshType.Batch, nameof(TriggerRefreshOfLocalGroupsAsync)).ConfigureAwait(false);
            // The Request pair, not Load, brackets the server call, keeping it separate from the
            // local reads in the other methods while the Batch spans the whole request.
            await viewModel.RefreshState.BeginRefreshAsync(RefreshType.Request, nameof(TriggerRefreshOfLocalGroupsAsync)).ConfigureAwait(false);

            await groupService.RefreshGroupsAsync().ConfigureAwait(false);

            await viewModel.RefreshState.EndRefreshAsync(RefreshType.Request, nameof(TriggerRefreshOfLocalGroupsAsync)).ConfigureAwait(false);
            await viewModel.RefreshState.EndRefreshAsync(RefreshType.Batch, nameof(TriggerRefreshOfLocalGroupsAsync)).ConfigureAwait(false);

            Logger.Info("End requesting groups");
        }
    }
}
