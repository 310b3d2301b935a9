/*
 * Turns a NewClientPostPage into the page form the feed uses: feed pages are cut to the post day
 * limit, gossip pages drop group posts, and the remaining valid posts become feed item view
 * models.
 */
using DorfFunkShared.Services;
using DorfFunkShared.Services.Organization.Exchange.Model;
using DorfFunkShared.Shared.Service.Model;
using IO.Swagger.Model;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace DorfFunkShared.UI.PagedFeedView
{
    public class ClientPostReferencePage : IClientPostReferencePage
    {
        public int PageNumber { get; }
        public bool IsLast { get; }
        public List<FeedItemViewModel> FeedItemViewModels { get; }

        public ClientPostReferencePage(NewClientPostPage page)
        {
            var contentList = page?.ContentList;

            if (page?.PageTypeEnumValue == PostPageType.FEED)
            {
                // With no sort type it uses ACTIVITY, which picks the timestamp the day limit is
                // measured against.
                contentList = PostService.LimitByTimestamp(contentList, PostService.GetTimestampProvider(page.SortTypeEnumValue.HasValue ? page.SortTypeEnumValue.GetValueOrDefault() : PostSortType.ACTIVITY), PostService.Instance.GetPostDayLimit(page.PostTypeEnumValue)).ToList();
            }

            // Compared before the gossip filter, so only the day-limit cut marks the page as last;
            // with a null page both sides are null and the result is false.
            bool postDayLimitReached = contentList?.Count() != page?.ContentList?.Count();

            if (page?.PostTypeEnumValue == ClientPost.PostTypeEnum.GOSSIP)
            {
                contentList = contentList?.Where(p => p?.Gossip?.GroupId == null).ToList();
            }

            PageNumber = page?.Number ?? 0;
            IsLast = page?.Last == true || postDayLimitReached;
            // Null when the page or its content list is null; posts whose conversion returns null
            // are dropped.
            FeedItemViewModels = contentList?.Where(PostService.IsValidClientPost)?.Select(ClientPostToFeedViewItemModelConverter.Convert)?.Where(i => i != null)?.ToList();
        }
    }
}
