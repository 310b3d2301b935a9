/*
 * Read-only check of a named feature flag, with no setter.
 */
namespace de.bravavex.vellania.dd.SharedComponents.FeatureManagement.Remote
{
    public interface IRemoteFeatureManager
    {
        bool IsFeatureEnabled(string featureName);
    }
}
