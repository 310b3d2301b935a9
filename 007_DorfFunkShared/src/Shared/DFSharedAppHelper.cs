using RENLAVO.PlatformComponents.Service.Onboarding.Exchange.Model;

namespace DorfFunkShared.Shared
{
    /// <summary>
    /// The app's start and lifecycle helper: the app forwards its lifecycle to it.
    /// </summary>
    public class DFSharedAppHelper
    {
        /// <summary>
        /// The onboarding status that the version check at start fetched.
        /// </summary>
        public static IOnboardingStatus OnboardingStatusOnStart { get; set; }

        /// <summary>
        /// True from the app's sleep until it resumes.
        /// </summary>
        public static bool AppInBackground { get; private set; }

        public void OnSleep()
        {
            AppInBackground = true;
        }

        public void OnResume()
        {
            AppInBackground = false;
        }
    }
}
