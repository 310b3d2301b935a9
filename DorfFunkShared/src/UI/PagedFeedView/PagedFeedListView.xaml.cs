/*
 * Shows a paged, pull-to-refresh list of posts and keeps it in step with the post service.
 * Bindable properties choose which posts are listed (page type, post type, sort, and required or
 * forbidden organization tags), and each change is copied into the view model that the list binds
 * to. Pages load through LoadNextPageAsync, either from a refresh or when scrolling nears the end.
 * Each page is fetched from the network when online and read from the service's stored pages
 * otherwise, then appended or used to replace the list. Post service events patch the visible list
 * in place and mark it dirty so the next OnAppearing reloads it. A full reload also happens once
 * the last one is more than an hour old.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BaseComponents;
using DorfFunkShared.Services.Group;
using DorfFunkShared.Services.Organization.Exchange.Model;
using DorfFunkShared.Shared.Service;
using DorfFunkShared.Shared.Service.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DorfFunkShared.Services;
using DorfFunkShared.Shared;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using IO.Swagger.Model;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.BaseComponents.Extensions;
using de.bravavex.vellania.dd.SharedComponents.Util;
using static DorfFunkShared.Services.PostService;
using static DorfFunkShared.Services.Organization.Exchange.Model.ClientOrganization;
using static IO.Swagger.Model.ClientPost;

namespace DorfFunkShared.UI.PagedFeedView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PagedFeedListView : RefreshView
    {
        public static readonly BindableProperty PagedFeedListViewTypeProperty = BindableProperty.Create(
            nameof(PagedFeedListViewType), typeof(PostPageType), typeof(PagedFeedListView), PostPageType.FEED, BindingMode.OneWay);

        public PostPageType PagedFeedListViewType
        {
            get => (PostPageType)GetValue(PagedFeedListViewTypeProperty);
            set => SetValue(PagedFeedListViewTypeProperty, value);
        }

        public static readonly BindableProperty PagedFeedListViewPostTypeProperty = BindableProperty.Create(
            nameof(PagedFeedListViewPostType), typeof(PostTypeEnum?), typeof(PagedFeedListView), null, BindingMode.OneWay);

        public PostTypeEnum? PagedFeedListViewPostType
        {
            get => (PostTypeEnum?)GetValue(PagedFeedListViewPostTypeProperty);
            set => SetValue(PagedFeedListViewPostTypeProperty, value);
        }

        public static readonly BindableProperty PagedFeedListViewFeedSortTypeProperty = BindableProperty.Create(
            nameof(PagedFeedListViewFeedSortType), typeof(PostSortType?), typeof(PagedFeedListView), null, BindingMode.OneWay);

        public PostSortType? PagedFeedListViewFeedSortType
        {
            get => (PostSortType?)GetValue(PagedFeedListViewFeedSortTypeProperty);
            set => SetValue(PagedFeedListViewFeedSortTypeProperty, value);
        }

        public static readonly BindableProperty RequiredOrganizationTagsProperty = BindableProperty.Create(
            nameof(RequiredOrganizationTags), typeof(List<OrganizationTagsEnum>), typeof(PagedFeedListView), null, BindingMode.OneWay);

        public List<OrganizationTagsEnum> RequiredOrganizationTags
        {
            get => (List<OrganizationTagsEnum>)GetValue(RequiredOrganizationTagsProperty);
            set => SetValue(RequiredOrganizationTagsProperty, value);
        }

        public static readonly BindableProperty ForbiddenOrganizationTagsProperty = BindableProperty.Create(
            nameof(ForbiddenOrganizationTags), typeof(List<OrganizationTagsEnum>), typeof(PagedFeedListView), null, BindingMode.OneWay);

        public List<OrganizationTagsEnum> ForbiddenOrganizationTags
        {
            get => (List<OrganizationTagsEnum>)GetValue(ForbiddenOrganizationTagsProperty);
            set => SetValue(ForbiddenOrganizationTagsProperty, value);
        }

        /// <summary>
        /// The constructor copies the bindable values into the view model while they still hold
        /// their defaults, because XAML assigns them only after construction. Without this
        /// forwarding, values set from markup or bindings would never reach the view model or the
        /// fetch calls.
        /// </summary>
        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == PagedFeedListViewTypeProperty.PropertyName)
            {
                viewModel.PostPageType = PagedFeedListViewType;
            }
            else if (propertyName == PagedFeedListViewPostTypeProperty.PropertyName)
            {
                viewModel.PostType = PagedFeedListViewPostType;
            }
            else if (propertyName == PagedFeedListViewFeedSortTypeProperty.PropertyName)
            {
                viewModel.SortType = PagedFeedListViewFeedSortType;
            }
            else if (propertyName == RequiredOrganizationTagsProperty.PropertyName)
            {
                viewModel.RequiredOrganizationTags = RequiredOrganizationTags;
            }
            else if (propertyName == ForbiddenOrganizationTagsProperty.PropertyName)
            {
                viewModel.ForbiddenOrganizationTags = ForbiddenOrganizationTags;
            }
        }

        /// <summary>
        /// A new Command is built on each read, but the constructor reads it only once, to assign
        /// the RefreshView's Command.
        /// </summary>
        private ICommand RefreshCommand => new Command(async () => { await RefreshListAsync(); });

        /// <summary>
        /// Set as the collection view's threshold command, so scrolling near the end of the loaded
        /// items loads the next page.
        /// </summary>
        private ICommand RemainingItemsThresholdReachedCommand => new Command(async () => { await LoadNextPageAsync().ConfigureAwait(true); });

        private readonly IGroupService groupService;
        private readonly PagedFeedListViewModel viewModel;
        private bool hasAppeared;
        private bool IsCellHeightFixed;
        /// <summary>
        /// Set to the current time at the start of each RefreshListAsync. The starting value of -1
        /// makes the first staleness check compare against a point before any real refresh.
        /// </summary>
        private long lastFullRefreshTimestampUtc = -1;
        /// <summary>
        /// Measured in milliseconds: 1000 × 60 × 60 = 3,600,000.
        /// </summary>
        private const long fullRefreshTimespan = 1000 * 60 * 60; // One hour
        /// <summary>
        /// Set when an event changes which posts belong in the list. OnAppearing then forces a full
        /// reload instead of keeping the current items.
        /// </summary>
        private bool isListDirty;

        public PagedFeedListView()
        {
            InitializeComponent();
            // resolve models
            groupService = IoC.Resolve<IGroupService>(true);
            // init bindings
            BindingContext = viewModel = new PagedFeedListViewModel
            {
                PostPageType = PagedFeedListViewType,
                PostType = PagedFeedListViewPostType,
                SortType = PagedFeedListViewFeedSortType,
                RequiredOrganizationTags = RequiredOrganizationTags,
                ForbiddenOrganizationTags = ForbiddenOrganizationTags,
            };
            // Pull-to-refresh on this RefreshView runs the same reload that OnAppearing and
            // UpdateSortingAsync use.
            Command = RefreshCommand;
            FeedCollectionView.RemainingItemsThresholdReachedCommand = RemainingItemsThresholdReachedCommand;

            // init events
            PostService.Instance.AllClientPostsDeletedEvent += OnPostsDeleted;
            // update visibility of placeholder
            viewModel.FeedItems.CollectionChanged += async (s, e) =>
            {
                // CollectionChanged can be raised off the UI thread, so the placeholder's
                // visibility is switched on the main thread. It shows exactly when the list is
                // empty.
                await DeviceUtils.InvokeOnMainThreadAsync(() =>
                {
                    PlaceholderView.IsVisible = viewModel.FeedItems.Count == 0;
                }).ConfigureAwait(true);
            };
            // These handlers are attached to the shared PostService instance. They can run while
            // the view is hidden, which is why they check hasAppeared.
            PostService.Instance.ClientPostRetrievedEvent += OnPostRetrieved;
            PostService.Instance.ClientPostDeletedEvent += OnPostDeleted;

            // post view
            if (FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.post.views"))
            {
                // Overview tracking is hooked up only when the feature flag is on. With it off,
                // scrolling marks nothing.
                FeedCollectionView.Scrolled += FeedCollectionView_Scrolled;
            }
        }

        /// <summary>
        /// The reload is started detached, so this method returns at once. It reloads when nothing
        /// is loaded yet, when an event marked the list dirty, or when the last full reload is
        /// older than the hour limit. Otherwise the existing items and scroll position are kept.
        /// </summary>
        public async void OnAppearing()
        {
            hasAppeared = true;

            if (viewModel?.FeedItems?.Any() != true || ShouldListBeFullyRefreshed())
            {
                BaseComponents.TaskExtensions.RunDetached(RefreshListAsync());
            }
        }

        private void FeedCollectionView_Scrolled(object sender, ItemsViewScrolledEventArgs e)
        {
            // The collection view reports -1 for the visible indices before any item is laid out.
            // Without this check, the Skip and Take below would get invalid ranges.
            if (e.FirstVisibleItemIndex == -1 || e.LastVisibleItemIndex == -1)
            {
                // Nothing is visible yet
                return;
            }
            BaseComponents.TaskExtensions.RunDetached(Task.Run(() =>
            {
                // The debounce key holds the post type and both visible indices, so each distinct
                // visible range gets its own 500 ms debounce.
                Debouncer.Debounce(nameof(FeedCollectionView_Scrolled)+"_"+viewModel.PostType+"_"+e.FirstVisibleItemIndex+"_"+e.LastVisibleItemIndex, 
                    () =>
                    {
                        try
                        {
                            // Marks Last − First items starting at index First. For example,
                            // indices 2 and 5 mark items 2, 3 and 4. Any failure is only logged as
                            // a warning, so scrolling is never interrupted.
                            viewModel?.FeedItems?.Skip(e.FirstVisibleItemIndex)
                                .Take(e.LastVisibleItemIndex - e.FirstVisibleItemIndex)
                                .ForEach(i => PostViewService.Instance.MarkPostOverviewed(i?.PostId));
                        }
                        catch (Exception ex)
                        {
                            Logger.Warn(ex.Message, ex);
                        }
                    },
                    TimeSpan.FromMilliseconds(500));
            }));
        }
        
        /// <summary>
        /// Waits the given number of milliseconds, then runs the action if one was passed.
        /// </summary>
        private async Task WaitAndExecuteAsync(int milliseconds, Action actionToExecute)
        {
            await Task.Delay(milliseconds);
            actionToExecute?.Invoke();
        }

        /// <summary>
        /// Clearing this flag makes the post event handlers only mark the list dirty instead of
        /// changing the items.
        /// </summary>
        public void OnDisappearing()
        {
            hasAppeared = false;
        }

        private async void OnPostRetrieved(object sender, ClientPostRetrievedEventArgs e)
        {
            // A failed retrieval leaves the list and the dirty flag as they are.
            if (e.Error != null)
            {
                //error, do nothing
                return;
            }
            try
            {
                //check if clientpost is in the feedItems list and therefore has to be updated
                FeedItemViewModel postItem = viewModel.FeedItems.FirstOrDefault(item => item.PostId == e.ID);
                ClientPost retrievedClientPost = PostService.Instance.GetClientPost(e.ID);
                // A post that is already shown is updated in place, with no change to order or
                // scroll position.
                if (postItem != null)
                {
                    postItem.UpdateFeedItemViewModel(retrievedClientPost);
                }
                else if ((PagedFeedListViewType == PostPageType.FEED
                          && (!PagedFeedListViewPostType.HasValue || PagedFeedListViewPostType.Value == retrievedClientPost.TypeEnumValue))
                         || (PagedFeedListViewType == PostPageType.OWN && retrievedClientPost.IsCreatedByCurrentUser))
                {
                    // The new post is not yet in our list but might belong into it
                    // Don't update the whole list right now as loosing the scroll position is very annoying, but tell the list
                    // that it is dirty, so that it can be updated the next time it gains focus
                    isListDirty = true;
                    
                    // When hidden, the post is not inserted here; the dirty flag means the next
                    // OnAppearing reloads the whole list instead.
                    if (hasAppeared)
                    {
                        //post created by current user -> add to top
                        FeedItemViewModel newPostItem = ClientPostToFeedViewItemModelConverter.Convert(retrievedClientPost);
                        await DeviceUtils.InvokeOnMainThreadAsync(() =>
                        {
                            viewModel.FeedItems.Insert(0, newPostItem);
                            // The list scrolls to the top only for the user's own new post, so
                            // posts from others don't move the reader's position.
                            if (newPostItem.IsCreatedByCurrentUser)
                            {
                                FeedCollectionView.ScrollTo(0);
                            }

                            // Inserting at index 0 leaves the IsLastItem flag on the existing tail
                            // untouched, so only the footer needs updating.
                            viewModel.UpdateFooterVisibility();
                        }).ConfigureAwait(true);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, ex);
            }
        }

        private async void OnPostDeleted(object sender, ClientPostDeletedEventArgs e)
        {
            // When the view is limited to one post type, deletions of other types are ignored. An
            // unfiltered view checks every deletion.
            if (PagedFeedListViewPostType.HasValue
                && e.PostType != PagedFeedListViewPostType)
            {
                return;
            }
            try
            {
                FeedItemViewModel deletedPostItem = viewModel.FeedItems.FirstOrDefault(item => item.PostId == e.ID);
                if (deletedPostItem != null)
                {
                    // Only a deletion of a post that is currently listed marks the list dirty.
                    isListDirty = true;
                    
                    if (hasAppeared)
                    {
                        await DeviceUtils.InvokeOnMainThreadAsync(() =>
                        {
                            viewModel.FeedItems.Remove(deletedPostItem);
                            // If the removed item carried the last-item flag, the flag moves to
                            // the new tail so the list still marks its final row.
                            if (deletedPostItem.IsLastItem && viewModel.FeedItems.Count > 0)
                            {
                                viewModel.FeedItems.Last().IsLastItem = true;
                            }
                            viewModel.UpdateFooterVisibility();
                        }).ConfigureAwait(true);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, ex);
            }
        }
        
        private async void OnPostsDeleted(object sender, EventArgs e)
        {
            isListDirty = true;

            // Even when the view is hidden, the list is marked dirty for the next appearance. The
            // items are cleared here only while visible and with the page counter still at 0.
            if (!hasAppeared || viewModel.NextPageNumber != 0)
            {
                return;
            }
            
            await DeviceUtils.InvokeOnMainThreadAsync(() =>
            {
                viewModel.FeedItems.Clear();
                // These resets match what RefreshListAsync does, so a later load starts again from
                // page 0.
                viewModel.NextPageNumber = 0;
                viewModel.ReachedEnd = false;
                viewModel.UpdateFooterVisibility();
            }).ConfigureAwait(true);
        }
        
        private bool ShouldListBeFullyRefreshed()
        {
            if (isListDirty)
            {
                return true;
            }
            // For example, with the last refresh at 10:00:00.000, a check at 10:59 returns false
            // and one at 11:00:00.001 returns true.
            return DateTime.Now.toUtcMillis() > lastFullRefreshTimestampUtc + fullRefreshTimespan;
        }

        private async Task RefreshListAsync()
        {
            // The flag is cleared and the timestamp taken before loading, so posts that arrive
            // during this refresh can mark the list dirty again. In FEED views of NEWS_ITEM with
            // ANNOUNCEMENT_MUNICIPALITY_PRIO, this timestamp is also the changedSince value sent
            // with the fetch.
            isListDirty = false;
            lastFullRefreshTimestampUtc = DateTime.Now.toUtcMillis();

            await DeviceUtils.InvokeOnMainThreadAsync(() =>
            {
                // The page counter and end flag are reset first. LoadNextPageAsync returns at once
                // when ReachedEnd is set, and it requests the page given by NextPageNumber, so
                // without this the refresh would load nothing or the wrong page.
                viewModel.NextPageNumber = 0;
                viewModel.ReachedEnd = false;
            }).ConfigureAwait(true);

            // Passing true lets an empty page 0 clear the list instead of leaving stale items.
            await LoadNextPageAsync(true).ConfigureAwait(true);

            await DeviceUtils.InvokeOnMainThreadAsync(() =>
            {
                // we need to stop refreshing
                IsRefreshing = false;
            }).ConfigureAwait(true);

            await DeviceUtils.InvokeOnMainThreadAsync(() =>
            {
                viewModel.UpdateFooterVisibility();
            }).ConfigureAwait(true);

        }
        
        private async Task LoadNextPageAsync(bool isRefresh = false)
        {
            // Once the end is reached, threshold loads stop until a refresh or re-sort resets
            // ReachedEnd.
            if (viewModel.ReachedEnd)
            {
                return;
            }

            // The debounce key combines page type, post type, sort and the next page number.
            // Requests for a different page or filter therefore never share a key, while requests
            // for the same page within two seconds do.
            await Debouncer.DebounceAsync(
                    $"{nameof(PagedFeedListView)}_{viewModel.PostPageType}_{viewModel.PostType}_{viewModel.SortType}_{viewModel.NextPageNumber}",
                    async () =>
                    {
                        try
                        {
                            bool isOnline = Plugin.Connectivity.CrossConnectivity.Current.IsConnected;
                            IClientPostReferencePage page = isOnline
                                ? await FetchPageForNumberAsync(viewModel.NextPageNumber)
                                : await GetPageForNumberAsync(viewModel.NextPageNumber);
                            // A null online result falls back to the stored pages, so a failed or
                            // empty fetch can still show what was saved earlier.
                            if (isOnline && page == null)
                            {
                                // try the cached method as well in case we couldn't fetch any new page
                                page = await GetPageForNumberAsync(viewModel.NextPageNumber);
                            }

                            // A missing page, or one numbered below the requested page, ends
                            // paging. For example, with NextPageNumber at 3, getting back page 2
                            // sets ReachedEnd.
                            if (page == null || page.PageNumber < viewModel.NextPageNumber)
                            {
                                // we reached the end of the list so there cannot be any posts left
                                await DeviceUtils.InvokeOnMainThreadAsync(() => { viewModel.ReachedEnd = true; })
                                    .ConfigureAwait(true);
                                return;
                            }

                            await DisplayPostReferencePageAsync(page, isRefresh).ConfigureAwait(false);
                        }
                        catch (Exception e)
                        {
                            Logger.Error(e.Message, e);
                            // Any failure also sets ReachedEnd, which stops the threshold from
                            // retrying over and over. A later refresh clears it again.
                            await DeviceUtils.InvokeOnMainThreadAsync(() => { viewModel.ReachedEnd = true; }).ConfigureAwait(true);
                        }
                    },
                    TimeSpan.FromSeconds(2))
                .ConfigureAwait(true);
        }

        private async Task DisplayPostReferencePageAsync(IClientPostReferencePage page, bool isRefresh)
        {
            // An empty page changes neither NextPageNumber nor ReachedEnd. The caller's end check
            // relies only on the page being null or numbered lower. A refresh that comes back empty
            // empties the list, as a fuller first page replaces it; a threshold load keeps it.
            if (page?.FeedItemViewModels?.Any() != true)
            {
                if (isRefresh && page?.PageNumber == 0)
                {
                    await DeviceUtils.InvokeOnMainThreadAsync(() => viewModel.FeedItems.Clear()).ConfigureAwait(true);
                }
                return;
            }

            await DeviceUtils.InvokeOnMainThreadAsync(() =>
            {
                // Page 0 replaces the whole list, so a refresh swaps the old items out in one
                // main-thread step rather than clearing and then waiting on the network.
                if (page.PageNumber == 0)
                {
                    // before we attach all new, clear old data.
                    viewModel.FeedItems?.Clear();
                    viewModel.ReachedEnd = false;
                }

                if (viewModel.FeedItems?.Any() == true)
                {
                    // Only one item carries the last-item flag: the old tail loses it before the
                    // new page is added, and the new tail gets it afterwards.
                    viewModel.FeedItems.LastOrDefault().IsLastItem = false;
                }
                viewModel.FeedItems.AddRange(page.FeedItemViewModels);

                viewModel.FeedItems.LastOrDefault().IsLastItem = true;

                // The page's own IsLast flag decides whether more pages are requested. The counter
                // then advances, so after pages 0 and 1 have loaded, NextPageNumber is 2.
                viewModel.ReachedEnd = page.IsLast;
                viewModel.NextPageNumber++;
            }).ConfigureAwait(true);
        }

        private async Task<IClientPostReferencePage> FetchPageForNumberAsync(int pageNumber)
        {
            NewClientPostPage page = null;
            switch (PagedFeedListViewType)
            {
                case PostPageType.FEED:
                    // Only FEED views of NEWS_ITEM sorted by ANNOUNCEMENT_MUNICIPALITY_PRIO send a
                    // changedSince value, taken from the last full refresh time. Every other fetch
                    // passes null.
                    var changedSince = viewModel.PostType == PostTypeEnum.NEWS_ITEM && viewModel.SortType == PostSortType.ANNOUNCEMENT_MUNICIPALITY_PRIO
                        ? (long?)lastFullRefreshTimestampUtc
                        : null;
                    // Each fetch asks for 15 posts per page. A missing sort defaults to CREATED,
                    // and only FEED fetches pass the organization tag filters.
                    page = await PostService.Instance.FetchFeedClientPostPageAsync(viewModel.PostType, viewModel.SortType ?? PostSortType.CREATED,
                        pageNumber, 15, changedSince,
                        viewModel.RequiredOrganizationTags, viewModel.ForbiddenOrganizationTags).ConfigureAwait(true);
                    break;
                case PostPageType.GROUP:
                    page = await PostService.Instance.FetchGroupsFeedClientPostPageAsync(viewModel.PostType, viewModel.SortType ?? PostSortType.CREATED,
                        pageNumber, 15).ConfigureAwait(true);
                    break;
                case PostPageType.OWN:
                    // OWN and PARTICIPATED fetches pass null where FEED and GROUP pass the post
                    // type, and they ignore the sort setting.
                    page = await PostService.Instance.FetchOwnClientPostPageAsync(null, pageNumber, 15).ConfigureAwait(true);
                    break;
                case PostPageType.PARTICIPATED:
                    page = await PostService.Instance.FetchParticipatedClientPostPageAsync(null, pageNumber, 15).ConfigureAwait(true);
                    break;
            }

            // A page type not handled above leaves the page null. LoadNextPageAsync then tries the
            // stored pages and, if those are also null, ends paging.
            return page != null ? new ClientPostReferencePage(page) : null;
        }

        private async Task<IClientPostReferencePage> GetPageForNumberAsync(int pageNumber)
        {
            NewClientPostPage page = null;
            switch (PagedFeedListViewType)
            {
                case PostPageType.FEED:
                    // Stored pages are read synchronously, and only the FEED case applies the
                    // view's post type, sort and tag filters. The other page types pass null for
                    // post type and sort.
                    page = PostService.Instance.GetClientPostPage(pageNumber, PostPageType.FEED, viewModel.PostType,
                        viewModel.SortType, viewModel.RequiredOrganizationTags, viewModel.ForbiddenOrganizationTags);
                    break;
                case PostPageType.GROUP:
                    page = PostService.Instance.GetClientPostPage(pageNumber, PostPageType.GROUP, null, null);
                    break;
                case PostPageType.OWN:
                    page = PostService.Instance.GetClientPostPage(pageNumber, PostPageType.OWN, null, null);
                    break;
                case PostPageType.PARTICIPATED:
                    page = PostService.Instance.GetClientPostPage(pageNumber, PostPageType.PARTICIPATED, null, null);
                    break;
            }

            return page != null ? new ClientPostReferencePage(page) : null;
        }

        public void ScrollToTop()
        {
            // Scrolls to the first item.
            FeedCollectionView.ScrollTo(0);
        }

        public async Task UpdateSortingAsync()
        {
            // The items and paging state are reset before the refresh, so the old ordering is
            // never shown mixed with the new. RefreshListAsync clears the dirty flag again as its
            // first step.
            isListDirty = true;
            
            viewModel.FeedItems.Clear();
            viewModel.NextPageNumber = 0;
            viewModel.ReachedEnd = false;

            await RefreshListAsync().ConfigureAwait(true);
        }
    }
}
