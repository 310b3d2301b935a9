using IO.Swagger.Model;

namespace DorfFunkShared.UI.PagedFeedView
{
    /// <summary>
    /// Turns a post from the services into the view model of its feed item.
    /// </summary>
    public static class ClientPostToFeedViewItemModelConverter
    {
        /// <summary>
        /// A missing post gives no feed item, so lists can leave it out.
        /// </summary>
        public static FeedItemViewModel Convert(ClientPost post)
        {
            if (post == null)
            {
                return null;
            }

            return new FeedItemViewModel(post);
        }
    }
}
