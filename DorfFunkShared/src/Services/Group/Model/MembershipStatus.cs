namespace DorfFunkShared.Services.Group.Model
{
    /// <summary>
    /// An enum to identify all possible states of a persons Membership in a Group. These
    /// are the pure group memberships though, not using the member.ParticipationStatus -
    /// although they can map one-two-one on the client.
    /// </summary>
    /// <remarks>
    /// May contain more memberStatus types in future releases. If unknown member status is reported from the backend or cached offline data, client might need an app update to recognize them properly.
    /// </remarks>
    public enum MembershipStatus
    {
		/// <summary>
        /// The 'not a 'MembergroupMembershipStatus' or 'participantHappeningParticipantStatus'' means a person
        /// has not answered to invitation, but "might" join, when it suits her.
        /// </summary>
        Pending = 1,

        /// <summary>
		/// The 'ApprovedgroupMembershipStatus' means a person is a member of the group.
		/// The 'participantHappeningParticipantStatus'' means a person has accepted the invitation
		/// to a happening, and "will" join.
		/// </summary>
		Approved = 2,

		/// <summary>
		/// The 'rejectedgroupMembershipStatus' means a person has rejected invitation to a group, but
		/// might change the mind, and join later.
		/// The 'cancelled' means the person cancelled earlier accepted invitation - this is the
        /// only state that translates into backend 'missed'
		/// </summary>
		Rejected = 3,

        /// <summary>
        /// The 'notMembergroupMembershipStatus' means a the person is never a member or
        /// applicant.
        /// </summary>
        NotMember = 4,

        // The names GroupService uses for these states (same values, so they match up).
        Member = Approved,
        InvitationPending = Pending,
    }
}
