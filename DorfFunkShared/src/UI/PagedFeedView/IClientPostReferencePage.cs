using System.Collections.Generic;
using static IO.Swagger.Model.ClientPost;
using RENLAVO.PlatformComponents.Service.Person.Model;

namespace DorfFunkShared.UI.PagedFeedView
{
    /// <summary>
    /// Interface representing a page of feed items.
    /// </summary>
    public interface IClientPostReferencePage
    {
        /// <summary>
        /// A collection containing feed item view models
        /// </summary>
        List<FeedItemViewModel> FeedItemViewModels { get; }

        /// <summary>
        /// Page number of this current list
        /// </summary>
        int PageNumber { get; }

        /// <summary>
        /// True when this page is the final one, so paging should stop requesting further pages.
        /// </summary>
        bool IsLast { get; }
    }
}
