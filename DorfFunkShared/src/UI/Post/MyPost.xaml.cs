/*
 * Hosts the user's own area as a tab strip over three lists: own posts, participated posts and
 * private chats. The participated and private tabs are only added when their feature flags are
 * enabled. Tab positions are mapped to subpages through orderedPages. The view model's
 * CurrentSegment drives which list receives appear and disappear calls and which list is shown.
 * Detail requests from notifications or messages are resolved into a tab switch plus an
 * open-detail message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.Base.Model;
using RENLAVO.PlatformComponents.Settings;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Chat;
using DorfFunkShared.Services.Chat.Model;
using DorfFunkShared.UI.PagedFeedView;
using IO.Swagger.Model;
using Rg.Plugins.Popup.Pages;
using Xam.Plugin.TabView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedUI;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using RENLAVO.Xam.BaseUI.Extension;
using DorfFunkShared.Shared;
using DorfFunkShared.Shared.Service;
using DorfFunkShared.Shared.UI.Chat;
using DorfFunkShared.Shared.UI.Post;
using DorfFunkShared.Shared.UI.PostDetail;

namespace DorfFunkShared.UI.Post
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyPost : BaseContentPage
    {
        /// <summary>
        /// Maps tab position to subpage and always starts with MYPOST at index 0. The constructor
        /// appends entries in the same order it adds tabs, so index i here matches tab i.
        /// </summary>
        private readonly List<MyPostSubPage> orderedPages = new List<MyPostSubPage>
        {
            MyPostSubPage.MYPOST, // OrderedPages[0]
        };

        /// <summary>
        /// Static and consumed by OnAppearing, which opens it and then resets it to null. The
        /// message handler also nulls it, so a detail that is handled directly is not opened again
        /// on the next appearance.
        /// </summary>
        public static string StartupDetailPage { get; set; }

        private TabViewControl? tabView;

        private readonly IChatService _chatService;
        /// <summary>
        /// CurrentSegment is read both to notify the outgoing list and to pick the incoming one, so
        /// it must only change between those two calls.
        /// </summary>
        private MyPostViewModel viewModel = new MyPostViewModel();

        public MyPost()
        {
            InitializeComponent();
            BindingContext = viewModel;
            _chatService = IoC.Resolve<IChatService>(true);

            //Title
            if (FeatureManager.IsFeatureEnabled("DorfFunkFeatures.Participated") ||
                FeatureManager.IsFeatureEnabled("DorfFunkFeatures.Chat"))
            {
                Title = "Ich";
            }
            else
            {
                Title = "Meine Funks";
            }

            // The segmented control is hidden and the tab view takes its place, though
            // HandleSegmentedController still maps its selection the same way.
            SegControl.IsVisible = false;

            // Each tab's content is an empty, hidden StackLayout and ContentHeight is 0, so the
            // tab view acts as a header only. The real lists are separate controls toggled through
            // IsVisible.
            List<TabItem> pages = new List<TabItem>
            {
                new TabItem("Meine Funks", new StackLayout {IsVisible = false}), // OrderedPages[0]
            };

            if (FeatureManager.IsFeatureEnabled("DorfFunkFeatures.Participated"))
            {
                pages.Add(new TabItem("Mitgefunkt", new StackLayout {IsVisible = false}));
                // Added in step with the tab so positions stay aligned. For example, with
                // Participated off and Chat on, the tabs are [Meine Funks, Private Funks] and
                // orderedPages is [MYPOST, PRIVATEMESSAGE], so position 1 resolves to
                // PRIVATEMESSAGE.
                orderedPages.Add(MyPostSubPage.PARTICIPATED);
            }

            if (FeatureManager.IsFeatureEnabled("DorfFunkFeatures.Chat"))
            {
                pages.Add(new TabItem("Private Funks", new StackLayout {IsVisible = false}));
                orderedPages.Add(MyPostSubPage.PRIVATEMESSAGE);
            }

            tabView = new TabViewControl(pages)
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                HeaderBackgroundColor = (Color) Application.Current.Resources["ddNavigationBarColor"],
                HeaderSelectionUnderlineThickness = 1,
                HeaderSelectionUnderlineWidth = 300,
                HeaderTabTextColor = (Color) Application.Current.Resources["ddWhite"],
                ContentHeight = 0
            };

            tabView.PositionChanging += TabViewOnPositionChanging;

            TabContainer.Children.Add(tabView);

            MessagingCenter.Subscribe<NavigationMessagingCenterManager, string>(this,
                "openDetailPage_My", (sender, openDetail) =>
                {
                    // Marshalled to the main thread because it switches tabs and sends UI
                    // navigation messages.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        StartupDetailPage = null;
                        OpenDetailPageAsync(openDetail).ConfigureAwait(false);
                    });
                });
        }

        /// <summary>
        /// Positions outside orderedPages are ignored. The old list is notified before
        /// CurrentSegment changes, because TriggerOnDisappearOnCurrentPage reads the current value.
        /// </summary>
        private async void TabViewOnPositionChanging(object sender, PositionChangingEventArgs e)
        {
            //convert position into currentSegment, position == index (first tab has index 0, second tab has index1, etc.)
            if (e.NewPosition < orderedPages.Count())
            {
                MyPostSubPage currentSegment = orderedPages[e.NewPosition];

                TriggerOnDisappearOnCurrentPage();
                viewModel.CurrentSegment = currentSegment;
                await TriggerOnAppearOnCurrentPageAsync();
            }
        }

        private async void HandleSegmentedController(object? o, EventArgs e)
        {
            if (SegControl.SelectedSegment < orderedPages.Count())
            {
                MyPostSubPage currentSegment = orderedPages[SegControl.SelectedSegment];

                TriggerOnDisappearOnCurrentPage();
                viewModel.CurrentSegment = currentSegment;
                await TriggerOnAppearOnCurrentPageAsync();
            }
        }

        private void SwitchTab(MyPostSubPage page)
        {
            // FindIndex gives -1 when the subpage's feature is disabled and it was never added. In
            // that case the first tab, MYPOST, is used instead.
            int position = orderedPages.FindIndex(p => p == page);
            if (position == -1)
            {
                position = 0;
            }

            // Only positions the tab control. The segment change itself is done in the position
            // handlers above.
            tabView.SetPosition(position);
        }

        private void TriggerOnDisappearOnCurrentPage()
        {
            // A segment without a matching case causes no call.
            switch (viewModel.CurrentSegment)
            {
                case MyPostSubPage.PRIVATEMESSAGE:
                    PrivateMessageList.OnDisappearing();
                    break;

                case MyPostSubPage.PARTICIPATED:
                    ParticipatedList.OnDisappearing();
                    break;

                case MyPostSubPage.MYPOST:
                    MyFeedListView.OnDisappearing();
                    break;
            }
        }

        protected override async void OnAppearing()
        {
            using (PerformanceLogger.LogRegion("MyPost.OnAppearing"))
            {
                base.OnAppearing();
                // A pending startup detail takes precedence over switching to the private tab for
                // unread chats.
                if (StartupDetailPage != null)
                {
                    await OpenDetailPageAsync(StartupDetailPage).ConfigureAwait(true);
                    StartupDetailPage = null;
                }
                else if (_chatService.GetUnreadMessageCount() > 0)
                {
                    // Auf PMTab schalten wenn noch nicht gelesene Nachrichten, wird überschrieben, wenn von notification geöffnet wird.
                    SwitchTab(MyPostSubPage.PRIVATEMESSAGE);
                }
                
                // Runs after any tab switch above, so the list that is shown belongs to the final
                // segment.
                await TriggerOnAppearOnCurrentPageAsync().ConfigureAwait(true);

                // The tab strip is made visible only after the first appear pass.
                tabView.IsVisible = true;
            }
        }

        private async Task OpenDetailPageAsync(string identifier)
        {
            //Es kann sein, dass eine Benachrichtigung kommt bevor auf diese Page geswitcht werden konnte.
            // Daher:
            //Wenn DetailPage von einer Notification geöffnet wird, wird die Seite auf das MyPost geswitcht und der DetailPost geöffnet
            //Wenn schon im MyPostPage:
            //- Suche Post heraus und öffne Detail
            //- Wenn Post nicht im Feed gefunden wird, dann ist es ein PrivateFunk

            // Handling EnumMessages


            try
            {
                // The identifier is first tried as a subpage name. If the conversion throws, a
                // warning is logged and the identifier is then tried as a post, a comment and a
                // chat, in that order.
                MyPostSubPage openPage = identifier.ToEnum<MyPostSubPage>();
                SwitchTab(openPage);
            }
            catch (Exception e)
            {
                Logger.Warn($"[MyPost.OpenDetailPage] {identifier} is not a valid MyPostSubPage", e);
            }

            //Handling PostDetail
            ClientPost clientPost = PostService.Instance.GetClientPost(identifier);
            if (clientPost != null)
            {
                // Posts created by the signed-in person belong under MYPOST, and every other post
                // goes under PARTICIPATED.
                SwitchTab((clientPost?.Creator?.Id == PlatformComponentsSettings.PersonId ? MyPostSubPage.MYPOST : MyPostSubPage.PARTICIPATED));
                PostDetailNavigationMessagingCenterManager.Instance.SendOpenPostDetailMessage(identifier);
                return;
            }

            // Handle CommentDetail
            ClientComment? clientComment = CommentService.Instance.GetClientComment(identifier);
            if (clientComment != null)
            {
                SwitchTab(MyPostSubPage.PARTICIPATED);
                clientPost = PostService.Instance.GetClientPost(clientComment.PostId);
                // The comment's own identifier is sent, not its post's id.
                PostDetailNavigationMessagingCenterManager.Instance.SendOpenPostDetailMessage(identifier);
                return;
            }

            // Handle Chat
            ChatModel chatModel = await _chatService.GetChatAsync(identifier).ConfigureAwait(true);
            if (chatModel != null)
            {
                SwitchTab(MyPostSubPage.PRIVATEMESSAGE);
                PostDetailNavigationMessagingCenterManager.Instance.SendOpenChatByIdMessage(chatModel.Id);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Runs after the base call, so the visible list is notified that the page is leaving.
            TriggerOnDisappearOnCurrentPage();
        }

        private async Task TriggerOnAppearOnCurrentPageAsync()
        {
            // Only the list for the current segment gets its appearing call. The private message
            // list is the only one awaited.
            switch (viewModel.CurrentSegment)
            {
                case MyPostSubPage.MYPOST:
                    MyFeedListView.OnAppearing();
                    break;

                case MyPostSubPage.PRIVATEMESSAGE:
                    await PrivateMessageList.OnAppearingAsync();
                    break;

                case MyPostSubPage.PARTICIPATED:
                    ParticipatedList.OnAppearing();
                    break;
            }

            // Visibility is reapplied from the view model's flags on every call, whichever segment
            // matched.
            PrivateMessageList.IsVisible = viewModel.PrivateMessageListIsVisible;
            ParticipatedList.IsVisible = viewModel.ParticipatedListIsVisible;
            MyFeedListView.IsVisible = viewModel.MyFeedListViewIsVisible;
        }

        private async void OnAddFeedButtonClicked(object sender, EventArgs e)
        {
            // The nameof key and two-second window collapse repeated taps into one run.
            Debouncer.Debounce(nameof(OnAddFeedButtonClicked), async () =>
            {
                // A user without a PersonId is sent to login instead of post creation.
                if (PlatformComponentsSettings.PersonId != null)
                {
                    // When the verification check returns false, no editor is opened.
                    if (!await ContentCreationRestrictionService.Instance.CheckVerificationAsync(Navigation))
                    {
                        return;
                    }
                    // With PostTypeSelection enabled the editor starts without a preset type.
                    // Otherwise it is fixed to GOSSIP.
                    CreateOrEditPostPage page = FeatureManager.IsFeatureEnabled("DorfFunkFeatures.PostTypeSelection")
                        ? new CreateOrEditPostPage()
                        : new CreateOrEditPostPage(ClientPost.PostTypeEnum.GOSSIP);
                    await Navigation.PushPopupAsync(page);
                }
                else
                {
                    AuthManager.Instance.TriggerLogin();
                }
            }, TimeSpan.FromSeconds(2));
        }
    }
}
