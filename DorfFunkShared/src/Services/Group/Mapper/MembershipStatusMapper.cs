/*
 * Lookup table from the exchange model's membership-status enum to the service MembershipStatus,
 * covering the four pairs shown. GroupModelMapper uses Default when storing a group and passes
 * NotMember as the second argument to MapFrom.
 */
using RENLAVO.PlatformComponents.Service.Base.Mapper;

using static IO.Swagger.Model.ClientGroup;

using Model = DorfFunkShared.Services.Group.Model;

namespace DorfFunkShared.Services.Group.Mapper
{
    public class MembershipStatusMapper : EnumMapper<MembershipStatusEnum, Model.MembershipStatus>
    {
        #region Public properties

        public static readonly EnumMapper<MembershipStatusEnum, Model.MembershipStatus> Default = new MembershipStatusMapper
        {
            { MembershipStatusEnum.APPROVED, Model.MembershipStatus.Approved },
            { MembershipStatusEnum.PENDING, Model.MembershipStatus.Pending },
            { MembershipStatusEnum.REJECTED, Model.MembershipStatus.Rejected },
            { MembershipStatusEnum.NOT_MEMBER, Model.MembershipStatus.NotMember }
        };

        #endregion Public properties
    }
}
