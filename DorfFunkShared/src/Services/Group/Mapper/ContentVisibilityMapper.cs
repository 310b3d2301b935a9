/*
 * Lookup table from the exchange model's group content-visibility enum to the service
 * ContentVisibility enum, covering anyone, same home area and members. Callers read the pairs
 * through the shared static Default instance, which is built once when the class is first used.
 */
using RENLAVO.PlatformComponents.Service.Base.Mapper;

using static IO.Swagger.Model.ClientGroup;

using Model = DorfFunkShared.Services.Group.Model;

namespace DorfFunkShared.Services.Group.Mapper
{
    public class ContentVisibilityMapper : EnumMapper<ContentVisibilityEnum, Model.ContentVisibility>
    {
        #region Public properties

        public static readonly EnumMapper<ContentVisibilityEnum, Model.ContentVisibility> Default = new ContentVisibilityMapper
        {
            { ContentVisibilityEnum.ANYONE, Model.ContentVisibility.Anyone },
            { ContentVisibilityEnum.SAME_HOME_AREA, Model.ContentVisibility.SameHomeArea },
            { ContentVisibilityEnum.MEMBERS, Model.ContentVisibility.Members }
        };

        #endregion Public properties
    }
}
