/*
 * Decides whether a group's membership status fits a group listing type. IsInGroupType relies on
 * the generic In extension, which reports whether a value equals any of the listed values.
 */
using DorfFunkShared.Services.Group.Model;
using System.Linq;

namespace DorfFunkShared.Services.Group
{
    public static class GroupUtil
    {
        public static bool IsInGroupType(GroupType groupType, MembershipStatus membershipStatus)
        {
            switch (groupType)
            {
                case GroupType.MYGROUPS:
                    return membershipStatus.In(MembershipStatus.Approved, MembershipStatus.Pending);
                case GroupType.GROUPSSUGGESTIONS:
                    return membershipStatus.In(MembershipStatus.NotMember, MembershipStatus.Rejected);
                default:
                    // Any other group type accepts every status.
                    return true;
            }
        }
        public static bool In<T>(this T val, params T[] values) where T : struct
        {
            return values.Contains(val);
        }
    }
}
