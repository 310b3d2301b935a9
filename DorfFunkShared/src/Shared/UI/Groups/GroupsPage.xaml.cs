/*
 * Runs a two-tab groups screen whose tab index is cast straight to GroupType, and passes appearing
 * and disappearing calls on to the child view of whichever tab is shown. The constructor resolves
 * the group service and exchange, opens group-detail popups on MessagingCenter requests, and
 * switches to the MyGroups tab after a group is created. Each time the page appears it syncs the
 * view model with the selected tab, and picks a starting tab once, based on whether the user has
 * groups. It then attaches alert and feed-navigation handlers, which OnDisappearing detaches
 * again.
 */
using DorfFunkShared.Services.Group;
using DorfFunkShared.Services.Group.Exchange;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Shared.Service;
using DorfFunkShared.Shared.UI.Groups.GroupCreation;
using DorfFunkShared.Shared.UI.Groups.GroupDetail;
using DorfFunkShared.Shared.UI.Groups.GroupFeed;
using DorfFunkShared.Shared.UI.Groups.GroupList;
using DorfFunkShared.Shared.Util;
using IO.Swagger.Model;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.UI.Views;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents;
using de.bravavex.vellania.dd.SharedComponents.Util;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using RENLAVO.PlatformComponents.Service.Person;
using RENLAVO.PlatformComponents.Service.Base.Exchange;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using RENLAVO.Xam.BaseUI.Extension;

