using RENLAVO.PlatformComponents.Service.Base.Exchange;
using IO.Swagger.Model;

namespace DorfFunkShared.Services.Group.Exchange
{
    /// <summary>
    ///     EvenArgs für das SendJoinGroupSuccessful Event.
    /// </summary>
    /// <seealso cref="ExchangeSuccessfulEventArgs{TRequest, TConfirmation}" />
    public sealed class SendJoinGroupSuccessfulEventArgs : ExchangeSuccessfulEventArgs<ClientGroupJoinRequest, ClientGroupJoinConfirmation>
    {
        /// <summary>
        /// Gibt den neuen Status zurück.
        /// </summary>
        /// <value>
        /// Der neue Status.
        /// </value>
        public ClientGroup.MembershipStatusEnum NewStatus => ConfirmationObject.Group.MembershipStatusEnumValue ?? ClientGroup.MembershipStatusEnum.PENDING;

        /// <summary>
        /// NewStatus falls back to PENDING when the confirmed group has no membership status, in
        /// line with the fix made in DequeueSuccessful.
        /// </summary>
        public SendJoinGroupSuccessfulEventArgs(ClientGroupJoinRequest requestObject, ClientGroupJoinConfirmation confirmationObject)
            : base(requestObject, confirmationObject)
        {
        }
    }
}
