/*
 * Translates the exchange model's group filter-status enum into the shared FilterStatus type
 * through the static Default mapper. GroupModelMapper uses it when storing a group, passing
 * default(FilterStatus) as the second argument to MapFrom.
 */
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Common.Model;
using static IO.Swagger.Model.ClientGroup;

namespace DorfFunkShared.Services.Group.Mapper
{
    public class FilterStatusMapper : EnumMapper<FilterStatusEnum, FilterStatus>
    {
        #region Public properties

        public static readonly EnumMapper<FilterStatusEnum, FilterStatus> Default = new FilterStatusMapper
        {
            { FilterStatusEnum.FLAGGED, FilterStatus.Flagged },
            { FilterStatusEnum.BLOCKED, FilterStatus.Blocked },
        };

        #endregion Public properties
    }
}
