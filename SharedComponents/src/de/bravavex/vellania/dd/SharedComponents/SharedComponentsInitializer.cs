/*
 * Init builds an AuthManager around PlatformAuthManager.Instance without keeping the reference, so
 * any effect comes from that constructor.
 */
using de.bravavex.vellania.dd.SharedComponents.Auth;
using RENLAVO.PlatformComponents.Authentication;

namespace de.bravavex.vellania.dd.SharedComponents
{
    public static class SharedComponentsInitializer
    {
        public static void Init()
        {
            var authManager = new AuthManager(PlatformAuthManager.Instance);
        }
    }
}
