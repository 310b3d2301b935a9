/*
 * Pairs the exchange model's group visibility values with the service Visibility values (anyone,
 * same home area, members) in a shared static Default mapper. GroupModelMapper, by contrast,
 * stores visibility through a direct int cast.
 */
using RENLAVO.PlatformComponents.Service.Base.Mapper;

using static IO.Swagger.Model.ClientGroup;

using Model = DorfFunkShared.Services.Group.Model;

namespace DorfFunkShared.Services.Group.Mapper
{
    public class VisibilityMapper : EnumMapper<VisibilityEnum, Model.Visibility>
    {
        #region Public properties

        public static readonly EnumMapper<VisibilityEnum, Model.Visibility> Default = new VisibilityMapper
        {
            { VisibilityEnum.ANYONE, Model.Visibility.Anyone },
            { VisibilityEnum.SAME_HOME_AREA, Model.Visibility.SameHomeArea },
            { VisibilityEnum.MEMBERS, Model.Visibility.Members }
        };

        #endregion Public properties
    }
}
