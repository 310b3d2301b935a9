/*
 * Answers which membership actions a status allows. Joining is allowed only from NotMember, and
 * leaving and posting only from Approved, so Pending and Rejected allow none of the three.
 */
namespace DorfFunkShared.Services.Group.Model
{
    public static class MembershipStatusExtensions
    {
        #region Public methods

        public static bool CanJoin(this MembershipStatus currentMembershipStatus)
        {
            return currentMembershipStatus == MembershipStatus.NotMember;
        }

        public static bool CanLeave(this MembershipStatus currentMembershipStatus)
        {
            return currentMembershipStatus == MembershipStatus.Approved;
        }

        public static bool CanPost(this MembershipStatus currentMembershipStatus)
        {
            return currentMembershipStatus == MembershipStatus.Approved;
        }

        #endregion Public methods
    }
}
