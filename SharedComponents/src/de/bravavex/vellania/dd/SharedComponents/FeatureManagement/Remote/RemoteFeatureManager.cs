/*
 * Answers feature checks from the features held by FeatureService.
 */
using RENLAVO.PlatformComponents.Service.Features;

namespace de.bravavex.vellania.dd.SharedComponents.FeatureManagement.Remote
{
    public class RemoteFeatureManager : IRemoteFeatureManager
    {
        private static RemoteFeatureManager _instance;
        public static RemoteFeatureManager Instance => _instance ?? (_instance = new RemoteFeatureManager());

        private RemoteFeatureManager()
        {
        }

        public bool IsFeatureEnabled(string featureName)
        {
            // A feature the service does not know counts as enabled, the opposite of
            // LocalFeatureManager's default.
            return FeatureService.Instance.GetFeatureByName(featureName)?.Enabled ?? true;
        }
    }
}