namespace DorfFunkShared.Shared.UI.Groups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GroupsPage : BaseContentPage
    {
        /// <summary>
        /// Guards the one-time choice of starting tab in OnAppearing, so later returns to the page
        /// keep whatever tab the user picked.
        /// </summary>
        private bool HasSetInitialTab;
        private readonly GroupsPageViewModel viewModel = new GroupsPageViewModel();

        private readonly IGroupService groupService;
        private readonly IGroupExchange groupExchange;

        public GroupsPage()
        {
            InitializeComponent();
            BindingContext = viewModel;

            NavigationPage.SetHasNavigationBar(this, false);

            groupService =
                IoC.Resolve<IGroupService>(required: true);
            groupExchange =
                IoC.Resolve<IGroupExchange>(required: true);

            // The null source filter means any GroupListNavigationMessagingCenterManager sending
            // "OpenGroupDetail" with a group id opens the detail popup.
            MessagingCenter.Subscribe<GroupListNavigationMessagingCenterManager, string>
                (this, "OpenGroupDetail", (sender, groupId) =>
                {
                    // The fixed key and two-second window stop repeated taps from stacking several
                    // detail popups.
                    Debouncer.Debounce($"GroupDetails", () =>
                    {
                        var groupDetailsPage = new GroupDetailPage(groupId);
                        // The group is looked up by id only when Edit is raised, so the creation
                        // page gets the stored state at that moment.
                        groupDetailsPage.OnEditGroup += (s, args) =>
                        {
                            GroupModel group =
                                IoC.Resolve<IGroupService>(
                                    required: true)?.GetGroup(groupId);
                            Navigation.PushModalAsync(new NavigationPage(
                                 new GroupCreationPage(group)));
                        };

                        Navigation.PushPopupAsync(groupDetailsPage, true);
                    }, TimeSpan.FromSeconds(2.0));
                }, null);

            groupExchange.OnCreateGroupSuccessful += OnCreateGroup;
        }

        private void OnTabSelectionChanged(object sender, TabSelectionChangedEventArgs e)
        {
            // Tab positions become GroupType values by a plain cast, so the tab order must match
            // the enum: index 0 is MyGroups.
            Device.BeginInvokeOnMainThread(() =>
                UpdateCurrentViewType((GroupType)e.OldPosition, (GroupType)e.NewPosition)
            );
        }

        /// <summary>
        /// The old child is told it disappeared before the new one appears, and the view model is
        /// updated last. Types other than the two handled cases only change CurrentViewType.
        /// </summary>
        private void UpdateCurrentViewType(GroupType oldType, GroupType newType)
        {
            switch (oldType)
            {
                case GroupType.MyGroups:
                    MyGroups.OnDisappearing();
                    break;
                case GroupType.Suggestions:
                    GroupsSuggestions.OnDisappearing();
                    break;
            }

            switch (newType)
            {
                case GroupType.MyGroups:
                    MyGroups.OnAppearing();
                    break;
                case GroupType.Suggestions:
                    GroupsSuggestions.OnAppearing();
                    break;
            }

            viewModel.CurrentViewType = newType;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // The tab control is the source of truth here; the view model just mirrors its index.
            viewModel.CurrentViewType = (GroupType)TabView.SelectedIndex;

            switch (viewModel.CurrentViewType)
            {
                case GroupType.MyGroups:
                    MyGroups.OnAppearing();
                    break;
                case GroupType.Suggestions:
                    GroupsSuggestions.OnAppearing();
                    break;
            }

            if (!HasSetInitialTab)
            {
                // ConfigureAwait(true) keeps the code after this await, which sets the tab
                // selection, on the UI thread.
                var myGroups = await groupService.GetGroupsAsync(GroupType.MyGroups).ConfigureAwait(true);
                // A null result or zero groups gives index 1, because null > 0 is false. Three
                // groups give index 0.
                TabView.SelectedIndex = myGroups?.Count > 0 ? 0 : 1;
                HasSetInitialTab = true;

                // The child activated in the switch above belonged to the tab shown before this
                // choice. Example: the page opens on index 0 with no groups, so MyGroups gets
                // OnDisappearing and the tab at index 1 gets OnAppearing.
                if (viewModel.CurrentViewType != (GroupType)TabView.SelectedIndex)
                {
                    UpdateCurrentViewType(viewModel.CurrentViewType, (GroupType)TabView.SelectedIndex);
                }
            }

            // These subscriptions are paired with the removals in OnDisappearing, so alerts and
            // feed navigation are handled only while the page is visible. Adding one without
            // removing it would attach it again on every reappearance.
            DisplayAlertEventManager.Instance.DisplayAlertEvent += OnDisplayAlertEventAsync;
            MyGroups.NavigateToGroupFeedEventHandler += OnNavigateToGroupFeedAsync;
            GroupsSuggestions.NavigateToGroupFeedEventHandler += OnNavigateToGroupFeedAsync;
        }

        private void OnCreateGroup(object sender, ExchangeSuccessfulEventArgs<ClientGroupCreateRequest, ClientGroupCreateConfirmation> e)
        {
            // The tab is switched only from Suggestions. If MyGroups is already showing, nothing
            // changes.
            if (viewModel.CurrentViewType == GroupType.Suggestions)
            {
                // The tab change and the child calls are posted to the main thread because they
                // touch UI controls.
                Device.BeginInvokeOnMainThread(() =>
                {
                    TabView.SelectedIndex = (int)GroupType.MyGroups;
                    UpdateCurrentViewType(GroupType.Suggestions, GroupType.MyGroups);
                });
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            DisplayAlertEventManager.Instance.DisplayAlertEvent -= OnDisplayAlertEventAsync;
            MyGroups.NavigateToGroupFeedEventHandler -= OnNavigateToGroupFeedAsync;
            GroupsSuggestions.NavigateToGroupFeedEventHandler -= OnNavigateToGroupFeedAsync;
        }

        private async void OnDisplayAlertEventAsync(object sender, DisplayAlertEventManager.DisplayAlertEventArgs e)
        {
            var result = false;
            // A null CancelText means a one-button alert whose only outcome is OK, so result is
            // set to true after it closes.
            if (e.CancelText == null)
            {
                await DisplayAlert(e.Title, e.Text, e.OkText)
                    .ConfigureAwait(true);
                result = true;
            }
            else
            {
                result = await DisplayAlert(e.Title, e.Text, e.OkText, e.CancelText)
                    .ConfigureAwait(true);
            }
            // Exceptions thrown while running the chosen action are logged as a warning and not
            // rethrown out of this async void handler.
            try
            {
                if (result)
                {
                    e.OkAction.Invoke();
                }
                else
                {
                    e.CancelAction.Invoke();
                }
            }
            catch (Exception exception)
            {
                Logger.Warn("OkAction or CancelAction are not defined, thus we close the alert:" + exception.Message, exception);
            }
        }

        private async void OnNavigateToGroupFeedAsync(object sender, NavigateToGroupFeedEvent e)
        {
            // The debounce key and two-second window limit repeated feed requests from either tab.
            // The push runs on the main thread, and navigation exceptions are logged.
            await Debouncer.DebounceAsync("FilterBarPage.OnNavigateToGroupFeedEvent",
                async () => await DeviceUtils.InvokeOnMainThreadAsync(new Action(async () =>
                    {
                        try
                        {
                            await Navigation.PushAsync(new GroupFeedPage(e.Group)).ConfigureAwait(true);
                        }
                        catch (Exception exception)
                        {
                            Logger.Warn("Exception on Navigation:" + exception.Message, exception);
                        }
                    })),
                TimeSpan.FromSeconds(2.0))
                .ConfigureAwait(false);
        }

        private async void ExtendedNavBar_FirstButtonTapped(object sender, EventArgs e)
        {
            // The feature flag picks between the in-app creation flow and an alert pointing to a
            // web request form.
            if (FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.group.creation"))
            {
                // Unverified users stop here, and no creation page is pushed.
                bool isVerified = await ContentCreationRestrictionService.Instance.CheckVerificationAsync(Navigation).ConfigureAwait(true);
                if (!isVerified)
                {
                    return;
                }

                await Debouncer.DebounceAsync(nameof(GroupCreationPage), async () =>
                {
                    await Navigation.PushModalAsync(new SharedTransitionNavigationPage(new GroupCreationPage()));
                }, TimeSpan.FromSeconds(2.0))
                    .ConfigureAwait(false);
            }
            else
            {
                DisplayAlertEventManager.Instance.TriggerDisplayAlertEvent(
                    new DisplayAlertEventManager.DisplayAlertEventArgs
                    {
                        Title = "Neue Gruppe gründen?",
                        Text = "Eine neue Gruppe kann in wenigen Schritten über unsere Webseite angefragt werden.",
                        OkText = "Anfragen",
                        OkAction = () =>
                        {
                            // The user's name and email are escaped for use as query values, so
                            // for example "A B" becomes "A%20B" and an "&" cannot split the query.
                            var user = PersonService.Instance.GetOwnPersonFromDB();
                            // The environment parameter is fixed to "prod" for every request built
                            // here.
                            const string env = "prod";
                            Device.OpenUri(new Uri("https://www.villagenet.example/neue-gruppe-gruenden-via-dorffunk/"
                                                   + "?author-name=" + Uri.EscapeDataString(user.FullName)
                                                   + "&author-email=" + Uri.EscapeDataString(user.Email)
                                                   + "&environment=" + env));
                        },
                        CancelText = "Abbrechen",
                        CancelAction = () => Logger.Info("The request for a new group was cancelled"),
                    });
            }
        }
    }
}
