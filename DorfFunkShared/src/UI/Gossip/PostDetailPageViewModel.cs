/*
 * Turns a ClientPost into bindable state for a post detail screen. UpdateViewModel copies
 * counters, images and attachments on every call; author, text, type and theme are rebuilt only
 * when the post's last-modified value has changed. ApplyTheme then picks colours, a banner icon
 * and meta tags by post type, and when OrganizationModel is present its name, logo and emergency
 * colours are applied on top. Derived flags and texts are computed on read, so the setters of the
 * values they depend on raise change notifications for them. Happening participation, group
 * membership and comment restriction together decide which buttons, footer and comment editor are
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.Service.GeoArea;
using RENLAVO.PlatformComponents.Settings;
using RENLAVO.Xam.BaseUI;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using de.bravavex.vellania.dd.SharedUI.Util.Media;
using DorfFunkShared.Environment;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Documents.Model;
using DorfFunkShared.Services.Group;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Services.Organization.Exchange.Model;
using DorfFunkShared.Shared;
using DorfFunkShared.Shared.UI.Feed;
using DorfFunkShared.Shared.UI.Post.Attachment;
using DorfFunkShared.UI.PostComment;
using IO.Swagger.Model;
using Xamarin.Forms;
using static IO.Swagger.Model.ClientPost;

namespace DorfFunkShared.UI.Gossip
{
    public class PostDetailPageViewModel : PostDetailsBase
    {
        private string lastTimeEdited;
        private bool isLastTimeEditedVisible;
        /// <summary>
        /// Starts as true so the comment list shows its loading state until a caller sets
        /// CommentListIsLoading to false.
        /// </summary>
        private bool _commentListIsLoading = true;
        private bool _isParticipated;
        private long __participantCount;
        private bool isThereEnoughSpaceForParticipantPictures;
        private bool isListViewPlacholderVisible;
        private ObservableCollection<PostCommentViewModel> listPostComments;
        private bool showGalleryIndicator;
        private bool isUploadImageIndicatorVisible;
        private bool isEditingRowVisible;
        private string answeringTo;
        private bool isAnsweringRowVisible;
        private bool _isCommentingRestricted;
        private bool _isHiddenForOtherHomeAreas;
        private string _exclusiveViewIconSource;
        private string _exclusiveViewText;
        private Color _exclusiveViewTextColor;
        private GroupModel _group;
        /// <summary>
        /// Initialised to an empty collection so AttachmentsVisible can read Count before
        /// UpdateViewModel assigns any attachments.
        /// </summary>
        private ObservableCollection<AttachmentItem> _postAttachments = new ObservableCollection<AttachmentItem>();

        public bool PostMenuEnabled
        {
            get
            {
                return FeatureManager.IsFeatureEnabled("DorfFunkFeatures.PostActionMenu");
            }
        }

        public bool ImageSortEnabled
        {
            get
            {
                return FeatureManager.IsFeatureEnabled("DorfFunkFeatures.ImageSorting");
            }
        }

        public bool CommentImagesEnabled
        {
            get
            {
                return FeatureManager.IsFeatureEnabled("DorfFunkFeatures.CommentImages");
            }
        }

        public bool LocationEnabled
        {
            get
            {
                return FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.happening.creation");
            }
        }

        public bool AttachmentsEnabled
        {
            get
            {
                return FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.attachment");
            }
        }

        public string IsEditingCommentText
        {
            get
            {
                return "Kommentar bearbeiten";
            }
        }

        /// <summary>
        /// Suggestions say comments are restricted, every other type says they are disabled; the
        /// label is shown through IsPlaceholderRestrictionVisible.
        /// </summary>
        public string CommentsRestrictedText
        {
            get
            {
                return ItemType == PostTypeEnum.SUGGESTION
                    ? "Kommentare eingeschränkt"
                    : "Kommentare deaktiviert";
            }
        }

        public Color DescriptionBackgroundColor { get; set; }

        public string ImageUrl { get; set; }

        /// <summary>
        /// Only the setter is overridden. Several computed properties read ItemType, so the views
        /// bound to them are told to re-read whenever the type is assigned.
        /// </summary>
        public override PostTypeEnum ItemType
        {
            protected set
            {
                base.ItemType = value;
                OnPropertyChanged(nameof(TimeAndPlace));
                OnPropertyChanged(nameof(PostMenuIsVisible));
                OnPropertyChanged(nameof(IsButtonChatVisible));
            }
        }

        public List<Tag> Tags { get; set; }

        /// <summary>
        /// Tags is created only inside the last-modified branch of UpdateViewModel. The grid also
        /// stays hidden for blocked or flagged posts.
        /// </summary>
        public bool IsTagGridVisible
        {
            get
            {
                return Tags.Count > 0 && NotBlockedNotFlagged;
            }
        }

        /// <summary>
        /// The menu needs both its feature flag and a signed-in person; PersonId is null when
        /// nobody is signed in.
        /// </summary>
        public bool PostMenuIsVisible
        {
            get
            {
                return PostMenuEnabled && PlatformComponentsSettings.PersonId != null;
            }
        }


        public string LastTimeEdited
        {
            get
            {
                return lastTimeEdited;
            }
            set
            {
                lastTimeEdited = value;
                OnPropertyChanged("LastTimeEdited");
            }
        }

        /// <summary>
        /// The stored flag is combined with NotBlockedNotFlagged on read, so the edit stamp stays
        /// hidden for blocked or flagged posts even after UpdateViewModel sets it to true.
        /// </summary>
        public bool IsLastTimeEditedVisible
        {
            get
            {
                return NotBlockedNotFlagged && isLastTimeEditedVisible;
            }
            set
            {
                isLastTimeEditedVisible = value;
                OnPropertyChanged(nameof(IsLastTimeEditedVisible));
            }
        }

        public bool IsButtonMoreInfoVisible { get; set; }

        /// <summary>
        /// Chat with the author is offered only for non-news posts with a known creator, a
        /// signed-in user who is not that creator, a post that is not flagged, and the chat feature
        /// enabled.
        /// </summary>
        public bool IsButtonChatVisible
        {
            get
            {
                return ItemType != PostTypeEnum.NEWS_ITEM && PlatformComponentsSettings.PersonId != null
                                                          && CreatorId != null
                                                          && FilterStatus != FilterStatusEnum.FLAGGED
                                                          && FeatureManager.IsFeatureEnabled("DorfFunkFeatures.Chat")
                                                          && !IsCreatedByCurrentUser;
            }
        }

        public string MoreInfoUrl { get; set; }

        public bool IsHappeningParticipateVisible { get; set; }

        /// <summary>
        /// The button text and both colours are derived from this flag, so the setter notifies all
        /// three.
        /// </summary>
        public bool IsParticipated
        {
            get
            {
                return _isParticipated;
            }
            set
            {
                _isParticipated = value;
                OnPropertyChanged(nameof(ButtonParticipateText));
                OnPropertyChanged(nameof(ButtonParticipateTextColor));
                OnPropertyChanged(nameof(ButtonParticipateBackgroundColor));
            }
        }

        public string ButtonParticipateText
        {
            get
            {
                return IsParticipated ? "Du bist interessiert!" : "Ich bin interessiert!";
            }
        }

        /// <summary>
        /// Text and background colours swap between the two states: white text on the happening
        /// colour before joining, and happening-coloured text on white after.
        /// </summary>
        public Color ButtonParticipateTextColor
        {
            get
            {
                if (IsParticipated)
                {
                    return (Color)Application.Current.Resources["ddHappening"];
                }

                return (Color)Application.Current.Resources["ddWhite"];
            }
        }

        public Color ButtonParticipateBackgroundColor
        {
            get
            {
                if (IsParticipated)
                {
                    return (Color)Application.Current.Resources["ddWhite"];
                }

                return (Color)Application.Current.Resources["ddHappening"];
            }
        }

        public long ParticipantCount
        {
            get
            {
                return __participantCount;
            }
            set
            {
                __participantCount = value;
                OnPropertyChanged(nameof(ParticipantCountText));
                OnPropertyChanged(nameof(ParticipantCountLabelDecoration));
                OnPropertyChanged(nameof(IsHappeningParticipantPictureGridVisible));
            }
        }

        /// <summary>
        /// Zero or a negative count gives an invitation, exactly one gives a singular sentence, and
        /// larger counts are formatted with the number, for example 4 gives "4 Personen sind
        /// interessiert.".
        /// </summary>
        public string ParticipantCountText
        {
            get
            {
                if (ParticipantCount <= 0)
                {
                    return "Lass andere wissen, dass du interessiert bist!";
                }

                if (ParticipantCount.Equals(1))
                {
                    return "Eine Person ist interessiert.";
                }
                return ParticipantCount + " Personen sind interessiert.";
            }
        }

        /// <summary>
        /// When the participant list is disabled the label fills the row; otherwise it starts at
        /// the left, which leaves room beside it for the participant pictures.
        /// </summary>
        public LayoutOptions ParticipantCountLabelHorizontalOptions
        {
            get
            {
                if (!HappeningParticipationListEnabled)
                {
                    return LayoutOptions.FillAndExpand;
                }

                return LayoutOptions.Start;
            }
        }

        /// <summary>
        /// Underlined only when participation and its list are both enabled and at least one
        /// participant exists, which marks the label as something that leads to a list.
        /// </summary>
        public TextDecorations ParticipantCountLabelDecoration
        {
            get
            {
                if (!HappeningParticipationEnabled ||
                    !HappeningParticipationListEnabled ||
                    __participantCount <= 0)
                {
                    return TextDecorations.None;
                }
                return TextDecorations.Underline;
            }
        }

        /// <summary>
        /// Set from outside once the available width is known; the picture grid also depends on it,
        /// hence the extra notification.
        /// </summary>
        public bool IsThereEnoughSpaceForParticipantPictures
        {
            get
            {
                return isThereEnoughSpaceForParticipantPictures;
            }
            set
            {
                isThereEnoughSpaceForParticipantPictures = value;
                OnPropertyChanged(nameof(IsHappeningParticipantPictureGridVisible));
            }
        }

        /// <summary>
        /// All four conditions must hold. For example, with both features enabled and 3
        /// participants the grid still stays hidden until IsThereEnoughSpaceForParticipantPictures
        /// is true.
        /// </summary>
        public bool IsHappeningParticipantPictureGridVisible
        {
            get
            {
                return HappeningParticipationEnabled &&
                       HappeningParticipationListEnabled &&
                       __participantCount > 0 &&
                       IsThereEnoughSpaceForParticipantPictures;
            }
        }

        public string BackButton { get; set; }

        public bool IsListViewPlacholderVisible
        {
            get
            {
                return isListViewPlacholderVisible;
            }
            set
            {
                isListViewPlacholderVisible = value;
                OnPropertyChanged("IsListViewPlacholderVisible");
            }
        }

        public string TextListViewPlaceholder { get; set; }

        public ObservableCollection<PostCommentViewModel> ListPostComments
        {
            get
            {
                return listPostComments;
            }
            set
            {
                listPostComments = value;
                OnPropertyChanged("ListPostComments");
            }
        }

        public ObservableCollection<GalleryImage> GossipImageList { get; set; } = new ObservableCollection<GalleryImage>();
        public bool ShowGalleryIndicator
        {
            get
            {
                return showGalleryIndicator;
            }
            set
            {
                showGalleryIndicator = value;
                OnPropertyChanged(nameof(ShowGalleryIndicator));
            }
        }

        public bool IsUploadImageIndicatorVisible
        {
            get
            {
                return isUploadImageIndicatorVisible;
            }
            set
            {
                isUploadImageIndicatorVisible = value;
                OnPropertyChanged(nameof(IsUploadImageIndicatorVisible));
            }
        }

        public bool IsPendingNetwork { get; set; }
        /// <summary>
        /// Editing an existing comment changes which editor and placeholder are shown, so both
        /// derived properties are notified as well.
        /// </summary>
        public bool IsEditingRowVisible
        {
            get
            {
                return isEditingRowVisible;
            }
            set
            {
                isEditingRowVisible = value;
                OnPropertyChanged(nameof(IsEditingRowVisible));
                OnPropertyChanged(nameof(IsCommentEditorVisible));
                OnPropertyChanged(nameof(IsPlaceholderRestrictionVisible));
            }
        }

        public bool IsAnsweringRowVisible
        {
            get
            {
                return isAnsweringRowVisible;
            }
            set
            {
                isAnsweringRowVisible = value;
                OnPropertyChanged(nameof(IsAnsweringRowVisible));
            }
        }

        /// <summary>
        /// The setter stores the name with the prefix already applied, so assign only the bare
        /// name; writing back a value read from the getter adds the prefix a second time.
        /// </summary>
        public string AnsweringTo
        {
            get
            {
                return answeringTo;
            }
            set
            {
                answeringTo = "Antwort an: " + value;
                OnPropertyChanged(nameof(AnsweringTo));
            }
        }

        /// <summary>
        /// Defaults to 2 and is lowered to 1 by UpdateViewModel when images are shown; there is no
        /// change notification, so the value is picked up only when the view binds after that.
        /// </summary>
        public int ThinLineHeight { get; set; } = 2;

        public bool IsCommentingRestricted
        {
            get
            {
                return _isCommentingRestricted;
            }
            set
            {
                _isCommentingRestricted = value;
                OnPropertyChanged(nameof(IsCommentingRestricted));
            }
        }

        public bool IsHiddenForOtherHomeAreas
        {
            get
            {
                return _isHiddenForOtherHomeAreas;
            }
            protected set
            {
                _isHiddenForOtherHomeAreas = value;
                OnPropertyChanged(nameof(IsHiddenForOtherHomeAreas));
            }
        }

        public string ExclusiveViewIconSource
        {
            get
            {
                return _exclusiveViewIconSource;
            }
            protected set
            {
                _exclusiveViewIconSource = value;
                OnPropertyChanged(nameof(ExclusiveViewIconSource));
            }
        }

        public string ExclusiveViewText
        {
            get
            {
                return _exclusiveViewText;
            }
            protected set
            {
                _exclusiveViewText = value;
                OnPropertyChanged(nameof(ExclusiveViewText));
            }
        }

        public Color ExclusiveViewTextColor
        {
            get
            {
                return _exclusiveViewTextColor;
            }
            protected set
            {
                _exclusiveViewTextColor = value;
                OnPropertyChanged(nameof(ExclusiveViewTextColor));
            }
        }

        /// <summary>
        /// Set from the gossip theme once a group has been loaded, or cleared when the post has no
        /// group. Membership, the join button, the editor and the footer height all depend on it,
        /// so each is notified.
        /// </summary>
        public GroupModel Group
        {
            get
            {
                return _group;
            }
            set
            {
                _group = value;
                OnPropertyChanged(nameof(Group));
                OnPropertyChanged(nameof(IsGroupJoined));
                OnPropertyChanged(nameof(IsJoinGroupButtonVisible));
                OnPropertyChanged(nameof(IsCommentEditorVisible));
                OnPropertyChanged(nameof(CommentsFooterHeight));
            }
        }

        /// <summary>
        /// True only for an Approved membership; a null Group gives false.
        /// </summary>
        public bool IsGroupJoined => Group?.MembershipStatus == MembershipStatus.Approved;

        public bool IsJoinGroupButtonVisible => Group != null && !IsGroupJoined;

        /// <summary>
        /// Under a comment restriction the editor appears only while an existing comment is being
        /// edited. Otherwise it is shown for posts without a group, or when the user's group
        /// membership is approved. For example, an unrestricted group post with a pending
        /// membership hides the editor and shows the join button instead.
        /// </summary>
        public bool IsCommentEditorVisible => IsCommentingRestricted ? IsEditingRowVisible : Group == null || IsGroupJoined;

        public bool IsPlaceholderRestrictionVisible => IsCommentingRestricted && !IsEditingRowVisible;

        /// <summary>
        /// The footer grows from 25 to 80 while the join button is visible, to make room for it
        /// below the comments.
        /// </summary>
        public int CommentsFooterHeight => IsJoinGroupButtonVisible ? 80 : 25;

        public bool CommentListIsLoading
        {
            get
            {
                return _commentListIsLoading;
            }
            set
            {
                _commentListIsLoading = value;
                OnPropertyChanged(nameof(CommentListIsLoading));
            }
        }

        public bool IsProfileInfoIconVisible => OrganizationModel != null;

        public ObservableCollection<AttachmentItem> PostAttachments
        {
            get
            {
                return _postAttachments;
            }
            set
            {
                _postAttachments = value;
                OnPropertyChanged(nameof(PostAttachments));
                OnPropertyChanged(nameof(AttachmentsVisible));
            }
        }

        /// <summary>
        /// Requires both the attachment feature and at least one item. It is re-notified from the
        /// PostAttachments setter, not when items are added to the existing collection.
        /// </summary>
        public bool AttachmentsVisible => AttachmentsEnabled && PostAttachments.Count > 0;

        /// <summary>
        /// The base constructor receives the post first; UpdateViewModel then fills the fields of
        /// this class. The placeholder starts hidden.
        /// </summary>
        public PostDetailPageViewModel(ClientPost post) : base(post)
        {
            IsListViewPlacholderVisible = false;
            UpdateViewModel(post);
        }

        /// <summary>
        /// Can be called again with a fresh copy of the same post. Counters, filter status, images,
        /// attachments and participation are refreshed on every call, while the block guarded by
        /// PostLastModified runs only when the post's LastModified differs from the stored value. A
        /// null post throws before any state is touched.
        /// </summary>
        public void UpdateViewModel(ClientPost post)
        {
            if (post == null)
            {
                throw new ArgumentNullException(nameof(post));
            }

            PostId = post.ID;
            // Missing counters and like state from the server default to 0 and false.
            CommentCount = post.CommentCount ?? 0;
            IsLiked = post.Liked ?? false;
            LikeCount = post.LikeCount ?? 0;
            FilterStatus = post.FilterStatusEnumValue;

            // The profile image is set here only when a creator exists; creator-less happenings
            // and news items get their image from the theme methods instead.
            if (post?.Creator != null)
            {
                PersonImageUrl = GetProfileImageForPerson(post?.Creator);
            }

            // Images are shown only for posts with no filter status and at least one image;
            // ImagesList being null also gives false, because the lifted comparison null > 0 is
            // false.
            IsImageVisible = FilterStatus == null && post.ImagesList?.Count > 0;
            if (IsImageVisible)
            {
                // Entries without URLs are skipped. A missing crop definition falls back to the
                // whole image, with relative width and height 1 and offsets 0, and IsCropped
                // records whether a crop was defined.
                GossipImageList = new ObservableCollection<GalleryImage>(post.ImagesList
                    .Where(mi => mi?.Urls != null)
                    .Select(mi => new GalleryImage
                    {
                        ImageSource = MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(mi, MediaItemSize.medium, true),
                        PlaceholderSource = "placeholder",
                        ErrorPlaceholderSource = "placeholder_error",
                        IsCropped = mi.RelativeImageCropDefinition != null,
                        CropRelativeHeight = mi.RelativeImageCropDefinition?.RelativeHeight ?? 1.0f,
                        CropRelativeWidth = mi.RelativeImageCropDefinition?.RelativeWidth ?? 1.0f,
                        CropRelativeOffsetX = mi.RelativeImageCropDefinition?.RelativeOffsetX ?? 0f,
                        CropRelativeOffsetY = mi.RelativeImageCropDefinition?.RelativeOffsetY ?? 0f
                    }));
                ThinLineHeight = 1;
            }

            // Attachment types are derived from the title, so the file extension in the title
            // decides which type an attachment is shown as.
            if (AttachmentsEnabled && post.AttachmentsList.Count > 0)
            {
                PostAttachments = new ObservableCollection<AttachmentItem>(post.AttachmentsList.Select(a => new AttachmentItem(a.Title, AttachmentUtil.GetAttachmentType(a.Title), a.Id, path: a.Url)));
            }

            // Comparing against the stored last-modified value avoids rebuilding tags and theme
            // when nothing changed. Tags are recreated inside the block, so themes do not append
            // duplicates on repeated calls.
            if (PostLastModified != post.LastModified)
            {

                // CreatorId is assigned before the restriction check below, which compares it with
                // the signed-in person.
                CreatorId = post.Creator?.Id;
                PersonName = post.Creator?.FullName ?? "";
                // ItemType must be set before ApplyTheme, whose switch reads it; the overridden
                // setter also notifies the type-dependent properties.
                ItemType = post.TypeEnumValue;
                // Only people other than the creator are restricted, and only when CommentsAllowed
                // is explicitly false; a null value counts as allowed.
                IsCommentingRestricted = PlatformComponentsSettings.PersonId != CreatorId &&
                                         !(post.CommentsAllowed ?? true);
                IsDarkColorScheme = true;
                Text = post.Text;
                // An existing list is kept so loaded comments survive a refresh of the post.
                if (ListPostComments == null)
                {
                    ListPostComments = new ObservableCollection<PostCommentViewModel>();
                }
                TextListViewPlaceholder = ("Noch herrscht Funkstille.\n" + (IsCreatedByCurrentUser ? "Nur Geduld..." : "Jetzt mitfunken!"));
                TimeString = post.TimeString;
                // The edit stamp is shown only when a modification time exists and differs from
                // the creation time; it is never hidden again here once set.
                if (post.LastModified != null && post.LastModified != post.Created)
                {
                    IsLastTimeEditedVisible = true;
                    LastTimeEdited = post.LastModifiedString;
                }
                PostLastModified = post.LastModified ?? 0L;
                // The list is recreated before ApplyTheme because every theme method adds its meta
                // tags to it.
                Tags = new List<Tag>();
                IsHiddenForOtherHomeAreas = post.HiddenForOtherHomeAreas;
                // The exclusive banner text is set for every post type; whether it shows is
                // governed by IsHiddenForOtherHomeAreas.
                ExclusiveViewText = "Exklusiv für " + GeoAreaService.Instance.GetNameOfGeoArea(post.GeoAreaId);

                ApplyTheme(post);

                OnPropertyChanged(nameof(IsButtonChatVisible));
            }
            // Runs outside the guarded block, so participation changes are picked up even when
            // LastModified stays the same.
            SetHappeningParticipated(post);

            // GossipImageList is replaced rather than changed, and several of these properties
            // have plain setters, so their views are refreshed explicitly here.
            OnPropertyChanged(nameof(GossipImageList));
            OnPropertyChanged(nameof(IsImageVisible));
            OnPropertyChanged(nameof(PersonImageUrl));
            OnPropertyChanged(nameof(IsButtonChatVisible));
            OnPropertyChanged(nameof(IsLastTimeEditedVisible));
            OnPropertyChanged(nameof(IsTagGridVisible));
        }

        /// <summary>
        /// Order matters: the type-specific theme runs first, then the organization theme overrides
        /// name, picture and, for emergency news, colours. The pending-network flag is computed
        /// last. For gossip posts the group lookup finishes after this method returns.
        /// </summary>
        private void ApplyTheme(ClientPost post)
        {
            switch (ItemType)
            {
                case PostTypeEnum.HAPPENING:
                    SetThemeForHappening(post);
                    break;
                case PostTypeEnum.OFFER:
                    SetThemeForOffer();
                    break;
                case PostTypeEnum.SEEKING:
                    SetThemeForSeeking();
                    break;
                case PostTypeEnum.NEWS_ITEM:
                    SetThemeForNewsItem(post);
                    break;
                case PostTypeEnum.SUGGESTION:
                    SetThemeForSuggestion(post);
                    break;
                case PostTypeEnum.SPECIAL_POST:
                    SetThemeForSpecialPost(post);
                    break;
                default:
                    SetThemeForGossipAsync(post);
                    break;
            }
            if (OrganizationModel != null)
            {
                SetThemeForOrganizationPost(post);
            }

            // A post whose id carries the offline temporary-id prefix was created locally and is
            // not yet confirmed by the server. The comparison is ordinal, so the match is exact
            // and case-sensitive.
            IsPendingNetwork = PostId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.OFFLINE_IN_VIEW),
                                                 StringComparison.Ordinal);

            OnPropertyChanged(nameof(IsPendingNetwork));
        }

        private void SetThemeForSpecialPost(ClientPost post)
        {
            DescriptionBackgroundColor = (Color) Application.Current.Resources["ddSpecialPost"];
            ExclusiveViewIconSource = "exclusive_banner_icon_suggestion.png";
            ExclusiveViewTextColor = (Color) Application.Current.Resources["ddSpecialPost"];

            // Only special posts of the helper type add a tag, and only when a display name exists
            // for their helper type.
            if (ClientPost.SpecialPostType == SharedEnvironmentConstants.SpecialPostTypeDorfHelfer)
            {
                string dorfHelferTypeName = SpecialPostHelper.GetDorfHelferTypeDisplayNameFromEnum(post.SpecialPost.DorfHelferTypeEnumValue);
                if (!string.IsNullOrEmpty(dorfHelferTypeName))
                {
                    Tags.Add(new Tag { Icon = "btn_menu_dorfhelfer_inactive", Text = dorfHelferTypeName });
                }
            }
        }

        /// <summary>
        /// Does nothing for non-happening posts. The setters of IsParticipated and ParticipantCount
        /// already notify their derived properties; the explicit notifications here cover the
        /// values themselves and the plain IsHappeningParticipateVisible.
        /// </summary>
        private void SetHappeningParticipated(ClientPost post)
        {
            if (post == null || post.TypeEnumValue != PostTypeEnum.HAPPENING)
            {
                return;
            }

            IsHappeningParticipateVisible = HappeningParticipationEnabled;
            // A missing happening or a null Participated flag both count as not participating, and
            // a missing count becomes 0.
            IsParticipated = post.Happening?.Participated == true;
            ParticipantCount = post.Happening?.ParticipantCount ?? 0;

            OnPropertyChanged(nameof(IsHappeningParticipateVisible));
            OnPropertyChanged(nameof(IsParticipated));
            OnPropertyChanged(nameof(ParticipantCount));
        }

        private async void SetThemeForHappening(ClientPost post)
        {
            DescriptionBackgroundColor = (Color)Application.Current.Resources["ddHappening"];
            ExclusiveViewIconSource = "exclusive_banner_icon_happenings.png";
            ExclusiveViewTextColor = (Color)Application.Current.Resources["ddHappening"];

            // Imported happenings have no creator, so the event site's name and picture stand in,
            // with a default name and a bundled icon when they are missing.
            if (post.Creator == null)
            {
                PersonName = post?.Happening?.SiteName ?? "DorfNews";
                PersonImageUrl = MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(
                                                  post?.Happening?.SitePicture,
                                                  MediaItemSize.small) ??
                                              "btn_menu_news_inactive.png";
            }

            if (post.Happening?.StartTime != null)
            {
                // The server timestamps are converted to local time before formatting, so the
                // shown dates follow the device's time zone.
                DateTime start = DateTimeUtils.toDateTimeLocal((long)post.Happening.StartTime);
                string date;
                // A null AllDayEvent is treated as all-day. An all-day event shows a day range
                // only when a non-zero end falls on a later local date; otherwise it shows the
                // start day alone.
                if (post.Happening.AllDayEvent ?? true)
                {
                    if (post.Happening.EndTime != null &&
                        post.Happening.EndTime != 0 &&
                        DateTimeUtils.toDateTimeLocal((long)post.Happening.EndTime).Date > start.Date)
                    {
                        date = string.Format("{0:d. MMM.} - {1:d. MMM.}", start,
                                             DateTimeUtils.toDateTimeLocal((long)post.Happening.EndTime));
                    }
                    else
                    {
                        date = start.ToString("d. MMM.");
                    }
                }
                else
                {
                    // Timed events show a time range when the end is after the start. It is
                    // shortened to start date and time plus end time on the same day, and written
                    // out in full across days; without a valid end only the start is shown.
                    if (post.Happening.EndTime != null && post.Happening.EndTime > post.Happening.StartTime)
                    {
                        DateTime end = DateTimeUtils.toDateTimeLocal((long)post.Happening.EndTime);
                        if (end.Date == start.Date)
                        {
                            date = string.Format("{0:d. MMM. HH:mm} Uhr - {1:HH:mm} Uhr", start, end);
                        }
                        else
                        {
                            date = string.Format("{0:d. MMM. HH:mm} Uhr - {1:d. MMM. HH:mm} Uhr", start, end);
                        }
                    }
                    else
                    {
                        date = string.Format("{0:d. MMM. HH:mm} Uhr", start);
                    }
                }

                Tags.Add(new Tag { Icon = "ic_meta_date", Text = date });
            }

            // The location tag prefers the custom address's GPS and name, then its street, zip and
            // city text, and finally the venue's name with the venue address coordinates.
            if (post.Happening?.CustomAddress != null ||
                post.Happening?.Venue != null)
            {
                GPSLocation location =
                    post.Happening?.CustomAddress?.GpsLocation ??
                    post.Happening?.VenueAddress?.GpsLocation;
                Tags.Add(new Tag
                {
                    Icon = "ic_meta_location",
                    Text = post.Happening?.CustomAddress?.Name ?? post.Happening?.CustomAddress?.StreetZipCityString ?? post.Happening?.Venue,
                    Location = CurrentLocationService.GpsLocationToPosition(location)
                });
            }
            // The organizer wins over the author name; blank strings are skipped in both cases.
            if (!string.IsNullOrWhiteSpace(post.Happening?.Organizer))
            {
                Tags.Add(new Tag { Icon = "ic_meta_author", Text = post.Happening.Organizer });
            }
            else if (!string.IsNullOrWhiteSpace(post.Happening?.AuthorName))
            {
                Tags.Add(new Tag { Icon = "ic_meta_author", Text = post.Happening.AuthorName });
            }

            // The button is shown only if the URL could be rebuilt with tracking parameters, since
            // AddTrackingParametersToUrl returns null on failure.
            if (!string.IsNullOrWhiteSpace(post?.Happening?.Url))
            {
                MoreInfoUrl = AddTrackingParametersToUrl(post.Happening.Url);
                IsButtonMoreInfoVisible = MoreInfoUrl != null;
            }
        }

        private void SetThemeForOffer()
        {
            DescriptionBackgroundColor = (Color)Application.Current.Resources["ddOffer"];
            ExclusiveViewIconSource = "exclusive_banner_icon_offer.png";
            ExclusiveViewTextColor = (Color)Application.Current.Resources["ddOffer"];
        }

        private void SetThemeForSeeking()
        {
            DescriptionBackgroundColor = (Color)Application.Current.Resources["ddSeeking"];
            ExclusiveViewIconSource = "exclusive_banner_icon_seeking.png";
            ExclusiveViewTextColor = (Color)Application.Current.Resources["ddSeeking"];
        }

        private void SetThemeForNewsItem(ClientPost post)
        {
            // News items always show the source site as the author, falling back to a default name
            // and bundled icon.
            PersonName = post?.NewsItem?.SiteName ?? "DorfNews";
            PersonImageUrl = MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(
                                                  post?.NewsItem?.SitePicture,
                                                  MediaItemSize.unspecified,
                                                  false) ??
                                              "btn_menu_news_inactive.png";
            DescriptionBackgroundColor = (Color)Application.Current.Resources["ddNews"];
            ExclusiveViewIconSource = "exclusive_banner_icon_news.png";
            ExclusiveViewTextColor = (Color)Application.Current.Resources["ddNews"];

            if (post?.NewsItem?.AuthorName != null)
            {
                Tags.Add(new Tag { Icon = "ic_meta_author", Text = post.NewsItem.AuthorName });
            }
            if (post?.NewsItem?.Categories != null)
            {
                Tags.Add(new Tag { Icon = "ic_meta_category", Text = post.NewsItem.Categories });
            }
            if (!string.IsNullOrWhiteSpace(post?.NewsItem?.Url))
            {
                MoreInfoUrl = AddTrackingParametersToUrl(post.NewsItem.Url);
                IsButtonMoreInfoVisible = MoreInfoUrl != null;
            }
        }

        private void SetThemeForOrganizationPost(ClientPost post)
        {
            // Each field falls back to the value already set by the type theme when the
            // organization lacks a name or logo.
            PersonName = OrganizationModel?.Name ?? PersonName;
            PersonImageUrl = OrganizationModel?.LogoImage != null ?
                                 MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(
                                     OrganizationModel.LogoImage,
                                     MediaItemSize.unspecified) :
                                 PersonImageUrl;

            // Emergency colours replace the news colours only for news posts from organizations
            // tagged as emergency; the banner icon stays the news icon.
            if (OrganizationModel?.Tags?.Contains(ClientOrganization.OrganizationTagsEnum.EMERGENCY) == true &&
                ItemType == PostTypeEnum.NEWS_ITEM)
            {
                SetThemeForEmergencyAid();
            }
        }

        private void SetThemeForEmergencyAid()
        {
            DescriptionBackgroundColor = (Color)Application.Current.Resources["ddEmergencyAidColor"];
            ExclusiveViewTextColor = (Color)Application.Current.Resources["ddEmergencyAidColor"];
        }

        private void SetThemeForSuggestion(ClientPost post)
        {
            DescriptionBackgroundColor = (Color)Application.Current.Resources["ddSuggestion"];
            ExclusiveViewIconSource = "exclusive_banner_icon_suggestion.png";
            ExclusiveViewTextColor = (Color)Application.Current.Resources["ddSuggestion"];
            // Location text falls back from the address name, to the street and city string, to a
            // generic map label. A bare ", " counts as no street text. All three variants carry
            // the same GPS position.
            if (post.Suggestion?.CustomAddress != null)
            {
                if (post.Suggestion?.CustomAddress?.Name != null)
                {
                    Tags.Add(new Tag
                    {
                        Icon = "ic_meta_location",
                        Text = post.Suggestion?.CustomAddress?.Name,
                        Location = CurrentLocationService.GpsLocationToPosition(post.Suggestion?.CustomAddress?.GpsLocation)
                    });
                }
                else if (post.Suggestion?.CustomAddress?.StreetCityString != null &&
                    post.Suggestion?.CustomAddress?.StreetCityString != ", ")
                {
                    Tags.Add(new Tag
                    {
                        Icon = "ic_meta_location",
                        Text = post.Suggestion?.CustomAddress?.StreetCityString,
                        Location = CurrentLocationService.GpsLocationToPosition(post.Suggestion?.CustomAddress?.GpsLocation)
                    });
                }
                else
                {
                    Tags.Add(new Tag
                    {
                        Icon = "ic_meta_location",
                        Text = "Zur Karte",
                        Location = CurrentLocationService.GpsLocationToPosition(post.Suggestion?.CustomAddress?.GpsLocation)
                    });
                }
            }

            // The status tag needs its feature flag as well as a status value.
            if (FeatureManager.IsFeatureEnabled("DorfFunkFeatures.SuggestionStatus") &&
                post.Suggestion?.SuggestionStatusEnumValue != null)
            {
                Tags.Add(new Tag
                {
                    Icon = "ic_meta_status",
                    Text = SuggestionService.SuggestionStatusToString(post.Suggestion.SuggestionStatusEnumValue)
                });
            }
            if (post.Suggestion?.SuggestionCategory?.DisplayName != null)
            {
                Tags.Add(new Tag { Icon = "ic_meta_category", Text = post.Suggestion.SuggestionCategory.DisplayName });
            }
        }

        /// <summary>
        /// Called without being awaited, so ApplyTheme continues while the group loads.
        /// ConfigureAwait(true) resumes on the captured context before Group is assigned, and the
        /// Group setter then notifies the membership-dependent properties. Group posts set only the
        /// background colour here, not the banner icon or text colour.
        /// </summary>
        private async void SetThemeForGossipAsync(ClientPost post)
        {
            if (post.Gossip?.GroupId != null)
            {
                DescriptionBackgroundColor = (Color)Application.Current.Resources["ddGroup"];
                GroupModel group = await IoC.Resolve<IGroupService>(true).GetGroupAsync(post.Gossip.GroupId).ConfigureAwait(true);
                Group = group;
            }
            else
            {
                Group = null;
                DescriptionBackgroundColor = (Color)Application.Current.Resources["ddGossip"];
                ExclusiveViewIconSource = "exclusive_banner_icon_gossip.png";
                ExclusiveViewTextColor = (Color)Application.Current.Resources["ddGossip"];
            }
        }

        /// <summary>
        /// Appends fixed source and medium parameters to the existing query. For example, a query
        /// of "?id=5" has its "?" stripped to "id=5", and the result is
        /// "id=5&amp;utm_source=dorffunk&amp;utm_medium=app". Any parsing exception is logged and
        /// turns into null, which callers use to hide the more-info button.
        /// </summary>
        private static string AddTrackingParametersToUrl(string url)
        {
            try
            {
                var urlBuilder = new UriBuilder(url);
                string query = urlBuilder.Query;
                if (query.StartsWith("?", StringComparison.InvariantCultureIgnoreCase))
                {
                    query = query.Substring(1);
                }

                // The separator is added only when some query remains after stripping, so a URL
                // without a query gets the parameters without a leading "&".
                if (query.Length > 1)
                {
                    query += "&";
                }

                query += "utm_source=dorffunk&utm_medium=app";

                urlBuilder.Query = query;

                return urlBuilder.Uri.ToString();
            }
            catch (Exception e)
            {
                Logger.Error("Could not parse url '" + url + "': " + e.Message, e);
                return null;
            }
        }
    }
}
