using System;
using System.Linq;
using System.Threading.Tasks;
using BaseComponents;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Group;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Shared.UI.ScrollFilterBar;
using DorfFunkShared.UI.PagedFeedView;
using DorfFunkShared.UI.Post;
using RENLAVO.PlatformComponents.Service.Base.Util;
using IO.Swagger.Model;
using de.bravavex.vellania.dd.BaseComponents;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace DorfFunkShared.Shared.UI.Groups.GroupFeed
{
    /// <summary>
    /// The feed of one group: its stored posts in the chosen sort order, fetched anew from the
    /// server when the feed appears or its sorting changes; its members add posts to it.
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
            IoC.Resolve<IGroupService>().OnGroupsChanged += OnGroupsChanged;
            PostService.Instance.ClientPostRetrievedEvent += OnPostsChanged;
            PostService.Instance.ClientPostDeletedEvent += OnPostsChanged;
            ShowStoredPosts();
            UpdateSortingAsync().RunDetached();
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            IoC.Resolve<IGroupService>().OnGroupsChanged -= OnGroupsChanged;
            PostService.Instance.ClientPostRetrievedEvent -= OnPostsChanged;
            PostService.Instance.ClientPostDeletedEvent -= OnPostsChanged;
        }

        // A post added here (or changed) shows at once; a deleted one, or the waiting copy of a sent
        // one (stored under a temporary id), goes at once.
        private void OnPostsChanged(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(ShowStoredPosts);
        }

        // Joining or leaving shows or hides the add button.
        private void OnGroupsChanged(object sender, GroupsChangedEventArgs e)
        {
            if (e.ChangeSet.TryGetUpdated(viewModel.Group, out GroupModel updatedGroup))
            {
                viewModel.Group = updatedGroup;
            }
        }

        private void OnAddFeedButtonClicked(object sender, EventArgs e)
        {
            Debouncer.Debounce("AddFeedButtonClicked", async () => await Navigation.PushPopupAsync(new CreateOrEditPostPage(Group), true), TimeSpan.FromSeconds(2));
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
