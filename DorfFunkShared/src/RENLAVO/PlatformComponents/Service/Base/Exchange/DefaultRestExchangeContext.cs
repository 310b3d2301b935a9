using RENLAVO.PlatformComponents.Authentication;

namespace RENLAVO.PlatformComponents.Service.Base.Exchange
{
    /// <summary>
    /// The exchanges' context in the app: calls that need a signed-in person may be made while
    /// AuthManager has someone logged in.
    /// </summary>
    public sealed class DefaultRestExchangeContext : IRestExchangeContext
    {
        public bool IsAuthorized => AuthManager.Instance.IsLoggedIn;
    }
}
