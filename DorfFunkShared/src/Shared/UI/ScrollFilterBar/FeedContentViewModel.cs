/*
 * Holds the display state of one feed: the post type and optional group it shows, whether paging
 * has run out, and its item list. From these it derives the placeholder texts, the footer text and
 * padding, and whether the add and join buttons show. Each setter stores its value and raises
 * change notifications for the derived properties that read it, so bindings refresh. Setting Group
 * works out whether the join button shows, which in turn hides the add button.
 */
using IO.Swagger.Model;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Services;
using DorfFunkShared.UI.PagedFeedView;
using Xamarin.Forms;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using DorfFunkShared.Shared.UI.Common;
using DorfFunkShared.Services.Group.Model;

namespace DorfFunkShared.Shared.UI.ScrollFilterBar
{
    public class FeedContentViewModel : RefreshableViewModelBase
    {
        /// <summary>
        /// Null means no specific type, so both placeholder texts fall back to their default
        /// branch.
        /// </summary>
        private ClientPost.PostTypeEnum? _postType;
        public ClientPost.PostTypeEnum? PostType
        {
            get => _postType;
            set
            {
                _postType = value;
                OnPropertyChanged(nameof(FeedPlaceholderLabel1Text));
                OnPropertyChanged(nameof(FeedPlaceholderLabel2Text));
                OnPropertyChanged(nameof(AddButtonIsVisible));
                OnPropertyChanged(nameof(NoFurtherPostsText));
            }
        }

        private bool _fetchedEverything;
        public bool FetchedEverything
        {
            get => _fetchedEverything;
            set
            {
                _fetchedEverything = value;
                OnPropertyChanged(nameof(FeedFooterVisibility));
                OnPropertyChanged(nameof(NoFurtherPostsText));
            }
        }

        private bool _newFeedTimestampLimitReached;
        public bool NewFeedTimestampLimitReached
        {
            get => _newFeedTimestampLimitReached;
            set
            {
                _newFeedTimestampLimitReached = value;
                OnPropertyChanged(nameof(FeedFooterVisibility));
                OnPropertyChanged(nameof(NoFurtherPostsText));
            }
        }

        /// <summary>
        /// Paired with FeedPlaceholderLabel2Text to form one two-line empty-feed message, chosen by
        /// the same PostType switch.
        /// </summary>
        public string FeedPlaceholderLabel1Text
        {
            get
            {
                switch (PostType)
                {
                    case ClientPost.PostTypeEnum.NEWS_ITEM:
                        return "Aktuell gibt es keine";
                    case ClientPost.PostTypeEnum.HAPPENING:
                        return "Zurzeit stehen keine";
                    default:
                        return "Das lässt sich schnell ändern:";
                }
            }
        }

        public string FeedPlaceholderLabel2Text
        {
            get
            {
                switch (PostType)
                {
                    case ClientPost.PostTypeEnum.NEWS_ITEM:
                        return "Neuigkeiten.";
                    case ClientPost.PostTypeEnum.HAPPENING:
                        return "Veranstaltungen an.";
                    default:
                        return "Funk doch mal was!";
                }
            }
        }

        private bool _feedPlaceholderIsVisible = true;
        public bool FeedPlaceholderIsVisible
        {
            get => _feedPlaceholderIsVisible;
            set
            {
                _feedPlaceholderIsVisible = value;
                OnPropertyChanged(nameof(FeedPlaceholderIsVisible));
                OnPropertyChanged(nameof(FeedFooterVisibility));
                OnPropertyChanged(nameof(FeedFooterPadding));
            }
        }

        public string NoFurtherPostsText
        {
            get
            {
                // A limit of zero is treated as no day window and gives the channel-wide message;
                // otherwise a limit of 7, for example, yields the text ending in "letzten 7
                // Tagen".
                if (PostCountLimit() == 0)
                {
                    return "Es gibt keine weiteren Funks in diesem Kanal.";
                }

                return $"Es gibt keine weiteren Funks aus den letzten {PostCountLimit()} Tagen.";
            }
        }

        public BatchObservableCollection<FeedItemViewModel> Items
        {
            get;
        } = new BatchObservableCollection<FeedItemViewModel>();

        /// <summary>
        /// Delegates to the shared post service; the second argument is true only when Group is set
        /// and its Id is non-null.
        /// </summary>
        public int PostCountLimit()
        {
            return PostService.Instance.GetPostDayLimit(PostType, Group?.Id != null);
        }

        /// <summary>
        /// Fixed at construction: 100 on tablets and 68 on every other idiom.
        /// </summary>
        public double AddButtonSize { get; } = Device.Idiom == TargetIdiom.Tablet ? 100 : 68;

        /// <summary>
        /// Read once per instance, so a later change to the feature toggle only affects view models
        /// created afterwards.
        /// </summary>
        readonly bool happeningCreationEnabled = FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.happening.creation");

        public bool AddButtonIsVisible
        {
            // Hidden for news items, for happenings when happening creation is disabled, and
            // whenever the join button shows; for example, a null PostType with a non-joinable
            // group gives true.
            get
            {
                return !(PostType == ClientPost.PostTypeEnum.NEWS_ITEM || (PostType == ClientPost.PostTypeEnum.HAPPENING && !happeningCreationEnabled)) && !EnterGroupButtonIsVisible;
            }
        }

        private bool _enterGroupButtonIsVisible;
        public bool EnterGroupButtonIsVisible
        {
            get => _enterGroupButtonIsVisible;
            set
            {
                _enterGroupButtonIsVisible = value;
                OnPropertyChanged(nameof(EnterGroupButtonIsVisible));
                OnPropertyChanged(nameof(AddButtonIsVisible));
            }
        }

        /// <summary>
        /// The footer shows exactly when the placeholder is hidden, so the two never appear
        /// together.
        /// </summary>
        public bool FeedFooterVisibility
        {
            get => !FeedPlaceholderIsVisible;
        }

        public Thickness FeedFooterPadding
        {
            // The integer 0 converts implicitly to a Thickness of zero on all sides.
            get => FeedFooterVisibility ? new Thickness(32, 18, 32, 96) : 0;
        }

        private GroupModel _group;
        public GroupModel Group
        {
            set 
            {
                _group = value;
                // Assigning through the property setter also raises AddButtonIsVisible, so the add
                // button hides whenever the join button shows.
                EnterGroupButtonIsVisible = _group != null && _group.MembershipStatus.CanJoin();
                OnPropertyChanged(nameof(Group));
            }
            get => _group;
        }

        public FeedContentViewModel(GroupModel group = null)
        {
            // Goes through the Group setter so the join-button state is derived even for the
            // initial group.
            Group = group;
        }
    }
}
