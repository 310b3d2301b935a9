/*
 * View model for a post search page that holds result items and a set of flags deciding which
 * placeholders, footer and layout the page shows. The view binds to it. Each flag's setter raises
 * change notifications for the computed properties that read it, so those read-only properties
 * stay current without their own setters. Searching is done by the injected command. The
 * constructor reads a color from the running application's resources, so an Application with that
 * key must exist first.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using DorfFunkShared.UI.PagedFeedView;
using Xamarin.Forms;

namespace DorfFunkShared.Shared.UI.PostSearch
{
    class PostSearchContentPageViewModel : PropertyChangedViewModelBase
    {
        bool _isSearchbarActive;

        bool _isPlaceholderVisible;
        bool _isEndFooterVisible;

        bool _textLenghtSufficient;
        /// <summary>
        /// Starts true, so NoFindingsPlaceholderVerticalOptions begins as Start until the view
        /// reports otherwise.
        /// </summary>
        bool _isKeyboardActive = true;

        ObservableCollection<FeedItemViewModel> _postListItems;

        public PostSearchContentPageViewModel(ICommand searchCommand)
        {
            _postListItems = new ObservableCollection<FeedItemViewModel>();
            this.SearchCommand = searchCommand;
            this.SearchBarHeigth = 48;
            // The resource key must be present in Application.Current.Resources and hold a Color,
            // or construction throws.
            this.SearchBarFrameBackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["ddNavigationBarColor"];
        }

        public ObservableCollection<FeedItemViewModel> PostListItems
        {
            get { return _postListItems; }
            set
            {
                // Replacing the instance needs this notification; adds and removes inside the
                // collection notify through ObservableCollection itself.
                _postListItems = value;
                OnPropertyChanged("PostListItems");
            }
        }

        public int SearchBarHeigth { get; }
        public Color SearchBarFrameBackgroundColor { get; }


        public bool IsSearchBarActive
        {
            get
            {
                return _isSearchbarActive;
            }
            set
            {
                _isSearchbarActive = value;
                OnPropertyChanged("IsSearchBarActive");
                // IsPlaceholderVisible is notified here, but its backing field is not changed.
                OnPropertyChanged("IsPlaceholderVisible");
            }
        }

        public bool IsPlaceholderVisible
        {
            get
            {
                return _isPlaceholderVisible;
            }

            set
            {
                _isPlaceholderVisible = value;
                OnPropertyChanged("IsPlaceholderVisible");
                OnPropertyChanged("ShowPlaceholderGrid");
                OnPropertyChanged("NoFindingsPlaceholderIsVisible");
            }
        }

        public bool IsEndFooterVisible
        {
            get
            {
                return _isEndFooterVisible;
            }
            set
            {
                _isEndFooterVisible = value;
                OnPropertyChanged("IsEndFooterVisible");
                OnPropertyChanged("FooterHeightRequest");
            }
        }

        /// <summary>
        /// A value of 0 collapses the footer; -1 is the Xamarin.Forms "no explicit request" value,
        /// letting the footer size itself.
        /// </summary>
        public int FooterHeightRequest
        {
            get
            {
                if (!IsEndFooterVisible)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
        }

        public bool TextLengthSufficient
        {
            get
            {
                return _textLenghtSufficient;
            }
            set
            {
                // Only the dependent properties are notified, not TextLengthSufficient itself.
                _textLenghtSufficient = value;
                OnPropertyChanged("IsPlaceholderVisible");
                OnPropertyChanged("NotEnoughCharactersPlaceholderIsVisible");
                OnPropertyChanged("NoFindingsPlaceholderIsVisible");
                OnPropertyChanged("ShowPlaceholderGrid");
            }
        }

        /// <summary>
        /// Example: TextLengthSufficient false shows the grid with the not-enough-characters
        /// placeholder whatever IsPlaceholderVisible is. Both true shows it with the no-findings
        /// placeholder. Sufficient but no placeholder hides the grid.
        /// </summary>
        public bool ShowPlaceholderGrid
        {
            get
            {
                return IsPlaceholderVisible || !TextLengthSufficient;
            }
        }

        public bool NotEnoughCharactersPlaceholderIsVisible
        {
            get
            {
                return !TextLengthSufficient;
            }
        }

        /// <summary>
        /// Requiring sufficient length keeps this placeholder and the not-enough-characters one
        /// from both being visible.
        /// </summary>
        public bool NoFindingsPlaceholderIsVisible
        {
            get
            {
                return IsPlaceholderVisible && TextLengthSufficient;
            }
        }

        public LayoutOptions NoFindingsPlaceholderVerticalOptions
        {
            get
            {
                // With the keyboard down the placeholder is centered in the free space; while it
                // is up it is pinned to the top.
                if (!_isKeyboardActive)
                {
                    return LayoutOptions.CenterAndExpand;
                }
                else
                {
                    return LayoutOptions.Start;
                }
            }
        }

        public bool IsKeyboardActive
        {
            get
            {
                return _isKeyboardActive;
            }
            set
            {
                _isKeyboardActive = value;
                OnPropertyChanged("IsKeyboardActive");
                OnPropertyChanged("NoFindingsPlaceholderVerticalOptions");
            }
        }

        public ICommand SearchCommand { get; }

        /// <summary>
        /// Fixed at 5 with no setter, so no change notification is ever needed.
        /// </summary>
        public int ItemThreshold => 5;
    }
}
