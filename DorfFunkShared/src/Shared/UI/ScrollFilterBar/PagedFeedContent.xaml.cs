/*
 * Shows one paged feed of posts inside a filter bar and keeps a view model and the embedded
 * FeedListView in step. The constructor fills the view model from optional arguments, picks a sort
 * order from local settings when none is given, then copies each setting onto FeedListView. Later
 * lifecycle, scroll and sort calls are passed on to FeedListView. A debounced add button either
 * opens the post editor or starts login.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Settings;
using RENLAVO.Xam.BaseUI.Extension;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Organization.Exchange.Model;
using DorfFunkShared.Shared.Service;
using DorfFunkShared.Shared.Service.Model;
using DorfFunkShared.UI.Post;
using EnumExtensions = de.bravavex.vellania.dd.BaseComponents.EnumExtensions;
using static IO.Swagger.Model.ClientPost;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorfFunkShared.Shared.UI.ScrollFilterBar
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PagedFeedContent : FilterBarPageContentView, IFeedContent
    {
        /// <summary>
        /// Assigned only after InitializeComponent, so during that call the members below see null
        /// and fall back to their defaults.
        /// </summary>
        private readonly PagedFeedContentViewModel viewModel;

        public PostTypeEnum? PostType => viewModel?.PostType;

        /// <summary>
        /// Setting this changes only the view model; FeedListView keeps the page type it was given
        /// in the constructor.
        /// </summary>
        public PostPageType PostPageType
        {
            get => viewModel?.PostPageType ?? PostPageType.FEED;
            set
            {
                if (viewModel != null)
                {
                    viewModel.PostPageType = value;
                }
            }
        }

        /// <summary>
        /// A new value reaches FeedListView only when UpdateSortingAsync copies it over.
        /// </summary>
        public PostSortType SortType
        {
            get => viewModel?.SortType ?? PostSortType.CREATED;
            set
            {
                if (viewModel != null)
                {
                    viewModel.SortType = value;
                }
            }
        }
        public List<ClientOrganization.OrganizationTagsEnum> RequiredOrganizationTags => viewModel?.RequiredOrganizationTags;
        public List<ClientOrganization.OrganizationTagsEnum> ForbiddenOrganizationTags => viewModel?.ForbiddenOrganizationTags;

        public PagedFeedContent(PostTypeEnum? postType = null,
            PostSortType? sortType = null,
            PostPageType? postPageType = null,
            List<ClientOrganization.OrganizationTagsEnum> requiredOrganizationTags = null,
            List<ClientOrganization.OrganizationTagsEnum> forbiddenOrganizationTags = null)
        {
            VerticalOptions = LayoutOptions.FillAndExpand;
            InitializeComponent();

            viewModel = new PagedFeedContentViewModel();
            BindingContext = viewModel;

            viewModel.PostType = postType;

            //The default sorting is local unless it was provided specifically
            if (sortType.HasValue)
            {
                viewModel.SortType = sortType.Value;
            }
            else
            {
                // With the feature on, a HAPPENING feed reads CurrentHappeningSorting and passes
                // EVENTDATE to ToEnum, while any other type reads CurrentPostSorting with CREATED.
                // With the feature off, the order is always CREATED.
                viewModel.SortType = FeatureManager.IsFeatureEnabled("DorfFunkFeatures.FeedSorting")
                    ? (postType == PostTypeEnum.HAPPENING ? LocalSettings.CurrentHappeningSorting : LocalSettings.CurrentPostSorting)
                        .ToEnum(postType == PostTypeEnum.HAPPENING ? PostSortType.EVENTDATE : PostSortType.CREATED)
                    : PostSortType.CREATED;
            }

            viewModel.PostPageType = postPageType ?? PostPageType.FEED;
            viewModel.RequiredOrganizationTags = requiredOrganizationTags;
            viewModel.ForbiddenOrganizationTags = forbiddenOrganizationTags;

            // Copied once here. Apart from sort type, later view model changes are not pushed to
            // the list.
            FeedListView.PagedFeedListViewFeedSortType = viewModel.SortType;
            FeedListView.PagedFeedListViewPostType = viewModel.PostType;
            FeedListView.PagedFeedListViewType = viewModel.PostPageType;
            FeedListView.RequiredOrganizationTags = viewModel.RequiredOrganizationTags;
            FeedListView.ForbiddenOrganizationTags = viewModel.ForbiddenOrganizationTags;
        }

        private void OnAddFeedButtonClicked(object sender, EventArgs e)
        {
            // Taps share one debounce key with a two-second window, so a quick double tap does not
            // open two editors.
            Debouncer.Debounce("AddFeedButtonClicked", async () =>
            {
                if (PlatformComponentsSettings.PersonId != null)
                {
                    // A false result stops here and no editor is pushed.
                    if (!await ContentCreationRestrictionService.Instance.CheckVerificationAsync(Navigation)
                        .ConfigureAwait(true))
                    {
                        return;
                    }

                    // With the feature off, new posts are always GOSSIP. With it on, the feed's
                    // PostType is used, and that may be null.
                    var popup = FeatureManager.IsFeatureEnabled("DorfFunkFeatures.PostTypeSelection")
                        ? new CreateOrEditPostPage(PostType)
                        : new CreateOrEditPostPage(PostTypeEnum.GOSSIP);

                    await Navigation.PushPopupAsync(popup, true);
                }
                else
                {
                    // No signed-in person, so login is triggered instead of opening the editor.
                    AuthManager.Instance.TriggerLogin();
                }
            }, TimeSpan.FromSeconds(2));
        }

        public void OnAppResume()
        {
            // Resuming the app reuses the list's appearing logic.
            FeedListView.OnAppearing();
        }

        public void ScrollToTop()
        {
            FeedListView.ScrollToTop();
        }

        public async Task UpdateSortingAsync()
        {
            // The sort type has to be copied before the reload, or the list would reload with the
            // old order.
            FeedListView.PagedFeedListViewFeedSortType = viewModel.SortType;
            await FeedListView.UpdateSortingAsync();
        }
        
        public override void OnAppearing()
        {
            base.OnAppearing();

            FeedListView.OnAppearing();
        }

        public override void OnDisappearing()
        {
            // The base runs first, then the list stops its own work.
            base.OnDisappearing();
            FeedListView.OnDisappearing();
        }
    }
}
