namespace RENLAVO.PlatformComponents.Service.Base.Exchange
{
    /// <summary>
    /// What an exchange needs from its surroundings; handed to the exchanges by the IoC container.
    /// </summary>
    public interface IRestExchangeContext
    {
        /// <summary>
        /// Whether calls that need a signed-in person may be made now.
        /// </summary>
        bool IsAuthorized { get; }
    }
}
