using System;

namespace RENLAVO.PlatformComponents.Service.Base.Exchange
{
    /// <summary>
    /// Thrown by RestExchangeBase.RunAuthorizedAsync when no one is signed in; the call is not
    /// made.
    /// </summary>
    public sealed class NotAuthorizedException : Exception
    {
        public NotAuthorizedException(string message) : base(message)
        {
        }
    }
}
