/*
 * Collects the string keys for DorfFunk features as public constants on a FeatureBase subclass.
 * Two key styles sit side by side: reverse-domain identifiers under the dorffunk prefix, and short
 * names prefixed with "DorfFunkFeatures.". Sub-features reuse their parent's identifier plus a
 * dotted suffix, as the happening creation time key does under the happening creation key. Other
 * code holds copies of some of these strings, for example HappeningValueFeature.FeatureIdentifier
 * equals Happenings, so editing a value here breaks that equality.
 */
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;

namespace DorfFunkShared.Shared.Features
{
    /// <summary>
    /// Holds only constants, so keys are read as DorfFunkFeatures.Name without creating an
    /// instance.
    /// </summary>
    public class DorfFunkFeatures : FeatureBase
    {
        private const string Separator = ".";

        //Post Creation 
        public const string PostTypeSelection = "DorfFunkFeatures.PostTypeSelection";
        /// <summary>
        /// Reverse-domain key, unlike PostTypeSelection above it, which uses the class-name prefix.
        /// </summary>
        public const string NewPostTab = "de.welverel.vellania.dd.dorffunk.new-post-tab";

        //Types
        public const string Happenings = "de.welverel.vellania.dd.dorffunk.happening";

        //Happening Creation Options
        public const string HappeningCreation = "de.welverel.vellania.dd.dorffunk.happening.creation";
        /// <summary>
        /// Extends HappeningCreation with ".time", keeping this option under its parent's prefix.
        /// </summary>
        public const string HappeningCreationTime = "de.welverel.vellania.dd.dorffunk.happening.creation.time";

        /// <summary>
        /// Offers and Seekings have separate keys, but both types share the single
        /// OfferAndSeekingCreationOptions key.
        /// </summary>
        public const string Offers = "de.welverel.vellania.dd.dorffunk.offer";
        public const string Seekings = "de.welverel.vellania.dd.dorffunk.seeking";
        public const string OfferAndSeekingCreationOptions = "DorfFunkFeatures.OfferAndSeekingCreationOptions";

        /// <summary>
        /// Unlike Offers and Seekings, this key ends in the creation segment rather than stopping
        /// at the post type.
        /// </summary>
        public const string Suggestions = "de.welverel.vellania.dd.dorffunk.suggestion.creation";
        public const string SuggestionStatus = "DorfFunkFeatures.SuggestionStatus";
        public const string SuggestionLocation = "DorfFunkFeatures.SuggestionLocation";

        //Groups
        public const string Groups = "DorfFunkFeatures.Groups";
        /// <summary>
        /// Keyed under the group accessibility segment, separate from the short Groups key.
        /// </summary>
        public const string PrivateGroups = "de.welverel.vellania.dd.dorffunk.group.accessibility.approval-required";

        //Special Post Selection
        public const string SpecialPost = "de.welverel.vellania.dd.dorffunk.specialpost";

        //Post Detail 
        public const string Attachments = "de.welverel.vellania.dd.dorffunk.attachment";
        public const string Chat = "DorfFunkFeatures.Chat";
        public const string ChatMenu = "DorfFunkFeatures.ChatMenu";
        public const string ChatImages = "DorfFunkFeatures.ChatImages";
        public const string CommentImages = "DorfFunkFeatures.CommentImages";
        public const string ImageSorting = "DorfFunkFeatures.ImageSorting";
        public const string Likes = "DorfFunkFeatures.Likes";
        public const string Participated = "DorfFunkFeatures.Participated";
        /// <summary>
        /// Both happening participation keys extend the happening identifier, sharing its prefix
        /// with HappeningCreation.
        /// </summary>
        public const string HappeningParticipationList = "de.welverel.vellania.dd.dorffunk.happening.list-participants";
        public const string HappeningParticipation = "de.welverel.vellania.dd.dorffunk.happening.participation";
        public const string PostActionMenu = "DorfFunkFeatures.PostActionMenu";

        //Feed
        public const string FeedSorting = "DorfFunkFeatures.FeedSorting";

        public const string CommentPositionSharing = "DorfFunkFeatures.CommentPositionSharing";
        public const string HomeAreaExclusivePosts = "DorfFunkFeatures.HomeAreaExclusivePosts";

        /// <summary>
        /// Sits under the platform segment rather than the dorffunk one used by the other
        /// reverse-domain keys.
        /// </summary>
        public const string EmailVerificationActions = "de.welverel.vellania.dd.platform.email.verification";

        public const string GroupListMembers = "de.welverel.vellania.dd.dorffunk.group.list-members";

        public const string Conveniences = "de.welverel.vellania.dd.dorffunk.convenience";
        /// <summary>
        /// The autohidetab suffix pairs this tab key with a hide-when-empty variant.
        /// </summary>
        public const string ConveniencesHideEmptyTab = "de.welverel.vellania.dd.dorffunk.convenience.autohidetab";

        //Search Posts
        public const string PostSearch = "de.welverel.vellania.dd.dorffunk.post.search";

        //Feedback
        public const string Feedback = "DorfFunkFeatures.Feedback";

        //Deprecated
        public const string FeedBadge = "DorfFunkFeatures.FeedBadge";
        public const string FeedBadgeCount = "DorfFunkFeatures.FeedBadgeCount";
        public const string AppIconBadge = "DorfFunkFeatures.AppIconBadge";
        public const string AppIconBadgeIncludeFeed = "DorfFunkFeatures.AppIconBadgeIncludeFeed";
        public const string AppIconBadgeIncludeChat = "DorfFunkFeatures.AppIconBadgeIncludeChat";
        public const string GroupsTab = "DorfFunkFeatures.GroupsTab";
        public const string GroupBadge = "DorfFunkFeatures.GroupBadge";

        //must be used together with the corresponding backend feature
        public const string GroupCreation = "de.welverel.vellania.dd.dorffunk.group.creation";

        /// <summary>
        /// Volunteerings repeat the tab and autohidetab pairing used by Conveniences.
        /// </summary>
        public const string Volunteerings = "de.welverel.vellania.dd.dorffunk.volunteering";
        public const string VolunteeringsHideEmptyTab = "de.welverel.vellania.dd.dorffunk.volunteering.autohidetab";

        //Views of Posts - based on the last visit
        public const string PostViews = "de.welverel.vellania.dd.dorffunk.post.views";

        // If the group feed is visible in the community or only in the group tab
        public const string GroupFeedTabVisibility = "DorfFunkFeatures.GroupFeedTabVisibility";

        // Emergency aid organizations
        public const string EmergencyAidOrganizations = "de.welverel.vellania.dd.dorffunk.organizations.emergency-aid";
    }
}
