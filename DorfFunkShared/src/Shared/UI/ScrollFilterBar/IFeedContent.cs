/*
 * Defines the contract, internal to this assembly, for a feed's content: scrolling, app-resume
 * handling, a settable sort order with its update step, and organization tag filters.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DorfFunkShared.Services.Organization.Exchange.Model;
using static IO.Swagger.Model.ClientPost;
using DorfFunkShared.Services;

namespace DorfFunkShared.Shared.UI.ScrollFilterBar
{
    internal interface IFeedContent
    {
        void OnAppResume();

        void ScrollToTop();

        PostSortType SortType { get; set; }

        /// <summary>
        /// Unlike SortType, this has no setter, so callers cannot change the post type through this
        /// interface.
        /// </summary>
        PostTypeEnum? PostType { get; }

        Task UpdateSortingAsync();

        List<ClientOrganization.OrganizationTagsEnum> RequiredOrganizationTags { get; }

        List<ClientOrganization.OrganizationTagsEnum> ForbiddenOrganizationTags { get; }
    }
}
