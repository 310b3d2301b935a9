/*
 * Pairs the two client filter-status values with the service FilterStatus values;
 * FilterStatus.None has no entry, and the reference mapper passes it as MapFrom's second argument.
 */
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Common.Model;
using IO.Swagger.Model;
using FilterStatusEnum = IO.Swagger.Model.ClientPersonReference.FilterStatusEnum;

namespace RENLAVO.PlatformComponents.Service.Person.Mapper
{
    internal sealed class PersonFilterStatusMapper : EnumMapper<FilterStatusEnum, FilterStatus>
    {
        public static readonly EnumMapper<FilterStatusEnum, FilterStatus>
            Default = new PersonFilterStatusMapper
            {
                { FilterStatusEnum.BLOCKED, FilterStatus.Blocked },
                { FilterStatusEnum.FLAGGED, FilterStatus.Flagged }
            };
    }
}
