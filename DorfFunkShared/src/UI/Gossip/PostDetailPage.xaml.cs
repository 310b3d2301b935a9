/*
 * Shows one post with its comment list and keeps both in step with the post and comment services.
 * The constructor binds a PostDetailPageViewModel and wires the list's pull-to-refresh.
 * OnAppearing first fills the list from comments the CommentService already holds, then registers
 * for service events and, when online, asks the server for the post and its comments. The service
 * events that follow refresh the detail view or rebuild the list, and the page closes itself on
 * logout or when the post is deleted. PostId is the shared key: every event, fetch and message is
 * filtered by it, and a temporary ID is swapped through UpdateTemporaryPostId.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BaseComponents;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using de.bravavex.vellania.dd.SharedComponents.Util;
using de.bravavex.vellania.dd.SharedUI;
using DorfFunkShared.Shared;
using DorfFunkShared.Shared.Service;
using DorfFunkShared.Shared.UI;
using DorfFunkShared.Shared.UI.Post.Attachment;
using DorfFunkShared.Shared.UI.PostDetail;
using DorfFunkShared.Util;
using DorfFunkShared.UI.Post;
using IO.Swagger.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.RestEventQueueing;
using Plugin.Connectivity;
using Plugin.Media.Abstractions;
using Plugin.Permissions.Abstractions;
using Rg.Plugins.Popup.Contracts;
using RestSharp;
using Rg.Plugins.Popup.Extensions;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using RENLAVO.Xam.BaseUI;
using DorfFunkShared.UI.PostComment;
using DorfFunkShared.Services.Group;
using DorfFunkShared.Services.HappeningParticipation;
using RENLAVO.PlatformComponents;
using DorfFunkShared.Services;
using IO.Swagger.Client;
using Xamarin.Essentials;
using System.Diagnostics;
using Newtonsoft.Json;
using DorfFunkShared.UI.Gossip;

namespace DorfFunkShared.UI.Gossip
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public sealed partial class PostDetailPage : KeyboardAwareContentPage
    {
        /// <summary>
        /// Compared against the ID in every post and comment event; while TemporaryIdManager still
        /// reports it as temporary, those events only trigger UpdateTemporaryPostId.
        /// </summary>
        public string PostId { get; private set; }

        private readonly PostDetailPageViewModel _viewModel;

        private bool _isEditingComment;
        private bool _isReplyingComment;
        /// <summary>
        /// Read by HandlePostDeleted: when set, the "post deleted" alert is not shown for this
        /// post.
        /// </summary>
        private bool _isDeletingPost;
        private string _editingCommentID;
        private PostCommentViewModel _editingComment;
        private readonly ReorderGrid _postImageCell;
        private bool _scrollToLastComment;
        private int _intermediateCommentImageCount;
        /// <summary>
        /// Static, so it is shared by every instance of this page. HandleShowComment sets it, and
        /// the delayed callback in OnAppearing consumes it once and resets it to null.
        /// </summary>
        public static string StartupFocusedComment;

        private const int ImageLimit = 10;
        /// <summary>
        /// Labels for alerts and action sheets; OkText is the button text of the alert shown when
        /// someone else deletes the post.
        /// </summary>
        private const string OkText = "OK";
        private const string CancelText = "Abbrechen";
        private const string EditText = "Bearbeiten";
        private const string DeleteText = "Löschen";
        private const string RemoveText = "Entfernen";
        private const string LocationText = "Standort";
        private const string FromCameraText = "Kamera";
        private const string FromFileText = "Foto auswählen";
        private const string FromAttachmentsText = "Dateien anhängen";
        private const string FlagPostText = "Melden";
        private const string BlockUserText = "Funker*in blockieren";
        private const string UnblockUserText = "Nicht mehr blockieren";
        private const string PrivateChatText = "Privat anfunken";
        private const string ReplyText = "Antworten";
        private const string MessageText = "Um diesen Beitrag bearbeiten zu können, musst du Mitglied der Gruppe sein.";
        private const string JoinText = "Beitreten";
        private const string FeedbackText = "Feedback geben";

        private const int HappeningParticipantProfilePictureGridWidth = 23;
        private const int HappeningParticipantProfilePictureSize = 28;
        private const string HappeningParticipantProfilePictureBorderColor = "#FFFFFF";
        private const int HappeningParticipantProfilePictureBorderSize = 20;

        /// <summary>
        /// Removed from ContentGrid on the main thread when the post is deleted, so a deleted post
        /// leaves no overlay blocking input.
        /// </summary>
        private StackLayout _inputBlocker;
        /// <summary>
        /// Closed on the main thread in HandlePostDeleted so the gallery popup does not outlive the
        /// post it shows.
        /// </summary>
        private GalleryPopupPage _galleryPage;

        private IHappeningParticipationService _happeningParticipationService;

        private readonly int AttachmentsLimit = AttachmentUtil.AttachmentsLimitComments;
        private readonly List<string> _oldImageOrder = new List<string>();
        /// <summary>
        /// This same list instance is handed to CommentImages.Images in the constructor, so changes
        /// to it are seen by that control.
        /// </summary>
        private List<ReorderImage> _images = new List<ReorderImage>();
        private ObservableCollection<AttachmentItem> CommentAttachments = new ObservableCollection<AttachmentItem>();
        private ObservableCollection<string> CommentDeletedAttachments = new ObservableCollection<string>();

        /// <summary>
        /// Built from the current PostId on every read, e.g. "showDetailItem_42" for PostId "42".
        /// Subscribe and Unsubscribe only match while PostId has the same value at both calls.
        /// </summary>
        public string ShowDetailItemMessage
        {
            get
            {
                return "showDetailItem_" + PostId;
            }
        }
        /// <summary>
        /// Each flag is looked up in FeatureManager on every read rather than cached, so a flag
        /// changed at runtime takes effect on the next access.
        /// </summary>
        private bool CommentImagesEnabled => FeatureManager.IsFeatureEnabled("DorfFunkFeatures.CommentImages");
        private bool CommentPositionEnabled => FeatureManager.IsFeatureEnabled("DorfFunkFeatures.CommentPositionSharing");
        private bool ChatEnabled => FeatureManager.IsFeatureEnabled("DorfFunkFeatures.Chat");
        private bool FeedbackEnabled => FeatureManager.IsFeatureEnabled("DorfFunkFeatures.Feedback");
        private bool AttachmentsEnabled => FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.attachment");

        /// <summary>
        /// Convenience constructor that wraps a ClientPost in a new PostDetailPageViewModel.
        /// </summary>
        public PostDetailPage(ClientPost post) : this(new PostDetailPageViewModel(post)) { }

        public PostDetailPage(PostDetailPageViewModel viewModel) : base()
        {
            InitializeComponent();

            // With a null view model the page returns right after InitializeComponent: no binding,
            // no refresh command and no error handler are set.
            if (viewModel == null)
            {
                return;
            }

            _viewModel = viewModel;
            PostId = _viewModel.PostId;

            BindingContext = _viewModel;

            NavigationPage.SetHasNavigationBar(this, false);

            // With no comments the placeholder is shown and the loading state cleared. This
            // happens on a later main-thread turn, not inside the constructor.
            if (_viewModel.CommentCount <= 0)
            {
                // calling this directly at this point may cause some visetable elements who are accessed in this code to be null -> that causes an exception
                Device.BeginInvokeOnMainThread(() =>
                {
                    _viewModel.IsListViewPlacholderVisible = true;
                    _viewModel.CommentListIsLoading = false;
                });
            }

            // The getter of RefreshCommand builds a new Command each time; the list keeps the one
            // instance assigned here.
            DetailAndCommentsListView.RefreshCommand = RefreshCommand;
            CommentImages.Images = _images;
            // FindPostImageCell throws ArgumentException if CommentGrid has no StackLayout child
            // holding a ReorderGrid, so the XAML layout must keep that nesting.
            _postImageCell = FindPostImageCell(CommentGrid);

            FillTagGrid();

            // The tap is only wired when both participation flags are on, and it opens the
            // participants page only when at least one participant exists.
            if (_viewModel.HappeningParticipationEnabled && _viewModel.HappeningParticipationListEnabled)
            {
                // Set Tap behaviour on Participants
                ParticipantsStackLayout.GestureRecognizers.Add(
                    new TapGestureRecognizer
                    {
                        Command = new Command(async () =>
                        {
                            if (_viewModel.ParticipantCount > 0)
                            {
                                await OpenHappeningParticipantsPageAsync()
                                    .ConfigureAwait(true);
                            }
                        })
                    });
            }

            // NOTE: should be retained. This page is not kept in a navigation stack
            // Without a strong reference the GC will just collect it and an error
            // won't be displayed at all.
            ErrorService.Instance.ErrorEventHandler += OnErrorEvent;

            AutocloseOnNavigationExtension.EnableAutocloseOnNavigation(this, true, true);

            // The post is marked as viewed on a pool thread without awaiting, so the constructor
            // does not wait for the service.
            if (FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.post.views"))
            {
                Task.Run(() =>
                {
                    PostViewService.Instance.MarkPostDetailsViewed(_viewModel.PostId);
                }).RunDetached();
            }
        }

        /// <summary>
        /// Keeps the gallery at a 3:2 aspect ratio, e.g. a width of 360 gives a height of 240.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            //Set Height of gallery view to 2/3 of the width
            GalleryView.HeightRequest = width / 1.5;

        }

        /// <summary>
        /// Looks only at direct StackLayout children of the grid, one level deep, and matches exact
        /// types, so a subclass of StackLayout or ReorderGrid is skipped. The first ReorderGrid
        /// found wins.
        /// </summary>
        private static ReorderGrid FindPostImageCell(Grid grid)
        {
            foreach (View rowElement in grid.Children.ToList())
            {
                if (rowElement.GetType() == typeof(StackLayout))
                {
                    foreach (View stackElement in ((StackLayout)rowElement).Children.ToList())
                    {
                        if (stackElement.GetType() == typeof(ReorderGrid))
                        {
                            return (ReorderGrid)stackElement;
                        }
                    }
                }
            }

            throw new ArgumentException("PostImageCell not found in Grid");
        }

        /// <summary>
        /// Called from OnAppearing after the first list fill and undone by UnregisterEventHandlers
        /// in OnDisappearing, so the page only reacts to service events while it is visible.
        /// </summary>
        private void RegisterServiceEventHandlers()
        {
            AuthManager.Instance.LoggedOut += HandleLoggedOut;
            PostService.Instance.ClientPostRetrievedEvent += HandlePostRetrieved;
            PostService.Instance.ClientPostDeletedEvent += HandlePostDeleted;
            PostService.Instance.AllClientPostsDeletedEvent += HandleAllPostsDeleted;
            CommentService.Instance.ClientCommentsRetrievedEvent += HandleCommentsRetrieved;
            MessagingCenter.Subscribe<NavigationMessagingCenterManager, string>(this, ShowDetailItemMessage, HandleShowComment);
            IoC.Resolve<IGroupService>(true).OnGroupMembershipChanged += Handle_OnGroupMembershipChanged;
        }

        private void UnregisterEventHandlers()
        {
            AuthManager.Instance.LoggedOut -= HandleLoggedOut;
            PostService.Instance.ClientPostRetrievedEvent -= HandlePostRetrieved;
            PostService.Instance.ClientPostDeletedEvent -= HandlePostDeleted;
            PostService.Instance.AllClientPostsDeletedEvent -= HandleAllPostsDeleted;
            CommentService.Instance.ClientCommentsRetrievedEvent -= HandleCommentsRetrieved;
            MessagingCenter.Unsubscribe<NavigationMessagingCenterManager, string>(this, ShowDetailItemMessage);
            IoC.Resolve<IGroupService>(true).OnGroupMembershipChanged -= Handle_OnGroupMembershipChanged;
        }

        /// <summary>
        /// On logout the page removes itself, since it can no longer show data for the user.
        /// </summary>
        private void HandleLoggedOut(object o, EventArgs e)
        {
            SafeRemovePage();
        }

        /// <summary>
        /// While this page's own ID is still temporary, any retrieved post only prompts
        /// UpdateTemporaryPostId. After that, events for other posts or with an error just stop the
        /// refresh spinner.
        /// </summary>
        private void HandlePostRetrieved(object sender, PostService.ClientPostRetrievedEventArgs e)
        {
            if (TemporaryIdManager.Instance.IsTemporaryId(PostId))
            {
                UpdateTemporaryPostId();
                return;
            }

            if (e.ID != PostId || e.Error != null)
            {
                DetailAndCommentsListView.IsRefreshing = false;
                return;
            }

            //only update the detail view, thereby not duplicating the comment list logic...
            RefreshDetailView();
        }

        /// <summary>
        /// Ignores deletions of other posts. For this post it alerts only when the deletion did not
        /// start on this page and the ID is not temporary. It then tears down the overlays and
        /// closes the page.
        /// </summary>
        private void HandlePostDeleted(object o, PostService.ClientPostDeletedEventArgs e)
        {
            if (!e.ID.Equals(PostId))
            {
                return;
            }

            if (!_isDeletingPost && !TemporaryIdManager.Instance.IsTemporaryId(PostId))
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlert(
                        "Beitrag gelöscht",
                        "Dieser Beitrag wurde gelöscht.",
                        OkText);
                });
            }
            else if (TemporaryIdManager.Instance.IsTemporaryId(PostId))
            {
                UpdateTemporaryPostId();
            }

            // The contains check keeps the removal to a blocker that is actually attached to
            // ContentGrid.
            if (_inputBlocker != null && ContentGrid?.Children?.Contains(_inputBlocker) == true)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    ContentGrid.Children.Remove(_inputBlocker);
                });
            }

            if (_galleryPage != null)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _galleryPage.CloseGalleryPopupPage();
                });
            }

            SafeRemovePage();
        }

        private void HandleAllPostsDeleted(object o, EventArgs e)
        {
            SafeRemovePage();
        }

        /// <summary>
        /// A successful fetch rebuilds the list from the comments the service now holds; events for
        /// other posts or with an error only stop the spinner.
        /// </summary>
        private void HandleCommentsRetrieved(object sender, CommentService.ClientCommentsRetrievedEventArgs e)
        {
            if ((e.PostId != PostId) || (e.Error != null))
            {
                DetailAndCommentsListView.IsRefreshing = false;
                return;
            }
            PopulateCommentListAsync().RunDetached();
        }

        /// <summary>
        /// Storing the ID as well as scrolling lets the delayed callback in OnAppearing retry the
        /// scroll once the list has been filled.
        /// </summary>
        private void HandleShowComment(NavigationMessagingCenterManager sender, string commentId)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                StartupFocusedComment = commentId;
                ScrollToComment(commentId);
            });
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // The delay and the comment load start together, so the list is filled only after
            // whichever takes longer: the push animation or the load.
            var delay = Task.Delay(XamarinInfo.PagePushAnimationDuration).ConfigureAwait(false);

            // trigger the async loading of the comments
            var commentsLoadTask = LoadCommentsAsync().ConfigureAwait(false);

            await delay;

            ObservableCollection<PostCommentViewModel> newCommentList = await commentsLoadTask;
            await FillCommentListAsync(newCommentList).ConfigureAwait(false);

            // Handlers are added only after the initial fill, so service events raised before this
            // point are not handled by this page.
            RegisterServiceEventHandlers();
            SendMsgButton.PropertyChanged += SendMsgButton_PropertyChanged;
            CommentAddButton.PropertyChanged += CommentAddButton_PropertyChanged;
            CommentImages.firstImageHasWhiteBorder = false;

            if (CrossConnectivity.Current.IsConnected)
            {
                // The loading indicator is only shown when the placeholder is hidden, so an empty
                // post keeps its placeholder during the fetch.
                if (!_viewModel.IsListViewPlacholderVisible)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // until the comments are loaded show a loading indicator
                        _viewModel.CommentListIsLoading = true;
                    });
                }

                // if we're connected check if there's new data
                await TriggerDataRequestAsync().ConfigureAwait(true);

                if (!_viewModel.IsListViewPlacholderVisible)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // hide loading indicator
                        _viewModel.CommentListIsLoading = false;
                    });
                }
            }

            // wait a bit to navigate to the comment when user comes from notification, so that is isn't interrupted by "scroll to top" animation depending on device/os
            DeviceUtils.InvokeOnMainThreadDelayed(ScrollToDelay, () =>
            {
                if (StartupFocusedComment != null)
                {
                    ScrollToComment(StartupFocusedComment);
                    StartupFocusedComment = null;
                }
            });

            // Runs after the fetch so that an ID which became permanent during it is picked up.
            UpdateTemporaryPostId();
        }

        /// <summary>
        /// Removes exactly the handlers OnAppearing added, so repeated appear and disappear cycles
        /// do not stack duplicate handlers.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            SendMsgButton.PropertyChanged -= SendMsgButton_PropertyChanged;
            CommentAddButton.PropertyChanged -= CommentAddButton_PropertyChanged;

            UnregisterEventHandlers();
        }

        /// <summary>
        /// Uses the first comment whose CommentID matches; if the list does not hold it yet,
        /// nothing scrolls.
        /// </summary>
        private void ScrollToComment(string commentId)
        {
            PostCommentViewModel commentToScroll = _viewModel.ListPostComments.FirstOrDefault(c => c.CommentID.Equals(commentId));
            if (commentToScroll != null)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    DetailAndCommentsListView.ScrollTo(commentToScroll, ScrollToPosition.Start, true);
                });
            }
        }

        /// <summary>
        /// Swaps the send icon whenever IsEnabled changes, so the image always matches the button
        /// state.
        /// </summary>
        private void SendMsgButton_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsEnabled")
            {
                SendMsgButton.Image = SendMsgButton.IsEnabled ? "iconSendComment.png" : "ic_sendmessage_go_disabled.png";
            }
        }

        /// <summary>
        /// A disabled add button is shown at 60% opacity instead of hidden.
        /// </summary>
        private void CommentAddButton_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsEnabled")
            {
                CommentAddButton.Opacity = CommentAddButton.IsEnabled ? 1 : 0.6;
            }
        }

        /// <summary>
        /// Rebuilds the list from the service's local comments, with no network request; the server
        /// fetch is done by TriggerDataRequestAsync.
        /// </summary>
        private async Task PopulateCommentListAsync()
        {
            // Try not to delete and recreate layout items if they were already added and
            // still used, hopefully that will make the Collection comparison faster
            ObservableCollection<PostCommentViewModel> newComments = await LoadCommentsAsync().ConfigureAwait(false);
            await FillCommentListAsync(newComments).ConfigureAwait(false);
        }

        /// <summary>
        /// Runs on a pool thread and creates new view models on every call. Each one gets its own
        /// More and Image handlers, so the returned collection is a complete replacement for the
        /// current list.
        /// </summary>
        private Task<ObservableCollection<PostCommentViewModel>> LoadCommentsAsync()
        {
            // Try not to delete and recreate layout items if they were already added and
            // still used, hopefully that will make the Collection comparison faster
            return Task.Run(() =>
            {
                ObservableCollection<PostCommentViewModel> commentList = new ObservableCollection<PostCommentViewModel>();
                PostCommentViewModel newCommentViewModel;
                //get comments from service
                CommentService.Instance.GetClientCommentsForPost(PostId).ForEach(c =>
                {
                    newCommentViewModel = new PostCommentViewModel(c);
                    newCommentViewModel.OnMoreTapped += PostComment_MoreTapped;
                    newCommentViewModel.OnImageTapped += PostComment_ImageTapped;
                    commentList.Add(newCommentViewModel);
                });
                return commentList;
            });
        }

        /// <summary>
        /// Replaces the whole collection on the main thread. A non-empty list hides the placeholder
        /// and loading state; an empty list leaves both as they are. The refresh spinner is stopped
        /// either way.
        /// </summary>
        private Task UpdateCommentListAsync(ObservableCollection<PostCommentViewModel> commentList)
        {
            return DeviceUtils.InvokeOnMainThreadAsync(() =>
            {
                _viewModel.ListPostComments = commentList;

                if (commentList.Count > 0)
                {
                    _viewModel.IsListViewPlacholderVisible = false;
                    _viewModel.CommentListIsLoading = false;
                }

                DetailAndCommentsListView.IsRefreshing = false;
            });
        }

        /// <summary>
        /// Starts the spinner and the network indicator, then fetches post and comments at the same
        /// time. The spinner is stopped later by the retrieval handlers or by a list update, not
        /// here.
        /// </summary>
        private async Task TriggerDataRequestAsync()
        {

            // show the activity indicator (animation plays while currently in a view
            // this prevents the animation being played in the wrong view during the request
            Device.BeginInvokeOnMainThread(() =>
            {
                DetailAndCommentsListView.IsRefreshing = true;

            });

            NetworkActivityMessagingCenterManager.Instance.SendShowNetworkActivityIndicatorMessage();

            // wait a bit before updating data to give detailpage time to navigate to detailview
            Task minLoadingTime = Task.Delay(250); // takes around 100ms to hide animation

            // get new data from server
            Task postLoadTask = PostService.Instance.FetchClientPostAsync(PostId);
            Task commentLoadTask = CommentService.Instance.FetchCommentsForPostAsync(PostId);
            await Task.WhenAll(minLoadingTime, postLoadTask, commentLoadTask);

            NetworkActivityMessagingCenterManager.Instance.SendHideNetworkActivityIndicatorMessage();

        }

        /// <summary>
        /// Command to request new data from the REST service
        /// </summary>
        public ICommand RefreshCommand
        {
            get
            {
                return new Command(() =>
                {
                    // A post with a temporary ID cannot be fetched from the server, so the refresh
                    // only tries to swap in the real ID and stops the spinner.
                    if (TemporaryIdManager.Instance.IsTemporaryId(PostId))
                    {
                        UpdateTemporaryPostId();
                        DetailAndCommentsListView.IsRefreshing = false;
                        return;
                    }

                    // The request is started but not awaited. The command returns at once, and the
                    // retrieval events update the views when the data arrives.
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        // if we're connected check if there's new data
                        TriggerDataRequestAsync();
                        return;
                    }
                    else
                    {
                        // show error message that there is no internet connection, even if there are old items in the list
                        DetailAndCommentsListView.IsRefreshing = false;
                        // show message
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await Application.Current.MainPage.DisplayAlert("Aktualisieren nicht möglich", "Bitte prüfe deine Internetverbindung und versuche es erneut.", "Alles klar!");
                        });
                    }
                    RefreshDetailView(); // force layout refresh in case user name changed
                    PopulateCommentListAsync().RunDetached(); // asynchronously refresh comments list
                });
            }
        }

        private void BackButton_Tapped(object sender, EventArgs e)
        {
            SafeRemovePage();
        }

        /// <summary>
        /// The chat itself is opened by whoever receives this message; the page only passes its
        /// PostId.
        /// </summary>
        private void ChatItem_Tapped(object sender, EventArgs e)
        {
            Logger.Debug("Chat button clicked");
            PostDetailNavigationMessagingCenterManager.Instance.SendOpenChatForPostMessage(PostId);
        }

        private void MoreInfoButton_Clicked(object sender, EventArgs e)
        {
            Logger.Debug("More Info button clicked");

            // MoreInfoUrl must be a non-null absolute URI string, because the Uri constructor
            // throws for null or relative input.
            Device.OpenUri(new Uri(_viewModel.MoreInfoUrl));
        }
    }
}
