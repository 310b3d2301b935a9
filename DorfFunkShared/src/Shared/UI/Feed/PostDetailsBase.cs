/*
 * A base view model that turns a ClientPost into bindable display values for the feed, such as
 * text, author, like state, time and place label, and theme-dependent colours and icons. Derived
 * classes pass the post to the protected constructor, which fills every backing property through
 * its setter so that change notifications fire. Setters that affect derived values (colour scheme,
 * filter status, liking, creator, time) also raise notifications for those computed properties, so
 * bindings refresh together. Liking is sent through the event queue, and two instances count as
 * equal when their PostId values match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DorfFunkShared.Services.Organization;
using DorfFunkShared.Services.Organization.Exchange.Model;
using DorfFunkShared.Services.Organization.Model;
using DorfFunkShared.Shared.Util;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using de.bravavex.vellania.dd.SharedUI.Util.Media;
using RENLAVO.AppComponents;
using RENLAVO.PlatformComponents;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.PlatformComponents.Service.GeoArea;
using RENLAVO.PlatformComponents.Settings;
using IO.Swagger.Model;
using Xamarin.Forms;

namespace DorfFunkShared.Shared.UI.Feed {
    public abstract class PostDetailsBase : PropertyChangedViewModelBase {

        /// <summary>
        /// Replaces the post text in Text when FilterStatus is BLOCKED; FlaggedText below does the
        /// same for FLAGGED.
        /// </summary>
        protected const string BlockedText = "Funks dieser Person werden blockiert.";
        protected const string FlaggedText = "Dieser Funk wurde von dir gemeldet.";

        public const string DefaultProfilePicture = "icon_profile.png";
        public const string MoreParticipantsPicture = "ic_more_participants.png";

        /// <summary>
        /// Static fields are read from Application.Current.Resources when the type is first
        /// initialised, so the application resources must already be loaded before any
        /// PostDetailsBase is used.
        /// </summary>
        protected static readonly Color DarkSchemeSecondaryTextColor = (Color)Application.Current.Resources["ddPostDarkThemeAdditionalInformationTextColor"];
        protected static readonly Color LightSchemeSecondaryTextColor = (Color)Application.Current.Resources["ddPostLightThemeAdditionalInformationTextColor"];

        public bool LikesEnabled => FeatureManager.IsFeatureEnabled("DorfFunkFeatures.Likes");

        /// <summary>
        /// The like button is hidden for any post that carries a filter status, even when the likes
        /// feature is on.
        /// </summary>
        public bool IsLikeButtonVisible => LikesEnabled && !FilterStatus.HasValue;

        public bool NotBlockedNotFlagged => !FilterStatus.HasValue;

        public bool HappeningParticipationEnabled =>
            FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.happening.participation");

        public bool HappeningParticipationListEnabled =>
            FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.happening.list-participants");

        /// <summary>
        /// Starts as true, so the dark-scheme colours and icons apply until a derived class calls
        /// the setter.
        /// </summary>
        private bool _isDarkColorScheme = true;

        public bool IsDarkColorScheme {
            get { return _isDarkColorScheme; }
            // Raises notifications for every property that reads IsDarkColorScheme, so bound
            // colours and icons refresh on a scheme switch; a new property that depends on the
            // scheme must be added to this list.
            protected set {
                _isDarkColorScheme = value;
                OnPropertyChanged(nameof(IsDarkColorScheme));
                OnPropertyChanged(nameof(TextColor));
                OnPropertyChanged(nameof(SecondaryTextColor));
                OnPropertyChanged(nameof(CommentsResource));
                OnPropertyChanged(nameof(LikesResource));
                OnPropertyChanged(nameof(LikeButtonResource));
                OnPropertyChanged(nameof(BlockedTextColor));
                OnPropertyChanged(nameof(FlaggedTextColor));
            }
        }

        /// <summary>
        /// BlockedTextColor and FlaggedTextColor currently read the same resource keys, so blocked
        /// and flagged posts look the same.
        /// </summary>
        public Color BlockedTextColor => IsDarkColorScheme
            ? (Color)Application.Current.Resources["ddPostBlockedFlaggedTextColor"]
            : (Color)Application.Current.Resources["ddPostBlockedFlaggedLightThemeTextColor"];

        public Color FlaggedTextColor => IsDarkColorScheme
            ? (Color)Application.Current.Resources["ddPostBlockedFlaggedTextColor"]
            : (Color)Application.Current.Resources["ddPostBlockedFlaggedLightThemeTextColor"];

        /// <summary>
        /// The dark scheme picks the "_light" image names and the light scheme picks "_dark"; the
        /// like button below follows the same pairing.
        /// </summary>
        public string CommentsResource => IsDarkColorScheme
            ? "ic_feed_comments_light.png"
            : "ic_feed_comments_dark.png";

        public string LikesResource => IsDarkColorScheme
            ? "ic_feed_likes_light.png"
            : "ic_feed_likes_dark.png";


        private string DarkLikeButtonResource => IsLiked
            ? "btn_feed_liked_light.png"
            : "btn_feed_notliked_light.png";

        private string LightLikeButtonResource => IsLiked
            ? "btn_feed_liked_dark.png"
            : "btn_feed_notliked_dark.png";

        public string LikeButtonResource => IsDarkColorScheme
            ? DarkLikeButtonResource
            : LightLikeButtonResource;

        /// <summary>
        /// Blocked and flagged posts take their special colour whatever the scheme; otherwise the
        /// text is white on the dark scheme and black on the light one.
        /// </summary>
        public Color TextColor {
            get {
                switch (FilterStatus) {
                    case ClientPost.FilterStatusEnum.BLOCKED:
                        return BlockedTextColor;
                    case ClientPost.FilterStatusEnum.FLAGGED:
                        return FlaggedTextColor;
                    default:
                        return IsDarkColorScheme
                            ? (Color)Application.Current.Resources["ddWhite"]
                            : (Color)Application.Current.Resources["ddBlack"];
                }
            }
        }

        public FontAttributes TextFontAttributes {
            get {
                switch (FilterStatus) {
                    case ClientPost.FilterStatusEnum.BLOCKED:
                    case ClientPost.FilterStatusEnum.FLAGGED:
                        return FontAttributes.Italic;
                    default:
                        return FontAttributes.None;
                }
            }
        }

        /// <summary>
        /// Uses the static colours cached at type initialisation rather than reading the resource
        /// dictionary on each access.
        /// </summary>
        public Color SecondaryTextColor
            => IsDarkColorScheme
                ? DarkSchemeSecondaryTextColor
                : LightSchemeSecondaryTextColor;

        /// <summary>
        /// Each read of the getter builds a new Command. The handler passes the fixed key
        /// "OnPostLikeTapped", shared by all posts, and a one-second interval to Debouncer.
        /// </summary>
        public ICommand LikeTapped {
            get => new Command(async () => {
                await Debouncer.DebounceAsync("OnPostLikeTapped", async () => {
                    try {
                        // Chooses unlike or like from the current IsLiked value; this code does
                        // not change IsLiked or LikeCount itself.
                        if (IsLiked) {
                            await EventQueue.Instance.ForceQueueEventAsync(
                                new ClientUnlikePostRequest(PostId)
                            );
                        } else {
                            await EventQueue.Instance.ForceQueueEventAsync(
                                new ClientLikePostRequest(PostId)
                            );
                        }
                    } catch (DDRequestException e) {
                        // Only DDRequestException is caught and logged; any other exception leaves
                        // the lambda before the notifications below.
                        ServiceLogger.Error(e.Error, nameof(LikeTapped));
                    }

                    // Notifications are raised even after a logged failure, so bindings re-read
                    // IsLiked and LikeCount from their current backing values.
                    OnPropertyChanged(nameof(LikeTapped));
                    OnPropertyChanged(nameof(IsLiked));
                    OnPropertyChanged(nameof(LikeCount));
                }, TimeSpan.FromSeconds(1));
            });
        }


        private string _postId;
        public string PostId {
            get => _postId;
            protected set {
                _postId = value;
                OnPropertyChanged(nameof(PostId));
            }
        }

        private ClientPost.PostTypeEnum _itemType;
        public virtual ClientPost.PostTypeEnum ItemType {
            get => _itemType;
            protected set {
                _itemType = value;
                OnPropertyChanged(nameof(ItemType));
            }
        }

        private string _creatorId;
        public string CreatorId {
            get => _creatorId;
            protected set {
                _creatorId = value;
                // PersonName is notified too because its getter depends on CreatorId through
                // IsCreatedByCurrentUser.
                OnPropertyChanged(nameof(CreatorId));
                OnPropertyChanged(nameof(PersonName));
            }
        }

        /// <summary>
        /// A null CreatorId counts as not created by the current user; the comparison is an ordinal
        /// string equality with the stored person id.
        /// </summary>
        public bool IsCreatedByCurrentUser =>
            CreatorId != null && CreatorId.Equals(PlatformComponentsSettings.PersonId);

        private string _personName;

        public string PersonName {
            // For the user's own posts the stored name is ignored and "Du" is shown; a null stored
            // name becomes an empty string.
            get => IsCreatedByCurrentUser ? "Du" : _personName ?? "";
            protected set {
                _personName = value;
                OnPropertyChanged(nameof(PersonName));
            }
        }

        private string _personImageUrl;
        public string PersonImageUrl {
            get => _personImageUrl;
            protected set {
                _personImageUrl = value;
                OnPropertyChanged(nameof(PersonImageUrl));
            }
        }

        private string _personBigImageUrl;
        public string PersonBigImageUrl {
            get => _personBigImageUrl;
            protected set {
                _personBigImageUrl = value;
                OnPropertyChanged(nameof(PersonBigImageUrl));
            }
        }

        public OrganizationModel OrganizationModel { get; set; }

        private ClientPost.FilterStatusEnum? _filterStatus;

        /// <summary>
        /// Setting the status refreshes Text, colour, font and the like-button flags, since all of
        /// them switch on it.
        /// </summary>
        public ClientPost.FilterStatusEnum? FilterStatus {
            get { return _filterStatus; }
            protected set {
                _filterStatus = value;
                OnPropertyChanged(nameof(FilterStatus));
                OnPropertyChanged(nameof(Text));
                OnPropertyChanged(nameof(TextColor));
                OnPropertyChanged(nameof(TextFontAttributes));
                OnPropertyChanged(nameof(IsLikeButtonVisible));
                OnPropertyChanged(nameof(NotBlockedNotFlagged));
            }
        }

        private string _text;

        public string Text {
            get {
                // The stored _text is kept while the post is blocked or flagged, so clearing
                // FilterStatus brings the original text back.
                switch (FilterStatus) {
                    case ClientPost.FilterStatusEnum.BLOCKED:
                        return BlockedText;
                    case ClientPost.FilterStatusEnum.FLAGGED:
                        return FlaggedText;
                    default:
                        return _text;
                }
            }
            protected set {
                _text = value;
                OnPropertyChanged(nameof(Text));
            }
        }

        private long _commentCount;
        public long CommentCount {
            get => _commentCount;
            set {
                _commentCount = value;
                OnPropertyChanged(nameof(CommentCount));
            }
        }

        private bool _isLiked;
        public bool IsLiked {
            get => _isLiked;
            protected set {
                _isLiked = value;
                OnPropertyChanged(nameof(IsLiked));
                OnPropertyChanged(nameof(LikeButtonResource));
            }
        }

        private long _likeCount;
        public long LikeCount {
            get => _likeCount;
            protected set {
                _likeCount = value;
                OnPropertyChanged(nameof(LikeCount));
            }
        }

        private bool _isImageVisible;
        public bool IsImageVisible {
            get => _isImageVisible;
            protected set {
                _isImageVisible = value;
                OnPropertyChanged(nameof(IsImageVisible));
            }
        }

        /// <summary>
        /// A public field, so changing it raises no notification; TimeAndPlace is refreshed only
        /// when TimeString is set.
        /// </summary>
        public string TypeAndGeoAreaName = "";

        private string _timeString;

        public string TimeString {
            // Posts whose id starts with the temporary model-object prefix have not been published
            // yet and show "nicht veröffentlicht" instead of the stored time.
            get => PostId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.ModelObject), StringComparison.Ordinal) ? "nicht veröffentlicht" : _timeString;
            protected set {
                _timeString = value;
                OnPropertyChanged(nameof(TimeString));
                OnPropertyChanged(nameof(TimeAndPlace));
            }
        }

        private long postLastModified;

        public long PostLastModified {
            get => postLastModified;
            set {
                postLastModified = value;
                OnPropertyChanged(nameof(PostLastModified));
            }
        }

        public string TimeAndPlace => TimeString + TypeAndGeoAreaName;

        /// <summary>
        /// Assignments go through the property setters so notifications fire. FilterStatus is set
        /// before IsImageVisible, and CreatorId before anything that reads IsCreatedByCurrentUser.
        /// </summary>
        protected PostDetailsBase(ClientPost post) {
            if (post == null) {
                throw new ArgumentNullException(nameof(post));
            }

            PostId = post.ID;
            ItemType = post.TypeEnumValue;
            FilterStatus = post.FilterStatusEnumValue;
            // Null counts from the post become 0 and a null Liked becomes false.
            CommentCount = post.CommentCount ?? 0;
            CreatorId = post.Creator?.Id;
            PersonName = post.Creator?.FullName ?? "";
            PersonImageUrl = GetProfileImageForPerson(post.Creator);
            // Falls back to the default profile picture when no big-size URL is found, as
            // GetProfileImageForPerson does for thumbnails.
            PersonBigImageUrl =
                MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(post.Creator?.ProfilePicture, MediaItemSize.Big) ?? DefaultProfilePicture;
            Text = post.Text;
            IsLiked = post.Liked == true;
            LikeCount = post.LikeCount ?? 0;
            // For example, an unfiltered post whose first image has non-null Urls shows its image.
            // A post with an empty list, a null first entry or any filter status does not.
            IsImageVisible = !FilterStatus.HasValue
                             && post.ImagesList != null
                             && post.ImagesList.Count > 0
                             && post.ImagesList.First()?.Urls != null;
            TimeString = post.TimeString;

            var geoAreaString = "";
            // The type and place label is built only when the post type has a display name;
            // otherwise TypeAndGeoAreaName keeps its empty default.
            if (!string.IsNullOrEmpty(ClientPost.PostTypeEnumToName(ItemType))) {
                // The " · aus <area>" suffix is added only for creators other than the current
                // user who are not pensioners, and only when the geo-area lookup returns a
                // non-empty name.
                if (!IsCreatedByCurrentUser && post?.Creator?.StatusEnumValue != ClientPersonReference.PersonStatusEnum.PENSIONER) {
                    if (post?.Creator != null) {
                        geoAreaString =
                            GeoAreaService.Instance.GetNameOfGeoArea(post.GeoAreaId);

                        if (!string.IsNullOrEmpty(geoAreaString)) {
                            geoAreaString = " · aus " + geoAreaString;
                        }
                    }
                }

                // Posts in a gossip group omit the type part. For example, a non-group post whose
                // type name is "X", from another user in area "Y", gets " · in X · aus Y".
                TypeAndGeoAreaName = (string.IsNullOrEmpty(post.Gossip?.GroupId)
                                         ? " · in " + ClientPost.PostTypeEnumToName(ItemType)
                                         : "") + geoAreaString;
            }

            // For news items from an organisation tagged POLICE, the type part is replaced by " ·
            // in Blaulicht" while the geo-area suffix is kept.
            if (post.OrganizationId != null) {
                var organizationService = IoC.Resolve<IOrganizationService>(true);
                OrganizationModel = organizationService.GetOrganization(post.OrganizationId);
                // A null organisation or null tag list makes the condition false, so the label
                // stays as built above.
                if (OrganizationModel?.Tags?.Contains(
                        ClientOrganization.OrganizationTagsEnum.POLICE
                    ) == true && ItemType == ClientPost.PostTypeEnum.NEWS_ITEM) {
                    TypeAndGeoAreaName = " · in Blaulicht" + geoAreaString;
                }
            }
        }

        /// <summary>
        /// Returns the thumbnail-size URL of the person's profile picture, or the default picture
        /// when the person is null or no URL is found.
        /// </summary>
        protected static string GetProfileImageForPerson(ClientPersonReference clientPersonReference) {
            return (MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(
                        clientPersonReference?.ProfilePicture,
                        MediaItemSize.Thumb
                    )) ??
                DefaultProfilePicture;
        }

        /// <summary>
        /// Equality uses only PostId, so two view models of the same post are equal even if their
        /// likes or text differ.
        /// </summary>
        public override bool Equals(object obj) {
            return obj is PostDetailsBase post && PostId == post.PostId;
        }

        public override int GetHashCode() {
            // Adds a fixed offset to the PostId hash. Equal ids give equal hashes, matching
            // Equals, and a null PostId hashes to the offset alone.
            return -2113648141 + EqualityComparer<string>.Default.GetHashCode(PostId);
        }
    }

}
