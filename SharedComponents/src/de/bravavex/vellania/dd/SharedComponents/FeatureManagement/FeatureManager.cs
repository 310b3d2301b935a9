using de.bravavex.vellania.dd.SharedComponents.FeatureManagement.Remote;

namespace de.bravavex.vellania.dd.SharedComponents.FeatureManagement
{
    /// <summary>
    /// The one question the app asks about a feature: is it on? The local feature manager
    /// answers first (its developer override, and the features it keeps itself: SharedFeature's
    /// defaults and those switched in the developer menu); every other name is the server's
    /// (RemoteFeatureManager: a feature the server doesn't know counts as enabled).
    /// </summary>
    public static class FeatureManager
    {
        public static bool IsFeatureEnabled(string featureName)
        {
            if (LocalFeatureManager.Instance.IsFeatureEnabled(featureName))
            {
                return true;
            }

            if (LocalFeatureManager.DefaultFeatureSettings.Exists(f => f.FeatureName == featureName))
            {
                return false;
            }

            return RemoteFeatureManager.Instance.IsFeatureEnabled(featureName);
        }
    }
}
