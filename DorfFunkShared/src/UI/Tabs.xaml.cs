/*
 * Runs the main tab bar: the constructor adds the given pages as tabs, styles their badges and
 * subscribes to MessagingCenter messages, push events and service events for the lifetime of the
 * instance. Most handlers are debounced and moved onto the main thread before they navigate, push
 * popups or show alerts on this page's navigation stack. Opening a post checks home-area and group
 * access first and may show a delete or join action sheet instead of the detail page. Tab badges
 * for chats, feed and groups are refreshed from the chat service and the feed badge service.
 * OnAppearing and OnDisappearing toggle the flag that tab clicks depend on and add or remove the
 * unread-message handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BaseComponents;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using de.bravavex.vellania.dd.SharedComponents.Push.Event;
using de.bravavex.vellania.dd.SharedComponents.Util;
using de.bravavex.vellania.dd.SharedUI;
using de.bravavex.vellania.dd.SharedUI.Authentication;
using de.bravavex.vellania.dd.SharedUI.More;
using de.bravavex.vellania.dd.SharedUI.Renderer;
using de.bravavex.vellania.dd.SharedUI.Util.Media;
using RENLAVO.PlatformComponents.RestEventQueueing;
using SharedUI.More.Legal;
using RENLAVO.PlatformComponents.Service.Common.Model;
using RENLAVO.Xam.BaseUI.Extension;
using DorfFunkShared.Push;
using DorfFunkShared.Push.Event;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Chat;
using DorfFunkShared.Services.Chat.Model;
using static DorfFunkShared.Services.ErrorService;
using DorfFunkShared.Services.Group;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Shared;
using DorfFunkShared.Shared.Push.Event;
using DorfFunkShared.Shared.Service;
using DorfFunkShared.Shared.UI.Chat;
using DorfFunkShared.Shared.UI.Conveniences;
using DorfFunkShared.Shared.UI.Groups;
using DorfFunkShared.Shared.UI.Location;
using DorfFunkShared.Shared.UI.Organizations;
using DorfFunkShared.Shared.UI.PostDetail;
using DorfFunkShared.Shared.UI.PostSearch;
using DorfFunkShared.Shared.UI.Verification;
using DorfFunkShared.Shared.Util;
using DorfFunkShared.UI.Chat;
using DorfFunkShared.UI.Gossip;
using DorfFunkShared.UI.Notification;
using DorfFunkShared.UI.Post;
using DorfFunkShared.UI.ScrollFilterBar;
using DorfFunkShared.Util;
using IO.Swagger.Model;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PlatformComponents = RENLAVO.PlatformComponents;
using MediaItemSizeSwagger = IO.Swagger.Model.MediaItemSize;

#pragma warning disable RECS0110 // Remove 'as' by testing variable properly for null

namespace DorfFunkShared.UI
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Tabs : ExtendedTabbedPage
    {
        /// <summary>
        /// Tab name applied once on the next OnAppearing and then cleared. It must be one of the
        /// names ChangePage handles, such as "Feed", "My" or "More", or it is only logged as
        /// unknown.
        /// </summary>
        public static string StartupPage;
        /// <summary>
        /// Payload for TabClickedWhileShown: the type and title of the page that was on top of the
        /// tab's navigation stack when that tab was last clicked.
        /// </summary>
        public class TabClickedWhileShownEventArgs : EventArgs
        {
            public Type TabType { get; set; }
            public string TabTitle { get; set; }

        }
        /// <summary>
        /// Count of network operations still running, kept by the show and hide messages below. The
        /// busy indicator stays on while it is positive. For example, two shows and one hide leave
        /// 1, so IsBusy stays true until a second hide brings it to 0.
        /// </summary>
        private int networkActivities = 0;
        /// <summary>
        /// True only between OnAppearing and OnDisappearing. TabClickedHandler ignores clicks while
        /// it is false.
        /// </summary>
        private bool hasAppeared = false;
        /// <summary>
        /// When set, legal-text acceptance events are dropped and the legal texts popup is not
        /// shown.
        /// </summary>
        public static bool IgnoreLegalText = false;
        /// <summary>
        /// Raised by TabClickedHandler when the tab that was already recorded as shown is clicked
        /// again.
        /// </summary>
        public static EventHandler<TabClickedWhileShownEventArgs> TabClickedWhileShown;

        /// <summary>
        /// These labels are both shown in the action sheet and matched by the switch in
        /// DisplayPostNotAccessibleActionSheet, so changing a text changes both at once. They are
        /// const so they can be used as case labels.
        /// </summary>
        private const string deleteAction = "Funk löschen";
        private const string groupRequestAction = "Gruppenbeitritt anfragen";

        private const string deleteCommentsAction = "Kommentare löschen";

        private const string abortAction = "Abbrechen";

        /// <summary>
        /// Static sizes recomputed by AdjustSize each time the page appears. Size-dependent layout
        /// can read them from elsewhere without a reference to this page.
        /// </summary>
        public static double tabsWidth { get; private set; }
        public static double tabsHeight { get; private set; }

        /// <summary>
        /// Resolved once in the constructor. It supplies unread counts and the chat and message
        /// lookups used when a push arrives.
        /// </summary>
        private readonly IChatService _chatService;
        /// <summary>
        /// Records the page that was on top of the selected tab at the last click. The next click
        /// compares against it to detect a repeated click on the same tab.
        /// </summary>
        private Type LastTabType;
        private string LastTabTitle;
        /// <summary>
        /// Suppresses the feed badge number while the feed tab is selected. A new feed badge update
        /// clears it, and UpdateFeedBadge sets it again if the feed tab is still current.
        /// </summary>
        private bool feedBadgeHidden;
        /// <summary>
        /// Appended to debounce keys so that two Tabs instances never share a debounce slot for the
        /// same navigation target.
        /// </summary>
        private readonly string instanceId = Guid.NewGuid().ToString();
        /// <summary>
        /// Applies bar colors from the application resources, adds each page as a tab and then
        /// wires up every message and event handler. The pages appear in list order, and the first
        /// page is the tab that OnBackButtonPressed returns to.
        /// </summary>
        public Tabs(List<Page> pages)
        {
            this._chatService = IoC.Resolve<IChatService>(true);
            BarTextColor = ((Color)Xamarin.Forms.Application.Current.Resources["ddWhite"]);
            BarBackgroundColor = ((Color)Xamarin.Forms.Application.Current.Resources["ddMainTabBarColor"]);
            SelectedTabColor = ((Color)Xamarin.Forms.Application.Current.Resources["ddWhite"]);
            UnselectedTabColor = ((Color)Xamarin.Forms.Application.Current.Resources["ddWhite75"]);
            foreach (Page page in pages)
            {
                // The automation id is the page title plus a fixed suffix, so UI automation can
                // locate each tab by its title.
                page.AutomationId = page.Title + "BottomBarID";
                Children.Add(page);

                NavigationPage navigationPage = page as NavigationPage;
                if (navigationPage != null)
                {
                    // Badge styling is set only for tabs whose navigation page currently shows
                    // MyPost, FilterBarPage or GroupsPage. The empty text keeps the badge hidden
                    // until an Update*Badge call writes a number.
                    if (navigationPage.CurrentPage is MyPost || navigationPage.CurrentPage is FilterBarPage || navigationPage.CurrentPage is GroupsPage) 
                    {
                        Plugin.Badge.Abstractions.TabBadge.SetBadgeTextColor(page, ((Color)Xamarin.Forms.Application.Current.Resources["ddWhite"]));
                        Plugin.Badge.Abstractions.TabBadge.SetBadgeColor(page, ((Color)Xamarin.Forms.Application.Current.Resources["ddBadgeBackgroundColor"]));
                        Plugin.Badge.Abstractions.TabBadge.SetBadgePosition(page, Plugin.Badge.Abstractions.BadgePosition.Left);
                        Plugin.Badge.Abstractions.TabBadge.SetBadgeText(page, string.Empty);
                    }
                }
            }
            PlatformComponents.Authentication.AuthManager.Instance.ReloginNeeded += TriggerLogin;
            DorfFunkShared.Droid.SharedAndroidAppStateHandler.Instance.AppResumedEvent += OnAppResume;
            // The "changePage" message carries a tab name for ChangePage. All popups are popped
            // first so the switched tab is not left behind an open popup. A failure there is only
            // logged, and the tab still changes.
            MessagingCenter.Subscribe<NavigationMessagingCenterManager, string>(this, "changePage", (sender, changePage) =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        //// Removing an open login or  notification popup page
                        await Navigation.PopAllPopupAsync().ConfigureAwait(true);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex.Message, ex);
                    }
                    ChangePage(changePage);
                });
            });
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);

            InitPostDetailNavigationMessagingCenterManager();

            // Increments the counter on the thread that sent the message. Only the IsBusy change
            // is moved to the main thread.
            MessagingCenter.Subscribe<NetworkActivityMessagingCenterManager>(this, "ShowNetworkActivityIndicator", (sender) =>
            {
                Logger.Trace("[NetworkActivityMessagingCenterManager.ShowNetworkActivityIndicator] current Network counter: " + networkActivities + "; increasing by 1");
                networkActivities++;
                // The indicator is turned on only while the counter is positive after the
                // increment.
                if (networkActivities > 0)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        IsBusy = true;
                    });
                }
            });
            MessagingCenter.Subscribe<NetworkActivityMessagingCenterManager>(this, "HideNetworkActivityIndicator", (sender) =>
            {
                Logger.Trace("[NetworkActivityMessagingCenterManager.HideNetworkActivityIndicator] current Network counter: " + networkActivities + "; decreasing by 1");
                networkActivities--;
                // The indicator goes off once the counter drops below 1, that is, when every shown
                // activity has been matched by a hide.
                if (networkActivities < 1)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        IsBusy = false;
                    });
                }
            });

            // Legal, push, feed-badge, error and alert events from singleton services are routed
            // to this page's handlers so they can show UI on it.
            RENLAVO.PlatformComponents.Service.Legal.LegalService.Instance.LegalTextsHaveToBeAcceptedEventHandler += LegalTextsHaveToBeAcceptedEventHandler;

            CrossPlatformPushManager.Instance.ChatMessageReceived += OnChatMessageReceived;
            CrossPlatformPushManager.Instance.ChatMessageRead += OnChatRead;

            CrossPlatformPushManager.Instance.EmailVerified += OnEmailVerified;

            FeedBadgeService.Instance.FeedBadgeUpdatedEvent += OnFeedBadgeUpdatedEvent;
            FeedBadgeService.Instance.GroupBadgeUpdatedEvent += OnGroupBadgeUpdatedEvent;
            // Fills the group badge cache on a thread pool thread without waiting for it, so the
            // constructor does not block on it.
            Task.Run(FeedBadgeService.Instance.RefreshGroupBadgeCache).RunDetached();

            TabClicked += TabClickedHandler;

            ErrorService.Instance.ErrorEventHandler += HandleErrorEvent;
            DisplayAlertManager.Instance.DisplayAlertEventHandler += OnDisplayAlert;
        }

        /// <summary>
        /// Subscribes to the navigation messages for post details, chats, conveniences,
        /// organizations and post search. Each handler is debounced for one second under a key
        /// built from the target id and instanceId, and it navigates on the main thread. Where a
        /// page for the same target is already on the stack, it is removed before the new one is
        /// pushed, so the target ends up on top exactly once.
        /// </summary>
        private void InitPostDetailNavigationMessagingCenterManager()
        {
            MessagingCenter.Subscribe<PostDetailNavigationMessagingCenterManager, string>(this, "OpenPostDetails", (sender, postId) =>
            {
                OpenPostDetailPage(sender, postId);
            });
            MessagingCenter.Subscribe<PostDetailNavigationMessagingCenterManager, string>(this, "OpenChatById", (sender, chatId) =>
            {
                Debouncer.Debounce("OpenChatById_" + chatId + "_" + instanceId, () =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // Pages whose ChatId is null never match, because the null-conditional
                        // result falls back to false.
                        Page chatPage = Navigation.NavigationStack.FirstOrDefault(p => p is ChatPage chatPage ? chatPage.ChatId?.Equals(chatId) ?? false : false);

                        if (chatPage != null)
                        {
                            try
                            {
                                // A failed removal is only logged, and the new chat page is still
                                // pushed after it.
                                Navigation.RemovePage(chatPage);
                            }
                            catch (Exception e)
                            {
                                Logger.Error(e.Message, e);
                            }
                        }

                        await Navigation.PushAsync(new ChatPage(chatId)).ConfigureAwait(true);
                    });
                }, TimeSpan.FromSeconds(1));
            });
            MessagingCenter.Subscribe<PostDetailNavigationMessagingCenterManager, string>(this, "OpenChatForPost", (sender, postId) =>
            {
                Debouncer.Debounce("OpenChatForPost_" + postId + "_" + instanceId, () =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // Only the cached post is used here. If the post is not cached, no chat
                        // opens, unlike OpenPostDetails, which fetches a missing post.
                        ClientPost post = PostService.Instance.GetClientPost(postId);
                        if (post == null)
                        {
                            return;
                        }

                        // An existing chat is matched by the post ID, so at most one chat page per
                        // post stays on the stack.
                        Page chatPage = Navigation.NavigationStack.FirstOrDefault(p => p is ChatPage chatPage ? chatPage.PostId?.Equals(post?.ID) ?? false : false);

                        if (chatPage != null)
                        {
                            try
                            {
                                Navigation.RemovePage(chatPage);
                            }
                            catch (Exception e)
                            {
                                Logger.Error(e.Message, e);
                            }
                        }

                        await Navigation.PushAsync(new ChatPage(post)).ConfigureAwait(true);
                    });
                }, TimeSpan.FromSeconds(1));
            });
            MessagingCenter.Subscribe<PostDetailNavigationMessagingCenterManager, string>(this, "OpenChatForComment", (sender, commentId) =>
            {
                Debouncer.Debounce("OpenChatForComment_" + commentId + "_" + instanceId, () =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // A comment missing from the cache ends the handler without navigating.
                        ClientComment comment = CommentService.Instance.GetClientComment(commentId);
                        if (comment == null)
                        {
                            return;
                        }

                        // An existing chat is matched by comment id, and the page for the same
                        // comment is replaced by the new one.
                        Page chatPage = Navigation.NavigationStack.FirstOrDefault(p => p is ChatPage chatPage ? chatPage.CommentId?.Equals(commentId) ?? false : false);

                        if (chatPage != null)
                        {
                            try
                            {
                                Navigation.RemovePage(chatPage);
                            }
                            catch (Exception e)
                            {
                                Logger.Error(e.Message, e);
                            }
                        }

                        await Navigation.PushAsync(new ChatPage(comment)).ConfigureAwait(true);
                    });
                }, TimeSpan.FromSeconds(1));
            });
            MessagingCenter.Subscribe<PostDetailNavigationMessagingCenterManager, DorfFunkShared.Services.Convenience.Model.ConvenienceModel>(this, "OpenConvenience", (sender, convenienceModel) =>
            {
                // Null models are dropped before the debounce, so they never take a debounce slot.
                if (convenienceModel == null)
                {
                    return;
                }

                Debouncer.Debounce("OpenConvenience_" + convenienceModel?.Id + "_" + instanceId, () =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await Navigation.PushAsync(new ConvenienceDetailPage(convenienceModel)).ConfigureAwait(true);
                    });
                }, TimeSpan.FromSeconds(1));
            });
            MessagingCenter.Subscribe<PostDetailNavigationMessagingCenterManager, DorfFunkShared.Services.Organization.Model.OrganizationModel>(this, "OpenOrganization", (sender, organizationModel) =>
            {
                if (organizationModel == null)
                {
                    return;
                }

                // The key uses the same "OpenConvenience_" prefix as the convenience handler, so a
                // convenience and an organization with equal Id share one debounce slot within a
                // second.
                Debouncer.Debounce("OpenConvenience_" + organizationModel?.Id + "_" + instanceId, () =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await Navigation.PushAsync(new OrganizationDetailPage(organizationModel)).ConfigureAwait(true);
                    });
                }, TimeSpan.FromSeconds(1));
            });
            MessagingCenter.Subscribe<PostDetailNavigationMessagingCenterManager>(this, "OpenPostSearch", (sender) =>
            {
                Debouncer.Debounce("OpenPostSearch_" + instanceId, () =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // Any search page anywhere on the stack is removed, so only one search
                        // page exists after the push.
                        Page postSearchPage = Navigation.NavigationStack.FirstOrDefault(p => p is PostSearchContentPage);

                        if (postSearchPage != null)
                        {
                            try
                            {
                                Navigation.RemovePage(postSearchPage);
                            }
                            catch (Exception e)
                            {
                                Logger.Error(e.Message, e);
                            }
                        }

                        await Navigation.PushAsync(new PostSearchContentPage()).ConfigureAwait(true);
                    });
                }, TimeSpan.FromSeconds(1));
            });
        }

        /// <summary>
        /// Opens a post by id. It uses the cache first and fetches the post once if it is missing.
        /// It removes any detail page already shown for this post. It then checks access in order:
        /// first the home area, then group membership. A denied post leads to an action sheet
        /// offering deletion or a join request. A post that passes the group check gets a fresh
        /// PostDetailPage.
        /// </summary>
        private async void OpenPostDetailPage(PostDetailNavigationMessagingCenterManager sender, string postId)
        {
            ClientPost post = PostService.Instance.GetClientPost(postId);
            if (post == null)
            {
                // could happen asynchronously through extra LoadPostDetailCommand
                await PostService.Instance.FetchClientPostAsync(postId).ConfigureAwait(true);
                // The fetch result is not used directly, so the post is read again from the cache.
                // If it is still missing, nothing opens.
                post = PostService.Instance.GetClientPost(postId);
            }
            if (post == null)
            {
                return;
            }

            Page postPage = Navigation.NavigationStack.FirstOrDefault(p => (p is PostDetailPage postDetailPage && postDetailPage.PostId.Equals(postId)));

            // The old detail page is removed before the access checks, so it is gone even when
            // access is then denied.
            if (postPage != null)
            {
                try
                {
                    Navigation.RemovePage(postPage);
                }
                catch (Exception e)
                {
                    Logger.Error(e.Message, e);
                }
            }

            // Compares the logged-in person id with the post creator's id. The result picks the
            // wording and whether post deletion or comment deletion is offered.
            bool ownPerson = PlatformComponents.Settings.PlatformComponentsSettings.PersonId == post.Creator?.Id;
            // Only the possessive word changes. For an own post the prefix ends in "Dein Funk",
            // and for someone else's post it ends in "Der Funk".
            string noAccessMessagePrefix = "Hoppla, keine Zugriffsrechte! " + (ownPerson ? "Dein" : "Der") + " Funk";

            //// Wrong Home Area should be the first check
            if (post.HiddenForOtherHomeAreas && post.GeoAreaId != PlatformComponents.Settings.PlatformComponentsSettings.HomeGeoAreaId)
            {
                // When the area name is unknown, a generic phrase takes its place so the sentence
                // still reads correctly.
                string name = PlatformComponents.Service.GeoArea.GeoAreaService.Instance.GetNameOfGeoArea(post.GeoAreaId) ?? "deren Heimatgemeinde";
                string text = noAccessMessagePrefix + " ist exklusiv für Personen aus " + name + " zugänglich.";

                // The creator is offered deletion of the post, everyone else deletion of their own
                // comments, each followed by the abort option.
                List<string> actionsActionSheet = new List<string>();

                if (ownPerson)
                {
                    text += " Bei Bedarf kannst du deinen Funk jedoch löschen.";

                    actionsActionSheet.Add(deleteAction);
                    actionsActionSheet.Add(abortAction);
                }
                else
                {
                    text += " Bei Bedarf kannst du deine Kommentare zu diesem Funk jedoch löschen.";

                    actionsActionSheet.Add(deleteCommentsAction);
                    actionsActionSheet.Add(abortAction);
                }

                // This debounce key contains neither the post id nor instanceId, so within one
                // second only one not-accessible sheet is scheduled, whichever post triggered it.
                Debouncer.Debounce("Tabs.DisplayPostNotAccessibleActionSheet",
                    () =>
                    {
                        DeviceUtils.InvokeOnMainThreadAsync(async () =>
                        {
                            await DisplayPostNotAccessibleActionSheet(postId, text, actionsActionSheet).ConfigureAwait(true);
                        });
                    },
                    TimeSpan.FromSeconds(1));
            }
            //// second check: for restricted posts (not public accessible) in groups
            else if (post.Gossip?.GroupId != null)
            {
                IGroupService groupService = IoC.Resolve<IGroupService>(true);

                GroupModel group = groupService.GetGroup(post.Gossip.GroupId);
                // Access is denied for an unknown group or for a status of NotMember, Rejected or
                // Pending, and then only if the group is not public. A null group counts as not
                // public because the check is `!= true`.
                if (group == null || group?.MembershipStatus == MembershipStatus.NotMember || group?.MembershipStatus == MembershipStatus.Rejected || group?.MembershipStatus == MembershipStatus.Pending)
                {
                    if (group?.IsPublicAccessible != true)
                    {
                        string text = noAccessMessagePrefix + " ist nur für Mitglieder der Gruppe zugänglich.";

                        List<string> actionsActionSheet = new List<string>();

                        // The join-request action is offered for NotMember and Pending. For
                        // Pending, picking it later shows an "already sent" alert instead of the
                        // form. Rejected members and unknown groups get no request option.
                        if (group?.MembershipStatus == MembershipStatus.NotMember || group?.MembershipStatus == MembershipStatus.Pending)
                        {
                            actionsActionSheet.Add(groupRequestAction);
                        }

                        string requestText = " Du kannst den Gruppenbeitritt anfragen" + (ownPerson ? " oder bei Bedarf deinen Funk löschen." : " oder bei Bedarf deine Kommentare zu diesem Funk löschen.");

                        string deleteText = (ownPerson ? " Bei Bedarf kannst du deinen Funk jedoch löschen." : " Bei Bedarf kannst du deine Kommentare zu diesem Funk jedoch löschen.");

                        // Only NotMember gets the sentence that suggests a join request. Pending,
                        // Rejected and an unknown group get the delete-only sentence.
                        text += group?.MembershipStatus == MembershipStatus.NotMember ? requestText : deleteText;

                        if (ownPerson)
                        {
                            actionsActionSheet.Add(deleteAction);
                            actionsActionSheet.Add(abortAction);
                        }
                        else
                        {
                            actionsActionSheet.Add(deleteCommentsAction);
                            actionsActionSheet.Add(abortAction);
                        }

                        Debouncer.Debounce("Tabs.DisplayPostNotAccessibleActionSheet",
                            () =>
                            {
                                DeviceUtils.InvokeOnMainThreadAsync(async () =>
                                {
                                    await DisplayPostNotAccessibleActionSheet(postId, text, actionsActionSheet, group).ConfigureAwait(true);
                                });
                            },
                            TimeSpan.FromSeconds(1));
                        // Returning here keeps the detail page from being pushed after the group
                        // sheet is scheduled.
                        return;
                    }
                }
            }

            // The view model is built from the post resolved above before the debounced push.
            PostDetailPageViewModel viewModel = new PostDetailPageViewModel(post);
            // Keyed per post and per instance, so repeated open messages for the same post within
            // one second push the page at most once.
            Debouncer.Debounce("Tabs.OpenPostDetailPage" + post?.ID + "_" + instanceId,
                () =>
                {
                    DeviceUtils.InvokeOnMainThreadAsync(async () =>
                    {
                        await Navigation.PushAsync(new PostDetailPage(viewModel)).ConfigureAwait(true);
                    });
                },
                TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// Shows the platform's extended action sheet with the given labels and acts on the label
        /// returned. Abort, dismissal or any unmatched result falls through the switch and does
        /// nothing. Each deletion is confirmed first, then queued on the EventQueue, and then
        /// acknowledged with an alert once QueueEventAsync completes.
        /// </summary>
        private async Task DisplayPostNotAccessibleActionSheet(string postId, string actionSheetText, List<string> actions, GroupModel group = null)
        {
            string action = await DependencyService.Get<IExtendedActionSheet>().DisplayExtendedActionSheetAsync(actionSheetText, null, null, actions.ToArray()).ConfigureAwait(true);

            switch (action)
            {
                case groupRequestAction:
                    // A pending membership only gets an information alert. A known group in any
                    // other status opens the join form as a popup. A null group does nothing.
                    if (group?.MembershipStatus == MembershipStatus.Pending)
                    {
                        await DisplayAlert("Anfrage bereits verschickt", "Deine Anfrage wurde bereits an die Gruppenadmins geschickt. Nun nur noch ein klein wenig Geduld...", "Alles klar").ConfigureAwait(true);
                    }
                    else if (group != null)
                    {
                        await Navigation.PushPopupAsync(new JoinGroupFormModal(group), true).ConfigureAwait(true);
                    }
                    break;
                case deleteAction:
                    if (await DisplayAlert("Funk löschen?", "Dein Funk wird unwiderruflich gelöscht.", "Löschen", abortAction).ConfigureAwait(true))
                    {
                        // Deletion goes through the event queue by post id instead of a direct
                        // service call.
                        await EventQueue.Instance.QueueEventAsync(new ClientPostDeleteRequest() { PostId = postId }).ConfigureAwait(true);
                        await DisplayAlert("Funk gelöscht!", "Dein Funk wurde gelöscht.", "Alles klar").ConfigureAwait(true);
                    }
                    break;
                case deleteCommentsAction:
                    if (await DisplayAlert("Kommentare löschen?", "Deine Kommentare zu diesem Funk werden unwiderruflich gelöscht.", "Löschen", abortAction).ConfigureAwait(true))
                    {
                        // Removes all of the user's comments on this post with a single queued
                        // request.
                        await EventQueue.Instance.QueueEventAsync(new ClientCommentDeleteAllForPostRequest(postId)).ConfigureAwait(true);
                        await DisplayAlert("Kommentare gelöscht!", "Deine Kommentare zu diesem Funk wurden gelöscht.", "Alles klar").ConfigureAwait(true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows alerts raised through DisplayAlertManager on this page. Using one fixed debounce
        /// key means a burst of alerts within one second is debounced together instead of stacking
        /// dialogs.
        /// </summary>
        private void OnDisplayAlert(object sender, DisplayAlertEvent e)
        {
            Debouncer.Debounce("Tabs.OnDisplayAlert", () =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlert(e.Title, e.Text, e.AcceptText);
                });
            }, TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// Forwards app resume only when the selected tab's top page is the feed page. Other tabs
        /// and pushed pages are not notified.
        /// </summary>
        private void OnAppResume(object sender, EventArgs e)
        {
            using (PerformanceLogger.LogRegion(nameof(Tabs) + "." + nameof(OnAppResume)))
            {
                if (CurrentPage is NavigationPage navigationPage)
                {
                    if (navigationPage.CurrentPage is FilterBarPage filterBarPage)
                    {
                        filterBarPage.OnAppResume();
                    }
                }
            }
        }

        /// <summary>
        /// Shows the updated legal texts popup when the legal service reports texts to accept,
        /// unless IgnoreLegalText is set. The popup stack is checked on the main thread, so
        /// repeated events never stack a second copy of the popup.
        /// </summary>
        private void LegalTextsHaveToBeAcceptedEventHandler(object sender, EventArgs e)
        {
            if (IgnoreLegalText)
            {
                return;
            }
            Debouncer.Debounce("UpdatedLegalTextsPopupPage", () =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    IEnumerable<PopupPage> updatedLegalTextsPopupPage = Navigation.PopupStack().Where(p => p is UpdatedLegalTextsPopupPage);
                    if (updatedLegalTextsPopupPage.Count() == 0)
                    {
                        UpdatedLegalTextsPopupPage page = new UpdatedLegalTextsPopupPage();
                        await Navigation.PushPopupAsync(page, true);
                    }
                });
            }, TimeSpan.FromSeconds(2));
        }

        /// <summary>
        /// Switches the selected tab by name. Feed, My and More are found by the root page type of
        /// each tab's navigation page. The call does nothing without tabs or when no tab matches,
        /// and unknown names are logged. The email-verification name switches to the feed first and
        /// then shows the success popup.
        /// </summary>
        private void ChangePage(string changePage)
        {
            if (Children.Count > 0)
            {
                switch (changePage)
                {
                    case "Feed":
                        {
                            // Matching by RootPage finds the tab even when other pages are pushed
                            // on top of the feed.
                            Page filterBarPage = Children.FirstOrDefault(p => (p is NavigationPage navigationPage && navigationPage.RootPage is FilterBarPage));
                            if (filterBarPage != null)
                            {
                                Logger.AlwaysInfo("Changing Tab to to FilterBarPage");
                                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Changing Tab to to FilterBarPage");
                                CurrentPage = filterBarPage;
                            }
                        }
                        break;
                    case "My":
                        {
                            Page myPage = Children.FirstOrDefault(p => (p is NavigationPage navigationPage && navigationPage.RootPage is MyPost));
                            if (myPage != null)
                            {
                                Logger.AlwaysInfo("Changing Tab to to MyPost");
                                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Changing Tab to to MyPost");
                                CurrentPage = myPage;
                            }
                        }
                        break;
                    case "More":
                        {
                            Page morePage = Children.FirstOrDefault(p => (p is NavigationPage navigationPage && navigationPage.RootPage is MoreTableViewContentPage));
                            if (morePage != null)
                            {
                                Logger.AlwaysInfo("Changing Tab to to MoreTableViewContentPage");
                                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Changing Tab to to MoreTableViewContentPage");
                                CurrentPage = morePage;
                            }
                        }
                        break;
                    case "EmailVerificationSuccessfulPopupPage":
                        // Recursive call that selects the feed tab before the popup is scheduled.
                        ChangePage("Feed");
                        // Shares the debounce key with OnEmailVerified, so a push event and this
                        // navigation within two seconds use one slot for the success popup. The
                        // popup is skipped while the app is in the background.
                        Debouncer.Debounce(nameof(OnEmailVerified),
                            () =>
                            {
                                if (!DFSharedAppHelper.AppInBackground)
                                {
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        await Navigation.PushPopupAsync(new EmailVerificationSuccessfulPopupPage(), true).ConfigureAwait(true);
                                    });
                                }
                            },
                            TimeSpan.FromSeconds(2));
                        break;
                    default:
                        Logger.Warn("Unknown ChangePage parameter: " + changePage);
                        break;
                }
            }
        }

        /// <summary>
        /// Sets hasAppeared, recomputes the static tab sizes and applies a pending StartupPage
        /// once. It then starts three background jobs: a location refresh, a version check and
        /// badge initialisation.
        /// </summary>
        protected override void OnAppearing()
        {
            using (PerformanceLogger.LogRegion(nameof(Tabs) + "." + nameof(OnAppearing)))
            {
                base.OnAppearing();
                hasAppeared = true;
                AdjustSize();
                if (StartupPage != null)
                {
                    ChangePage(StartupPage);
                    StartupPage = null;
                }

                // The location is refreshed only if the permission is already granted. No
                // permission prompt is shown from here.
                Task.Run(async () =>
                {
                    // Check Permission
                    if (await CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Location) == Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                    {
                        await CurrentLocationService.Instance.RefreshLocationCachedAsync(false).ConfigureAwait(true);
                    }
                });
                // CheckVersion has its own ten-minute debounce, so appearing often does not repeat
                // the version request.
                Task.Run(CheckVersion);
                // Paired with the removal in OnDisappearing, so exactly one unread-count handler
                // is attached while the page is visible.
                _chatService.OnUnreadMessagesChanged += OnUnreadMessagesChanged;
                // InitBadges runs off the main thread. Each Update*Badge method moves its tab
                // change back onto the main thread.
                Task.Run(() => { InitBadges(); });
            }
        }

        protected override void OnDisappearing()
        {
            // Detaching here stops unread-count changes from updating badges while the page is
            // hidden. Clearing hasAppeared makes tab clicks be ignored.
            _chatService.OnUnreadMessagesChanged -= OnUnreadMessagesChanged;
            base.OnDisappearing();
            hasAppeared = false;
        }

        /// <summary>
        /// Shows errors from ErrorService as alerts. With OkText the alert has two buttons, and the
        /// choice is passed to DecideAction. Without OkText a single CancelText button is shown,
        /// and the cancel action is always chosen. DecideAction may return null, in which case
        /// nothing is invoked.
        /// </summary>
        private void HandleErrorEvent(object sender, ErrorEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            Logger.Trace("[Tabs.HandleErrorEvent] start handling error event");
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Both ShowMessage and a non-null Message are needed. Otherwise the event is only
                // traced.
                if (e.ShowMessage && e.Message != null)
                {
                    // A missing title falls back to a generic error title.
                    string title = e.Title ?? "Fehler";
                    if (e.OkText != null)
                    {
                        bool result = await DisplayAlert(title, e.Message, e.OkText, e.CancelText);
                        Logger.Trace("[Tabs.HandleErrorEvent] invoking " + (result ? "Ok" : "Cancel") + "Action");
                        ErrorService.Instance.DecideAction(e, result)?.Invoke();
                    }
                    else
                    {
                        await DisplayAlert(title, e.Message, e.CancelText);
                        Logger.Trace("[Tabs.HandleErrorEvent] invoking CancelAction (default)");
                        ErrorService.Instance.DecideAction(e, false)?.Invoke();
                    }
                }
                else
                {
                    Logger.Trace("[Tabs.HandleErrorEvent] no message should be shown");
                }
            });
        }

        /// <summary>
        /// Reacts to a relogin request only when the user is not logged in. It pushes a login page
        /// under a one-second debounce. When the login flow finishes, the page raises the login
        /// event and pops back to the root page.
        /// </summary>
        private void TriggerLogin(object sender, EventArgs e)
        {
            if (!PlatformComponents.Authentication.AuthManager.Instance.IsLoggedIn)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Debouncer.DebounceAsync("OpenLoginPage", async () =>
                    {
                        Page loginPage = GetLoginPage(() =>
                        {
                            PlatformComponents.Authentication.AuthManager.Instance.TriggerLoginEvent();
                            // The pop is not awaited, so the callback returns before the
                            // navigation ends.
                            Navigation.PopToRootAsync(true);
                        });
                        await Navigation.PushAsync(loginPage, true);
                    }, TimeSpan.FromSeconds(1));
                });
            }
        }

        /// <summary>
        /// Builds the login page around the callback that runs when the authentication flow ends.
        /// </summary>
        private Page GetLoginPage(Action authenticationFlowFinishedAction)
        {
            return new LoginContentPage(authenticationFlowFinishedAction);
        }

        /// <summary>
        /// Pushes the location request page modally, wrapped in a NavigationPage so it gets a
        /// styled navigation bar. Calls within three seconds are debounced.
        /// </summary>
        private async Task OpenLocationRequestModalAsync()
        {
            await Debouncer.DebounceAsync("OpenLocationRequestModalAsync", async () =>
            {
                LocationRequestContentPage locationRequestContentPage = new LocationRequestContentPage();
                await Navigation.PushModalAsync(new NavigationPage(locationRequestContentPage)
                {
                    BarTextColor = (Color)Xamarin.Forms.Application.Current.Resources["ddNavigationBarButtonTextColor"]
                });
            }, TimeSpan.FromSeconds(3));
        }

        /// <summary>
        /// Derives tabsWidth and tabsHeight from this page's size. Portrait 400x800 gives 200 and
        /// about 533.3, and landscape 800x400 gives 400 and 340. A square size matches neither
        /// branch and leaves the values unchanged.
        /// </summary>
        private void AdjustSize()
        {
            if ((Width >= 0) && (Height >= 0))
            {
                //// Portrait
                if (Width < Height)
                {
                    tabsWidth = Width / 2d;
                    tabsHeight = (Height / 3d) * 2;
                }
                //// Landscape
                else if (Width > Height)
                {
                    tabsWidth = Width / 2d;
                    tabsHeight = (Height / 2d) * 1.7;
                }
            }
            //// custom size when width or height < 0
            else
            {
                // This branch runs before layout, while Xamarin.Forms still reports a size of -1.
                // A width of -1 then gives about -0.83.
                tabsWidth = Width / 1.2d;
                tabsHeight = Height / 1.2d;
            }
        }

        /// <summary>
        /// On the Android back button, when the selected tab shows More or MyPost on top, the first
        /// tab is selected and the press is consumed. All other cases use the default handling.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (CurrentPage is NavigationPage navigationPage)
            {
                if (navigationPage.CurrentPage is MoreTableViewContentPage || navigationPage.CurrentPage is MyPost)
                {
                    CurrentPage = Children.First();
                    return true;
                }
            }
            return base.OnBackButtonPressed();
        }

        /// <summary>
        /// Runs the version check at most once per ten-minute debounce window.
        /// NotSupportedVersionAlertAsync is the callback for an unsupported version. Exceptions are
        /// logged so the detached task never faults unobserved.
        /// </summary>
        private void CheckVersion()
        {
            Debouncer.Debounce(nameof(Tabs) + "." + nameof(CheckVersion),
                async () =>
                {
                    try
                    {
                        await DFCheckVersionService.Instance.CheckVersionAsync(NotSupportedVersionAlertAsync).ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Error in checkVersion: ", ex);
                    }
                },
                TimeSpan.FromMinutes(10));
        }

        /// <summary>
        /// Asks the user to update on the main thread. Accepting opens the given link in the
        /// external browser.
        /// </summary>
        private async void NotSupportedVersionAlertAsync(string text, string link)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (await DisplayAlert("Bitte aktualisiere die App", text, "Herunterladen", abortAction).ConfigureAwait(true))
                {
                    await Xamarin.Essentials.Browser.OpenAsync(new Uri(link), BrowserLaunchMode.External).ConfigureAwait(true);
                }
            });
        }

        /// <summary>
        /// Turns a chat push into a local notification and, when suitable, an in-app popup. Silent
        /// energy-saving pushes skip the message fetch and only notify with the sender's name.
        /// Other pushes first refresh the message cache and then build the notification from the
        /// cached text. Both paths ignore the user's own messages, share the two-second
        /// "ChatNotification" debounce key and need the sender to be a participant who is not
        /// hidden.
        /// </summary>
        private async void OnChatMessageReceived(object sender, ClientChatMessageReceivedEventArgs e)
        {
            string chatId = e?.chatId;
            string messageId = e?.messageId;
            // All three values are needed for the lookups below. An event without them is logged
            // and ignored.
            if (e == null || chatId == null || messageId == null)
            {
                Logger.Error("Chat event, chatId or messageId is null!");
                return;
            }

            if (e.ShouldBeEnergySavingIfSilent)
            {
                if (e.senderPersonId == PlatformComponents.Settings.PlatformComponentsSettings.PersonId)
                {
                    return;
                }
                await Debouncer.DebounceAsync("ChatNotification",
                    async () =>
                    {
                        // A local notification is built only when the push itself carries no
                        // NotificationMessage and ChatPushUtils allows one.
                        if (e.NotificationMessage == null && ChatPushUtils.ShouldCreateChatMessageReceivedNotification())
                        {
                            ChatModel chatsModel = await _chatService.GetChatAsync(chatId).ConfigureAwait(false);
                            if (chatsModel != null)
                            {
                                // The sender is matched by participant id or person id, and hidden
                                // persons are excluded. SingleOrDefault expects at most one match.
                                ParticipantModel participant = chatsModel.Participants.SingleOrDefault(participant => ((participant.Id == e.senderParticipantId || participant.PersonReference.Id == e.senderPersonId) && participant.PersonReference.FilterStatus != FilterStatus.Hidden));
                                if (participant != null)
                                {
                                    // Falls back to a generic name when the participant has no
                                    // full name.
                                    string participantName = participant.PersonReference.FullName ?? "Jemand";
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        CrossPlatformPushManager.Instance.CreateLocalNotification(new CreateLocalNotificationEventArgs()
                                        {
                                            Id = e.messageId,
                                            EventName = "ClientChatMessageReceivedEvent",
                                            Title = DFSharedAppManager.AppDisplayName,
                                            Message = participantName + " hat dir privat gefunkt",
                                            NavigationInformation = e.NotificationClickedNavigationInformation
                                        });
                                    });
                                }
                                else
                                {
                                    Logger.Error("Unable to find participant " + e.senderParticipantId + " in chat " + chatsModel.Id);
                                }
                            }
                        }
                    },
                    TimeSpan.FromSeconds(2));
            }
            else
            {
                // Cache chat
                await _chatService.RefreshMessageAsync(messageId).ConfigureAwait(false);
                // The message refresh happens before the debounce, so every push updates the cache
                // even when its notification is debounced.
                await Debouncer.DebounceAsync("ChatNotification",
                    async () =>
                    {
                        ChatModel chatsModel = await _chatService.GetChatAsync(chatId).ConfigureAwait(false);
                        MessageModel message = await _chatService.GetMessageAsync(messageId).ConfigureAwait(false);
                        // A null message yields false through the null-conditional chain, and a
                        // message sent by the user yields false as well. Only messages from others
                        // continue.
                        if (!message?.SenderId.Equals(PlatformComponents.Settings.PlatformComponentsSettings.PersonId) ?? false)
                        {
                            if (chatsModel != null && !message.IsAutoGenerated)
                            {
                                ParticipantModel participant = chatsModel.Participants.SingleOrDefault(participant => ((participant.Id == e.senderParticipantId || participant.PersonReference.Id == e.senderPersonId) && participant.PersonReference.FilterStatus != FilterStatus.Hidden));
                                //// if participant is not yet cached this messagebox is not shown
                                if (participant != null)
                                {
                                    PlatformComponents.Service.Person.Model.PersonReferenceModel senderPerson = participant.PersonReference;
                                    string title = senderPerson.FirstName + " " + senderPerson.LastName + ". hat dir privat gefunkt: ";

                                    // Looks through the whole navigation stack, not only its top
                                    // page, for a page showing this chat.
                                    bool chatPageOpen = Navigation.NavigationStack.Any(p => p is ChatPage chatPage ? e.chatId.Equals(chatPage.ChatId) : false);

                                    // A system notification is created while the app is in the
                                    // background or when the chat is not open.
                                    if (DFSharedAppHelper.AppInBackground || !chatPageOpen)
                                    {
                                        if (e.NotificationMessage == null && ChatPushUtils.ShouldCreateChatMessageReceivedNotification())
                                        {
                                            Device.BeginInvokeOnMainThread(() =>
                                            {
                                                CrossPlatformPushManager.Instance.CreateLocalNotification(new CreateLocalNotificationEventArgs()
                                                {
                                                    Id = messageId,
                                                    EventName = "ClientChatMessageReceivedEvent",
                                                    Title = DFSharedAppManager.AppDisplayName,
                                                    Message = title + System.Environment.NewLine + message.Text,
                                                    NavigationInformation = e.NotificationClickedNavigationInformation
                                                });
                                            });
                                        }
                                    }

                                    // The in-app popup is shown only in the foreground, with the
                                    // chat not open and the push not asking to skip it.
                                    if (!DFSharedAppHelper.AppInBackground && !chatPageOpen && !e.ShouldSkipInAppNotification)
                                    {
                                        Device.BeginInvokeOnMainThread(async () =>
                                        {
                                            // Uses the sender's small profile picture or, if no
                                            // URL is found, a bundled placeholder icon.
                                            string imageUrl = MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(senderPerson.ProfilePicture, MediaItemSizeSwagger.Small) ?? "icon_profile.png";
                                            ProfileNotificationPopup notificationPopup = new ProfileNotificationPopup(new ProfileNotificationPopup.ProfileNotificationPopupData
                                            {
                                                NotificationClickedCommand = new Command(async () =>
                                                {
                                                    // Tapping the popup navigates to the target in the
                                                    // app and then closes the top popup. A failure to
                                                    // close is only logged as a warning.
                                                    NavigationHelper.NavigateInApp(false, e);
                                                    if (PopupNavigation.Instance.PopupStack.Count > 0)
                                                    {
                                                        try
                                                        {
                                                            await Navigation.PopPopupAsync(true).ConfigureAwait(true);
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            Logger.Warn("Navigation exception: " + ex.Message, ex);
                                                        }
                                                    }
                                                }),
                                                ActionIcon = "x.png",
                                                CloseOnAction = true,
                                                BackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["ddNotificationNew"],
                                                ProfileImage = imageUrl,
                                                TimeoutSeconds = 5,
                                                Text = "\"" + message.Text + "\"",
                                                Title = title
                                            });
                                            await Navigation.PushPopupAsync(notificationPopup, true).ConfigureAwait(false);
                                        });
                                    }
                                }
                            }
                        }
                    },
                    TimeSpan.FromSeconds(2));
            }
        }

        /// <summary>
        /// Stores the participant's read time, converted to local time, in the chat service.
        /// </summary>
        private async void OnChatRead(object sender, ClientChatReadEventArgs e)
        {
            await _chatService.SetChatParticipantReadTimeAsync(e.participantId, DateTimeUtils.toDateTimeLocal(e.readTime)).ConfigureAwait(false);
        }

        /// <summary>
        /// After an email verification push, reloads the user's own person data and then shows the
        /// success popup if the app is in the foreground. It shares its debounce key with the
        /// ChangePage path that shows the same popup.
        /// </summary>
        private void OnEmailVerified(object sender, ClientPersonVerifyEmailAddressResponse e)
        {
            Debouncer.Debounce(nameof(OnEmailVerified),
                async () =>
                {
                    await PlatformComponents.Service.Person.PersonService.Instance.FetchOwnPersonDataAsync();

                    if (!DFSharedAppHelper.AppInBackground)
                    {
                        await Navigation.PushPopupAsync(new EmailVerificationSuccessfulPopupPage(), true).ConfigureAwait(true);
                    }
                },
                TimeSpan.FromSeconds(2));
        }

        /// <summary>
        /// Detects a click on the tab that was already shown by comparing the clicked page name
        /// with the type name recorded at the last click. On a match it raises TabClickedWhileShown
        /// with the recorded title and type. It then records the selected tab's top page and
        /// refreshes badges and the version check.
        /// </summary>
        private void TabClickedHandler(object sender, TabClickedEventArgs e)
        {
            if (!hasAppeared)
            {
                return;
            }

            // For example, a recorded FilterBarPage and a clicked page named "FilterBarPage" raise
            // the event. If a detail page was on top at the last click, its type was recorded
            // instead, so the feed tab does not match.
            if (LastTabType?.Name == e.ClickedTabPage)
            {
                TabClickedWhileShown.InvokeSafely(this, new TabClickedWhileShownEventArgs() { TabTitle = LastTabTitle, TabType = LastTabType });
            }

            if (CurrentPage is NavigationPage navigationPage)
            {
                LastTabTitle = navigationPage.CurrentPage.Title;
                LastTabType = navigationPage.CurrentPage.GetType();

                // Selecting the feed tab hides the feed badge number until new feed badge data
                // arrives.
                if (navigationPage.RootPage is FilterBarPage)
                {
                    feedBadgeHidden = true;
                }
            }
            else { 
                // Tabs that are not navigation pages are recorded by their own title and type.
                LastTabTitle = CurrentPage.Title;
                LastTabType = CurrentPage.GetType();
            }

            // update badges
            InitBadges();
            Task.Run(CheckVersion);
        }

        private void OnUnreadMessagesChanged(object sender, UnreadMessagesChangedEventArgs e)
        {
            UpdateChatBadge(e.NewUnreadMessageCount);
        }

        /// <summary>
        /// New feed data clears the hidden flag first, so the number can show again unless the feed
        /// tab is currently selected.
        /// </summary>
        private void OnFeedBadgeUpdatedEvent(object sender, EventArgs e)
        {
            feedBadgeHidden = false;
            UpdateFeedBadge();
        }

        private void OnGroupBadgeUpdatedEvent(object sender, EventArgs e)
        {
            UpdateGroupsBadge();
        }

        /// <summary>
        /// Refreshes all three badges. It is called from OnAppearing on a background thread and
        /// from every handled tab click.
        /// </summary>
        private void InitBadges()
        {
            UpdateChatBadge(_chatService.GetUnreadMessageCount());
            UpdateGroupsBadge();
            UpdateFeedBadge();
        }

        /// <summary>
        /// Writes the unread count onto the tab whose top page is MyPost. When another page is
        /// pushed on that tab, no tab matches and nothing changes. A count of 0 or below writes
        /// empty text, which hides the badge.
        /// </summary>
        private void UpdateChatBadge(long unreadMessageCount)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Page myPage = Children.FirstOrDefault(p => (p is NavigationPage navigationPage && navigationPage.CurrentPage is MyPost));

                if (myPage != null)
                {
                    Plugin.Badge.Abstractions.TabBadge.SetBadgeText(myPage, unreadMessageCount > 0 ? unreadMessageCount.ToString() : string.Empty);
                }
            });
        }

        /// <summary>
        /// Shows the summed feed badge value on the feed tab, but only when both feed badge
        /// features are enabled. For example, a sum of 3 with the badge not hidden shows "3". With
        /// the feed tab selected, the text stays empty.
        /// </summary>
        private void UpdateFeedBadge()
        {
            if (!FeatureManager.IsFeatureEnabled("DorfFunkFeatures.FeedBadge") || !FeatureManager.IsFeatureEnabled("DorfFunkFeatures.FeedBadgeCount"))
            {
                return;
            }
            int count = FeedBadgeService.Instance.GetFeedBadgeValueSum();

            //// hide badge if we are in the feed, i.e. root page of tab
            if (CurrentPage is NavigationPage navigationPage)
            {
                // The selected tab is checked before moving to the main thread, so the hidden flag
                // is already set when the badge text is chosen.
                if (navigationPage.RootPage is FilterBarPage)
                {
                    feedBadgeHidden = true;
                }
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                Page feedPage = Children.FirstOrDefault(p => (p is NavigationPage navigationPage && navigationPage.RootPage is FilterBarPage));

                if (feedPage != null)
                {
                    Plugin.Badge.Abstractions.TabBadge.SetBadgeText(feedPage, count > 0 && !feedBadgeHidden ? count.ToString() : string.Empty);
                }
            });
        }

        /// <summary>
        /// Shows the summed group badge value on the tab rooted at GroupsPage. The group badge
        /// feature and the groups tab feature must both be enabled. Unlike the feed badge, it is
        /// never suppressed while the tab is selected.
        /// </summary>
        private void UpdateGroupsBadge()
        {
            if (!FeatureManager.IsFeatureEnabled("DorfFunkFeatures.GroupBadge") || !FeatureManager.IsFeatureEnabled("DorfFunkFeatures.GroupsTab"))
            {
                return;
            }
            int count = FeedBadgeService.Instance.GetGroupBadgeValueSum();
            Device.BeginInvokeOnMainThread(() =>
            {
                Page groupsPage = Children.FirstOrDefault(p => (p is NavigationPage navigationPage && navigationPage.RootPage is GroupsPage));

                if (groupsPage != null)
                {
                    Plugin.Badge.Abstractions.TabBadge.SetBadgeText(groupsPage, count > 0 ? count.ToString() : string.Empty);
                }
            });
        }
    }
}
