namespace RENLAVO.PlatformComponents.Service.Common
{
    /// <summary>
    /// The signed-in user, as the mappers need it to tell whether a model is the user's own.
    /// </summary>
    public interface IUserContext
    {
        /// <summary>
        /// The signed-in person's id, or null when nobody is signed in.
        /// </summary>
        string CurrentUserId { get; }
    }
}
