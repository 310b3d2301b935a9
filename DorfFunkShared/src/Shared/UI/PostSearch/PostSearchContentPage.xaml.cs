/*
 * Runs a paged post search for text typed into the search bar and shows the results in a
 * collection view, loading further pages as the user scrolls near the end. SearchCommand starts a
 * new search on a background task, and RemainingItemsThresholdReachedCommand asks for the next
 * page through a debouncer. Both go through SearchAsync, which keeps the page position in nextPage
 * and applies list changes on the main thread. While the page has a parent, a PostService event
 * handler refreshes results that are already listed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Services;
using DorfFunkShared.UI.PagedFeedView;
using IO.Swagger.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorfFunkShared.Shared.UI.PostSearch
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PostSearchContentPage : BaseContentPage
    {
        private PostSearchContentPageViewModel viewModel;
        /// <summary>
        /// Zero-based index of the next page to request. It is reset to 0 by a new search, raised
        /// by one after each page that is not the last, and set to -1 once the server reports the
        /// last page.
        /// </summary>
        private int nextPage;
        /// <summary>
        /// Kept in a field so OnParentSet removes the same delegate instance it added; a new lambda
        /// would not match the subscribed one.
        /// </summary>
        private readonly EventHandler<PostService.ClientPostRetrievedEventArgs> clientPostRetrieved;

        public PostSearchContentPage() : base()
        {
            InitializeComponent();
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);
            NavigationPage.SetHasNavigationBar(this, false);
            // SearchCommand builds a new Command on every read, so the view model holds the one
            // instance created here.
            viewModel = new PostSearchContentPageViewModel(SearchCommand);
            BindingContext = viewModel;
            PostCollectionView.RemainingItemsThresholdReachedCommand = RemainingItemsThresholdReachedCommand;
            // Keeps already listed results in step when a post is fetched elsewhere. Posts not in
            // the current list are ignored. OnParentSet attaches it to the service.
            clientPostRetrieved = (sender, post) =>
            {
                if (post == null || viewModel == null || viewModel.PostListItems == null)
                {
                    return;
                }

                var item = viewModel.PostListItems.FirstOrDefault(x => x.PostId == post.ID);
                if (item == null)
                {
                    return;
                }

                // The list item is refreshed from the service's stored copy of the post, looked up
                // by the event's ID.
                item.UpdateFeedItemViewModel(PostService.Instance.GetClientPost(post.ID));
            };
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Drops focus so the keyboard does not stay open once the page is covered or closed.
            SearchBar.Unfocus();
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();

            // The handler stays attached while the page belongs to a navigation stack, so posts
            // fetched while other pages cover it still reach the results; a page that was left
            // is released by the service.
            PostService.Instance.ClientPostRetrievedEvent -= clientPostRetrieved;
            // The handler was just removed above, so repeated parent changes leave at most one
            // subscription, and none when the parent is null.
            if (Parent != null)
            {
                PostService.Instance.ClientPostRetrievedEvent += clientPostRetrieved;
            }
        }

        void Handle_SearchButtonPressed(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() => { viewModel.IsSearchBarActive = false; });
        }

        void Handle_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Null text gives a null length, which compares false and takes the clearing branch.
            // Text of three or more characters only flags the length; the search itself runs from
            // SearchCommand.
            if (e.NewTextValue?.Length >= 3)
            {
                viewModel.TextLengthSufficient = true;
            }
            else
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    viewModel.IsSearchBarActive = false;
                    viewModel.PostListItems?.Clear();
                });
            }
        }

        private async void OnLeftButtonTap(object sender, EventArgs e)
        {
            await Navigation.PopAsync().ConfigureAwait(false);
        }

        private void OnFocused(object sender, FocusEventArgs e)
        {
            viewModel.IsKeyboardActive = true;
        }

        private void OnUnfocused(object sender, FocusEventArgs e)
        {
            viewModel.IsKeyboardActive = false;
        }

        #region Commands

        /// <summary>
        /// Needs at least three characters after trimming. For "  ab " the trimmed length is 2, so
        /// no search runs, but the raw length is 5, so TextLengthSufficient is not set to false.
        /// </summary>
        private System.Windows.Input.ICommand SearchCommand => new Command<string>(text =>
        {
            if (!string.IsNullOrWhiteSpace(text) && text.Trim().Length >= 3)
            {
                viewModel.TextLengthSufficient = true;

                if (!viewModel.IsSearchBarActive)
                {
                    viewModel.IsSearchBarActive = true;
                }

                // Not awaited; SearchAsync catches its own errors, and the UI thread is not
                // blocked.
                Task.Run(async () => await SearchAsync(text));
            }
            else
            {
                if ((text?.Length ?? 0) < 3)
                {
                    viewModel.TextLengthSufficient = false;
                }
            }
        });

        public ICommand RemainingItemsThresholdReachedCommand => new Command(() =>
        {
            // The debounce key includes nextPage, so repeated calls for the same page share a key,
            // while a later page gets a different one.
            Debouncer.Debounce("PostSearchContentPageRemainingItemsThresholdReachedCommand" + nextPage, async () => await SearchAsync(SearchBar.Text, false).ConfigureAwait(true), TimeSpan.FromSeconds(2));
        });

        private async Task SearchAsync(string searchText, bool newSearch = true)
        {
            if (string.IsNullOrWhiteSpace(searchText) || searchText.Length < 3)
            {
                return;
            }

            try
            {
                if (newSearch)
                {
                    nextPage = 0;
                }
                else if (nextPage == -1)
                {
                    //end of search page reached
                    Logger.Debug("Already on last search page");
                    return;
                }

                // Pages hold 15 posts each.
                var response = await PostService.Instance.SearchClientPosts(searchText, nextPage, 15)
                    .ConfigureAwait(false);

                // A null response leaves items null, and nextPage still advances because Last is
                // not true.
                var items = response?.Content.Select(p => new FeedItemViewModel(p, null)).ToList();
                if (response?.Last == true)
                {
                    nextPage = -1;
                }
                else
                {
                    nextPage++;
                }

                Device.BeginInvokeOnMainThread(() =>
                {
                    // The placeholder depends only on this page, so an empty appended page also
                    // shows it.
                    viewModel.IsPlaceholderVisible = items == null || !items.Any();

                    if (newSearch)
                    {
                        viewModel.IsEndFooterVisible = false;
                        // A new search replaces the collection rather than clearing it.
                        viewModel.PostListItems = new System.Collections.ObjectModel.ObservableCollection<FeedItemViewModel>(items ?? new List<FeedItemViewModel>());
                    }
                    else
                    {
                        items?.ForEach(i => viewModel.PostListItems.Add(i));
                    }

                    if (nextPage == -1)
                    {
                        viewModel.IsEndFooterVisible = true;
                    }
                });
            }
            catch (Exception e)
            {
                // Any failure, including one while loading a further page, shows the placeholder
                // and empties the list. nextPage stays where it was if the request itself failed.
                Logger.Error("[SearchAsync]" + e.Message, e);
                Device.BeginInvokeOnMainThread(() =>
                {
                    viewModel.IsPlaceholderVisible = true;
                    viewModel.PostListItems = new System.Collections.ObjectModel.ObservableCollection<FeedItemViewModel>();
                });
            }
        }

        #endregion
    }
}
