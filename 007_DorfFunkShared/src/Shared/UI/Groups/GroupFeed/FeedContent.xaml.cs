using System.Linq;
using System.Threading.Tasks;
using BaseComponents;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Shared.UI.ScrollFilterBar;
using DorfFunkShared.UI.PagedFeedView;
using IO.Swagger.Model;
using de.bravavex.vellania.dd.BaseComponents;
using Xamarin.Forms;

namespace DorfFunkShared.Shared.UI.Groups.GroupFeed
{
    /// <summary>
    /// The feed of one group: its stored posts in the chosen sort order, fetched anew from the
    /// server when the feed appears or its sorting changes.
    /// </summary>
    public partial class FeedContent : FilterBarPageContentView
    {
        private readonly FeedContentViewModel viewModel;

        public PostSortType SortType { get; set; }

        public GroupModel Group => viewModel.Group;

        public FeedContent(ClientPost.PostTypeEnum postType, PostSortType sortType, GroupModel group)
        {
            InitializeComponent();
            viewModel = new FeedContentViewModel(group) { PostType = postType };
            SortType = sortType;
            BindingContext = viewModel;
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            ShowStoredPosts();
            UpdateSortingAsync().RunDetached();
        }

        public async Task UpdateSortingAsync()
        {
            if (Group?.Id != null)
            {
                await PostService.Instance.FetchNewClientPostsForGroupPagedAsync(Group.Id, viewModel.PostType, sortType: SortType).ConfigureAwait(true);
            }

            Device.BeginInvokeOnMainThread(ShowStoredPosts);
        }

        private void ShowStoredPosts()
        {
            var posts = PostService.Instance.GetClientPosts(out var morePostsStored, viewModel.PostType, SortType, Group, viewModel.PostCountLimit());
            viewModel.Items.Clear();
            viewModel.Items.AddRange(posts.Select(post => new FeedItemViewModel(post, Group)));
            viewModel.FeedPlaceholderIsVisible = !posts.Any();
            viewModel.FetchedEverything = !morePostsStored;
        }
    }
}
