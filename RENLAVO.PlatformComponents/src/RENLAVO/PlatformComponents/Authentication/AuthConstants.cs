/*
 * Keeps authentication settings as static, writable properties shared across the whole process.
 */
namespace RENLAVO.PlatformComponents.Authentication
{
    public static class AuthConstants
    {
        public static string Scope { get; set; } = "openid profile email offline_access";

        /// <summary>
        /// No default: these stay null until assigned.
        /// </summary>
        public static string AuthBaseUrl { get; set; }
        public static string AuthClientId { get; set; }
        public static string AuthDbConnectionName { get; set; }
        public static string AuthAudience { get; set; }
    }
}
