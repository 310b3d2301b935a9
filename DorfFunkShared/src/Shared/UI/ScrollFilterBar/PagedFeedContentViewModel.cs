/*
 * Exposes the filter settings of a paged post feed as bindable properties: post type, sort order,
 * page type, and organization tags that are required or forbidden. Every setter stores its value
 * and then raises change notification, so bound views refresh. The add button's visibility is
 * computed from PostType and a feature flag. Its size is fixed by the device idiom.
 */
using System.Collections.Generic;
using de.bravavex.vellania.dd.SharedComponents;
using FeatureManagement = de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using DorfFunkShared.Services;
using static DorfFunkShared.Services.Organization.Exchange.Model.ClientOrganization;
using DorfFunkShared.Shared.Service.Model;
using DorfFunkShared.Shared.UI.Common;
using IO.Swagger.Model;
using Xamarin.Forms;
using OrganizationTagsEnum = DorfFunkShared.Services.Organization.Exchange.Model.ClientOrganization.OrganizationTagsEnum;
using PostTypeEnum = IO.Swagger.Model.ClientPost.PostTypeEnum;

namespace DorfFunkShared.Shared.UI.ScrollFilterBar
{
    public class PagedFeedContentViewModel : RefreshableViewModelBase
    {
        private PostTypeEnum? _postType;
        private PostSortType _sortType;
        private PostPageType _postPageType;
        private List<OrganizationTagsEnum> _requiredOrganizationTags;
        private List<OrganizationTagsEnum> _forbiddenOrganizationTags;
        /// <summary>
        /// The feature flag is read once, when the instance is constructed, so this view model does
        /// not see later changes to the flag.
        /// </summary>
        private readonly bool happeningCreationEnabled = FeatureManagement.FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.happening.creation");

        public PostTypeEnum? PostType
        {
            get => _postType;
            set
            {
                _postType = value;
                OnPropertyChanged(nameof(PostType));
                // AddButtonIsVisible depends on PostType and has no setter, so it must be
                // announced here as well. Without this line a bound button would keep its old
                // visibility after the filter changes.
                OnPropertyChanged(nameof(AddButtonIsVisible));
            }
        }

        public PostSortType SortType
        {
            get => _sortType;
            set
            {
                _sortType = value;
                OnPropertyChanged(nameof(SortType));
            }
        }

        public PostPageType PostPageType
        {
            get => _postPageType;
            set
            {
                _postPageType = value;
                OnPropertyChanged(nameof(PostPageType));
            }
        }
        
        public List<OrganizationTagsEnum> RequiredOrganizationTags
        {
            get => _requiredOrganizationTags;
            set
            {
                _requiredOrganizationTags = value;
                OnPropertyChanged(nameof(RequiredOrganizationTags));
            }
        }
        
        public List<OrganizationTagsEnum> ForbiddenOrganizationTags
        {
            get => _forbiddenOrganizationTags;
            set
            {
                _forbiddenOrganizationTags = value;
                OnPropertyChanged(nameof(ForbiddenOrganizationTags));
            }
        }

        /// <summary>
        /// NEWS_ITEM always hides the button, and HAPPENING shows it only when the flag is on. Null
        /// or any other type shows it, because null differs from both values and both tests pass.
        /// </summary>
        public bool AddButtonIsVisible => PostType != PostTypeEnum.NEWS_ITEM &&  (PostType != PostTypeEnum.HAPPENING || happeningCreationEnabled);
        /// <summary>
        /// This is fixed at construction to 100 on a tablet and 68 on any other idiom, and it
        /// raises no change notification.
        /// </summary>
        public double AddButtonSize { get; } = Device.Idiom == TargetIdiom.Tablet ? 100 : 68;
    }
}
