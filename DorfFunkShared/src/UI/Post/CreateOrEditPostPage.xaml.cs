/*
 * Shows a modal popup page for writing a new post or editing an existing feed item. The
 * constructors choose the mode: a feed item means EDIT, while a group or an optional post type
 * means NEW. Each path builds a CreateOrEditPostPageModel from a Category, binds it, sets up the
 * title bar and wires the option cells and the error handler. OnAppearing loads the stored post's
 * data once in edit mode. It then uses hidePostTypeSelection and CheckCategorySelectionVisibility
 * to show either the post-type picker or the content and option cells. The right title button
 * saves through SendPostAsync, the left one closes the page, and the page also closes itself when
 * the post being edited is deleted elsewhere.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using RENLAVO.Xam.BaseUI.BaseModal;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using DorfFunkShared.Environment;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Group;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Shared.UI.Post.Attachment;
using DorfFunkShared.UI.PagedFeedView;
using DorfFunkShared.Util;
using IO.Swagger.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.GoogleMaps;
using Plugin.Media.Abstractions;
using Plugin.Media;
using System.IO;
using Plugin.CurrentActivity;
using de.bravavex.vellania.dd.SharedUI.Util.Media;
using System.Resources;
using DorfFunkShared.Services.Post;
using Newtonsoft.Json;
using System.Diagnostics.Contracts;
using System.Linq.Expressions;
using static DorfFunkShared.Services.ErrorService;
using Rg.Plugins.Popup.Extensions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using DorfFunkShared.Services.Documents;
using System.Text.RegularExpressions;

namespace DorfFunkShared.UI.Post
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreateOrEditPostPage : BaseModalPage
    {
        #region Properties

        /// <summary>
        /// These feature flags are read once, when the page is constructed. A flag changed while
        /// the page is open takes effect only on a new page.
        /// </summary>
        private readonly bool advancedOfferSeekingEnabled = FeatureManager.IsFeatureEnabled("DorfFunkFeatures.OfferAndSeekingCreationOptions");
        private readonly bool happeningCreationEnabled = FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.happening.creation");
        private readonly bool homeAreaExclusiveOptionEnabled = FeatureManager.IsFeatureEnabled("DorfFunkFeatures.HomeAreaExclusivePosts");

        /// <summary>
        /// Title bar texts: cancel is the left button, and the right button reads Fertig when
        /// editing and Senden when creating.
        /// </summary>
        private const string TextCancel = "Abbrechen";
        private const string TextFinish = "Fertig";
        private const string TextSend = "Senden";
        private const string TitleText = "";

        /// <summary>
        /// When true, the content and option cells are shown and the post-type picker is hidden.
        /// OnAppearing sets it from whether a post type is known, and ChoosePostType and
        /// PostSelectionTapped flip it.
        /// </summary>
        private bool hidePostTypeSelection;
        private bool sendButtonIsEnable;
        
        private const int ImageLimit = 10;
        /// <summary>
        /// Holds the ids of the stored post's images in their stored order; PrepareEditMode fills
        /// it together with _images.
        /// </summary>
        private readonly IList<string> _oldImageOrder = new List<string>();
        private IList<MediaItem> _oldImages;
        /// <summary>
        /// Handed to PostImages.Images in both init paths, so the image control and this page work
        /// from the same list.
        /// </summary>
        private readonly List<ReorderImage> _images = new List<ReorderImage>();
        private readonly IList<ReorderImage> _temporaryMediaItemsToBeDeleted = new List<ReorderImage>();

        /// <summary>
        /// Null in create mode and never null in edit mode, because the edit constructor rejects
        /// null.
        /// </summary>
        private DorfFunkShared.UI.PagedFeedView.FeedItemViewModel FeedItem { get; }
        private PostPageMode _postPageMode;

        /// <summary>
        /// Guards PrepareEditMode, which OnAppearing calls on every appearance. Without it, each
        /// return to the page would overwrite the user's edited text and reload the images.
        /// </summary>
        private bool _alreadyPreparedEditMode;
        private CreateOrEditPostPageModel _viewModel;
        /// <summary>
        /// Only filled in edit mode for non-happening posts, from the feed item's position and
        /// place name.
        /// </summary>
        private Position? selectedPosition;
        private string selectedPositionAddressString;
        //Happening
        private string addressStreet;
        private string addressZip;
        private string addressCity;
        private string addressName;
        /// <summary>
        /// Start and end default to today. Create mode replaces them with the next full hour and
        /// one hour later; edit mode uses the stored timestamps when they are non-zero.
        /// </summary>
        private DateTime startDate = DateTime.Today;
        private DateTime endDate = DateTime.Today;
        private bool isAllDayEvent = true;

        #endregion

        #region Constructors

        /// <summary>
        /// Opens the page in edit mode for an existing feed item; a null item throws before any UI
        /// is built.
        /// </summary>
        public CreateOrEditPostPage(FeedItemViewModel feedItem)
        {
            FeedItem = feedItem ?? throw new ArgumentNullException(nameof(feedItem));
            _postPageMode = PostPageMode.EDIT;
            
            InitEditPostPage();
        }
        
        /// <summary>
        /// Builds the edit UI: it picks the category from the item and prefills the date, address
        /// and location details, binds the view model and wires the cells. Text and images are
        /// loaded later, in PrepareEditMode.
        /// </summary>
        private void InitEditPostPage()
        {
            InitializeComponent();

            // A post belonging to a group is categorised by that group; any other post is
            // categorised by its post type.
            Category category;
            if (FeedItem.Group == null)
                category = new Category(FeedItem.ItemType);
            else
                category = new Category(FeedItem.Group);

            // The stored home-area restriction is copied into the switch value so the edit screen
            // shows the post's current setting.
            _viewModel = new CreateOrEditPostPageModel(category)
            {
                ChooseCategory = ChoosePostType,
                PostOptionHomeAreaSwitchValue = FeedItem.HiddenForOtherHomeAreas
            };

            if (FeedItem.ItemType == ClientPost.PostTypeEnum.HAPPENING)
            {
                // A zero timestamp counts as unset and leaves the default of today in place.
                if (FeedItem.HappeningStartTimestamp != 0)
                {
                    // The stored timestamp is converted to a UTC DateTime and then shown in local
                    // time.
                    startDate = DateTimeUtils.toDateTimeUtc(FeedItem.HappeningStartTimestamp).ToLocalTime();
                }

                if (FeedItem.HappeningEndTimestamp != 0)
                {
                    endDate = DateTimeUtils.toDateTimeUtc(FeedItem.HappeningEndTimestamp).ToLocalTime();
                }

                isAllDayEvent = FeedItem.HappeningAllDayEvent;
                _viewModel.PostOptionDateDetailText = GetDateString(startDate, endDate, isAllDayEvent);

                addressStreet = FeedItem.HappeningAddressStreet;
                addressZip = FeedItem.HappeningAddressZip;
                addressCity = FeedItem.HappeningAddressCity;
                addressName = FeedItem.HappeningAddressName;
                var addressString = GetAddressString(addressStreet, addressZip, addressCity);

                // The location detail text is replaced only when the address built from street,
                // zip and city is not blank; otherwise it keeps what the view model holds.
                if (!string.IsNullOrWhiteSpace(addressString))
                {
                    _viewModel.PostOptionLocationDetailText = addressString;
                }
            }
            else
            {
                // Posts that are not happenings keep their map position and place name so the
                // location option starts on them.
                selectedPosition = FeedItem.FeedItemPosition;
                selectedPositionAddressString = FeedItem.FeedItemLocationName;
                _viewModel.PostOptionLocationDetailText = FeedItem.FeedItemLocationName;
            }

            ChildContent.BindingContext = _viewModel;

            // Edit mode labels the right button Fertig instead of Senden.
            SetTitleBarContents(ModalType.TitleWithBothButtons, TitleText, TextFinish, TextCancel);
            SetTitleBarButtonState(true);
            EditorView.Placeholder = _viewModel.Placeholder;
            CrossMedia.Current.Initialize();
            TextCountLabel.TextColor = (Color) Application.Current.Resources["ddPostEditorCounterTextColor"];
            PostImages.Images = _images;
            // Unlike the create path, no home-area switch handler is wired here, because
            // CheckCategorySelectionVisibility disables that option in edit mode.
            PostCategoryCell.Tapped += PostOptionCategoryOrWeb;
            PostCategoryCell.AccessoryClicked += PostOptionCategoryOrWeb;
            PostDateCell.Tapped += DateSelection;
            PostDateCell.AccessoryClicked += DateSelection;
            PostLocationCell.Tapped += LocationSelection;
            PostLocationCell.AccessoryClicked += LocationAccessoryClicked;
            PostAttachemntCell.Tapped += OpenAttachmentsSelection;
            PostAttachemntCell.AccessoryClicked += OpenAttachmentsSelection;
            ErrorService.Instance.ErrorEventHandler += OnErrorEvent;
        }

        /// <summary>
        /// Used to create a new post within the specified group. The group must not be null;
        /// it is selected when the user enters this page and the user can only create a post in this group.
        /// </summary>
        /// <param name="group"></param>
        public CreateOrEditPostPage(GroupModel group)
        {
            // Create mode bound to one group; a null group throws before InitializeComponent runs.
            FeedItem = null;
            _postPageMode = PostPageMode.NEW;
            Category category;
            if (group == null)
                throw new ArgumentNullException(nameof(group));

            category = new Category(group);
            InitCreatePostPage(category);
        }

        /// <summary>
        /// Create mode with an optional preset type; without one, the page opens on the post-type
        /// picker.
        /// </summary>
        public CreateOrEditPostPage(ClientPost.PostTypeEnum? postType = null)
        {
            FeedItem = null;
            _postPageMode = PostPageMode.NEW;
            // A group post is GOSSIP with a group, made through the GroupModel constructor; no
            // post type stands for a group, so any type given is its category and none shows the picker.
            Category category = postType.HasValue
                                    ? new Category(postType.Value)
                                    : null;

            InitCreatePostPage(category);
        }

        private void InitCreatePostPage(Category category)
        {
            InitializeComponent();
            // Rounds to the next full hour by adding one hour and subtracting the current minutes.
            // Example: at 14:37:20 this gives 15:37:20 − 37 min = 15:00:20, because seconds are
            // not removed.
            startDate = (DateTime.Now.AddHours(1.0)).Subtract(TimeSpan.FromMinutes(DateTime.Now.Minute));
            // With the example above, the end is 16:00:20.
            endDate = startDate.AddHours(1.0);
            _viewModel = new CreateOrEditPostPageModel(category) { ChooseCategory = ChoosePostType };

            ChildContent.BindingContext = _viewModel;
            
            SetTitleBarContents(ModalType.TitleWithBothButtons, TitleText, TextSend, TextCancel);
            SetTitleBarButtonState(true);
            EditorView.Placeholder = _viewModel.Placeholder;
            CrossMedia.Current.Initialize();
            TextCountLabel.TextColor = (Color) Application.Current.Resources["ddPostEditorCounterTextColor"];
            PostImages.Images = _images;
            PostCategoryCell.Tapped += PostOptionCategoryOrWeb;
            PostCategoryCell.AccessoryClicked += PostOptionCategoryOrWeb;
            PostDateCell.Tapped += DateSelection;
            PostDateCell.AccessoryClicked += DateSelection;
            PostLocationCell.Tapped += LocationSelection;
            PostLocationCell.AccessoryClicked += LocationAccessoryClicked;
            // Only the create path listens to the home-area switch, since the option can be
            // changed only when creating.
            PostHomeAreaCell.SwitchToggled += HomeAreaSwitchToggled;
            PostAttachemntCell.Tapped += OpenAttachmentsSelection;
            PostAttachemntCell.AccessoryClicked += OpenAttachmentsSelection;
            ErrorService.Instance.ErrorEventHandler += OnErrorEvent;
        }

        /// <summary>
        /// Closes this popup. Any exception is logged with the calling member's name (filled in by
        /// CallerMemberName) and not rethrown, so the async void handlers that call it do not crash
        /// the app.
        /// </summary>
        private async Task SafeRemovePopupPageAsync([CallerMemberName] string callerName = "")
        {
            try
            {
                await Navigation.RemovePopupPageAsync(this);
            }
            catch (Exception e)
            {
                Logger.Warn($"[{callerName}] Exception while poping popup: " + e.Message, e);
            }
        }

        /// <summary>
        /// Closes the page only when the deleted post is the one open here. In create mode FeedItem
        /// is null, so the lifted comparison uses null.
        /// </summary>
        private async void OnPostDeleted(object sender, PostService.ClientPostDeletedEventArgs e)
        {
            if (FeedItem?.PostId == e.ID)
            {
                await SafeRemovePopupPageAsync();
            }
        }

        /// <summary>
        /// Runs on every appearance, and the steps below depend on order. Edit data must be loaded
        /// first so that the post type and images are known before visibility is decided.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Starts fetching suggestion categories in the background without awaiting, so the
            // page appears at once.
            Task.Run(async () => await SuggestionService.Instance.FetchSuggestionCategoriesAsync());
            if (_postPageMode == PostPageMode.EDIT && FeedItem != null)
                PrepareEditMode();
            UpdateTextCounter();

            // A known post type, whether preset or taken from the edited item, starts with the
            // picker hidden; a null type shows the picker.
            hidePostTypeSelection = _viewModel.PostType != null;
            // Subscribed here and removed in OnDisappearing, so deletions are only handled while
            // the page is visible.
            PostService.Instance.ClientPostDeletedEvent += OnPostDeleted;

            CheckCategorySelectionVisibility();
            CheckImageCellVisibility();
            // These drag handlers are added here and removed in OnDisappearing, which keeps one
            // subscription per appearance.
            PostImages.OnStopDragging += OnStoppedDraggingImage;
            PostImages.OnStartDragging += OnStartedDraggingImage;
            PostImages.UpdateWhiteBorderAroundFirstImage();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            PostService.Instance.ClientPostDeletedEvent -= OnPostDeleted;
            //Remove Listener to not get event from other Pages
            MessagingCenter.Unsubscribe<object, string>(this, "AndroidTouchUpEvent");
            PostImages.OnStopDragging -= OnStoppedDraggingImage;
            PostImages.OnStartDragging -= OnStartedDraggingImage;
        }

        #endregion

        #region OnEvents

        /// <summary>
        /// Cancel closes the popup without saving anything.
        /// </summary>
        protected override async void OnLeftButtonTap(object sender, EventArgs e)
        {
            base.OnLeftButtonTap(sender, e);
            await SafeRemovePopupPageAsync();
        }

        /// <summary>
        /// The right button (Senden or Fertig) hands the work to SendPostAsync.
        /// </summary>
        protected override async void OnRightButtonTap(object sender, EventArgs e)
        {
            base.OnRightButtonTap(sender, e);
            await SendPostAsync();
        }

        #endregion

        private void PrepareEditMode()
        {
            // Loads the stored text, images and attachments into the editor, once per page
            // instance.
            if (_alreadyPreparedEditMode)
            {
                return;
            }

            _alreadyPreparedEditMode = true;

            EditorView.Editor.Text = FeedItem.Text;
            ArrowIcon.IsVisible = false; // arrow is hidden in edit mode
                                       
            // Looks the post up in PostService by id. When it is not found, the images are left
            // alone and the attachment list ends up empty.
            var post = PostService.Instance.GetClientPost(FeedItem.PostId);
            _oldImages = post?.ImagesList;
            // _images and _oldImageOrder are readonly and initialised, so this check in effect
            // depends on _oldImages.
            if (_images != null && _oldImages != null && _oldImageOrder != null)
            {
                _images.Clear();
                _oldImageOrder.Clear();
                foreach (MediaItem img in _oldImages)
                {
                    _oldImageOrder.Add(img.Id);
                    // Each stored image becomes a ReorderImage marked OLD that uses the
                    // compact-size URL, and it is added in stored order.
                    var newReorderImage = new ReorderImage(img.Id, MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(img, MediaItemSize.COMPACT), ImageKind.OLD);
                    _images.Add(newReorderImage);
                    AddImageToGallery(newReorderImage);
                }
            }

            // As with the images above, a post not stored here, or one without an attachments
            // list, counts as one without attachments.
            _viewModel.PostAttachments = new ObservableCollection<AttachmentItem>(post?.AttachmentsList?.Select(a => new AttachmentItem(a.Title, AttachmentUtil.GetAttachmentType(a.Title), a.Id, path: a.Url)) ?? Enumerable.Empty<AttachmentItem>());
            // Attachment summary: 0 gives "Keine", 1 gives "eine Datei" and 3 gives "3 Dateien".
            _viewModel.PostOptionAttachmentDetailText = _viewModel.PostAttachments.Count > 0 ? _viewModel.PostAttachments.Count == 1 ? "eine Datei" : $"{_viewModel.PostAttachments.Count} Dateien" : "Keine";

            if (post?.TypeEnumValue == ClientPost.PostTypeEnum.SUGGESTION)
            {
                var suggestionCategoryId = post.Suggestion.SuggestionCategory.Id;
                // The category id is set on the main thread because it is a bound view-model
                // property.
                Device.BeginInvokeOnMainThread(() =>
                {
                    _viewModel.PostOptionCategoryId = suggestionCategoryId;
                });
            }

            if (post?.TypeEnumValue == ClientPost.PostTypeEnum.SPECIAL_POST && 
                ClientPost.SpecialPostType == SharedEnvironmentConstants.SpecialPostTypeDorfHelfer)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The DorfHelfer type is lowercased before it is used as the category id.
                    _viewModel.PostOptionCategoryId = post.SpecialPost.DorfHelferType?.ToLower();
                });
            }
        }

        private void ChoosePostType(object sender, EventArgs e)
        {
            // Called when the CategoriesView picks a type. The new category replaces the old one
            // in the view model.
            var categories = sender as CategoriesView;

            var prevCategory = _viewModel.Category;
            _viewModel.Category = categories.ActiveCategory;

            // Switching to a different category clears the chosen sub-category and resets its
            // text, since the old choice belongs to another type. The first choice, with no
            // previous category, keeps them.
            if (prevCategory != null && !prevCategory.Equals(_viewModel.Category)
            )
            {
                _viewModel.PostOptionCategoryDetailText = "Bitte auswählen";
                _viewModel.PostOptionCategoryId = null;
            }

            UpdateTextCounter();

            EditorView.Placeholder = _viewModel.Placeholder;

            // Flips the state instead of setting it, on the assumption that the picker was showing
            // when a category was chosen.
            hidePostTypeSelection = !hidePostTypeSelection;
            CheckCategorySelectionVisibility();
            CheckImageCellVisibility();
        }

        /// <summary>
        /// Switches the page between two states: the content state, with the editor and the options
        /// allowed for the current type and flags, and the picker state, with every option hidden.
        /// </summary>
        private void CheckCategorySelectionVisibility()
        {
            if (hidePostTypeSelection)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    EditorView.Editor.Focus();
                });

                _viewModel.PostTypeSelectionCellVisible = false;
                _viewModel.ContentCellVisible = true;

                // reorder grid is only visble if some of the images are set
                if (_images == null || _images.Count == 0)
                {
                    _viewModel.ReorderGridHeight = 0;
                }

                var type = _viewModel.PostType;
                _viewModel.arrowIconSource = "chevron.png";
                // The date option shows for offer and seeking posts when the advanced flag is on,
                // and for happenings when happening creation is on.
                _viewModel.PostOptionDateVisible =
                        (advancedOfferSeekingEnabled && (ClientPost.PostTypeEnum.OFFER == type
                        || ClientPost.PostTypeEnum.SEEKING == type))
                        ||
                        (happeningCreationEnabled && (ClientPost.PostTypeEnum.HAPPENING == type)
                                                  ? true
                                                  : false);
                // The location cell is enabled for suggestions without any flag, but it is visible
                // for suggestions only when the SuggestionLocation feature is on.
                _viewModel.PostLocationCellIsEnable =
                    ClientPost.PostTypeEnum.SUGGESTION == type ||
                    (advancedOfferSeekingEnabled && (ClientPost.PostTypeEnum.OFFER == type
                                                    || ClientPost.PostTypeEnum.SEEKING == type))
                    ||
                    (happeningCreationEnabled && (ClientPost.PostTypeEnum.HAPPENING == type)
                                              ? true
                                              : false);

                _viewModel.PostOptionLocationVisible =
                    ClientPost.PostTypeEnum.SUGGESTION == type && FeatureManager.IsFeatureEnabled("DorfFunkFeatures.SuggestionLocation") ||
                    (advancedOfferSeekingEnabled && (ClientPost.PostTypeEnum.OFFER == type
                                                    || ClientPost.PostTypeEnum.SEEKING == type))
                    ||
                    (happeningCreationEnabled && (ClientPost.PostTypeEnum.HAPPENING == type)
                                              ? true
                                              : false);
                // The home-area option is offered only for posts outside a group, and it can be
                // changed only when creating, so edit mode shows the stored value.
                _viewModel.PostOptionHomeAreaVisible = homeAreaExclusiveOptionEnabled && _viewModel.Group == null;
                _viewModel.PostOptionHomeAreaEnabled = _postPageMode == PostPageMode.NEW;
                // The category option applies to suggestions, to offer and seeking posts with the
                // advanced flag, and to DorfHelfer special posts.
                _viewModel.PostOptionCategoryVisible = (ClientPost.PostTypeEnum.SUGGESTION)
                                                   .Equals(_viewModel.PostType)
                                                   || (advancedOfferSeekingEnabled && (ClientPost.PostTypeEnum.OFFER == type
                                                   || ClientPost.PostTypeEnum.SEEKING == type))
                                                   || ((ClientPost.PostTypeEnum.SPECIAL_POST)
                                                   .Equals(_viewModel.PostType)
                                                   && ClientPost.SpecialPostType == SharedEnvironmentConstants.SpecialPostTypeDorfHelfer);

                _viewModel.PostOptionAttachmentVisible = true;
            }
            else
            {
                // Picker state: the keyboard is closed, the image grid is collapsed and every
                // option cell is hidden.
                EditorView.Editor.Unfocus();
                _viewModel.ReorderGridHeight = 0;
                _viewModel.ContentCellVisible = false;
                _viewModel.PostTypeSelectionCellVisible = true;

                _viewModel.arrowIconSource = "chevronNotShow.png";
                _viewModel.PostOptionDateVisible = false;
                _viewModel.PostOptionLocationVisible = false;
                _viewModel.PostOptionHomeAreaVisible = false;
                _viewModel.PostOptionCategoryVisible = false;
                _viewModel.PostOptionAttachmentVisible = false;
            };

            // The Categories view follows the picker-cell state that was just chosen.
            Categories.IsVisible = _viewModel.PostTypeSelectionCellVisible;

            // Happenings refresh their date text from the current start, end and all-day values.
            if (ClientPost.PostTypeEnum.HAPPENING == _viewModel.PostType)
            {
                _viewModel.PostOptionDateDetailText = GetDateString(startDate, endDate, isAllDayEvent);
            }

            // Forces a layout pass so the visibility and height changes above take effect.
            ForceLayout();
        }

        private void PostSelectionTapped(object sender, EventArgs e)
        {
            // Edit mode ignores taps because the post type of an existing post cannot change.
            if (PostPageMode.EDIT.Equals(_postPageMode))
            {
                return;
            }

            hidePostTypeSelection = !hidePostTypeSelection;

            CheckCategorySelectionVisibility();
            // The image cell is only rechecked when switching back to the content state.
            if (hidePostTypeSelection)
            {
                CheckImageCellVisibility();
            }
        }

    }
}
