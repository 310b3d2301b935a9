/*
 * Pairs each value of the exchange model's group accessibility enum with the matching
 * service-model Accessibility value. The pairs live in one shared static Default mapper, so
 * callers use that instance rather than building their own.
 */
using RENLAVO.PlatformComponents.Service.Base.Mapper;

using static IO.Swagger.Model.ClientGroup;


namespace DorfFunkShared.Services.Group.Mapper
{
    public class AccessibilityMapper : EnumMapper<AccessibilityEnum, Model.Accessibility>
    {
        #region Public properties

        public static readonly EnumMapper<AccessibilityEnum, Model.Accessibility> Default = new AccessibilityMapper
        {
            { AccessibilityEnum.PUBLIC, Model.Accessibility.Public },
            { AccessibilityEnum.APPROVAL_REQUIRED, Model.Accessibility.ApprovalRequired }
        };

        #endregion Public properties
    }
}
