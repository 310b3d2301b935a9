using RENLAVO.PlatformComponents.Authentication;

namespace DorfFunkShared
{
    /// <summary>
    /// The app's constants that the start sets up.
    /// </summary>
    public static class AppConstants
    {
        /// <summary>
        /// The sign-in (Auth0) host, as the platform components were configured with it.
        /// </summary>
        public static string Auth0Domain => AuthConstants.AuthBaseUrl;
    }
}
