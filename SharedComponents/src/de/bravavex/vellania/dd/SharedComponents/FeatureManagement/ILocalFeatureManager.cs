/*
 * Reads and sets on/off feature flags by name; setting enables by default.
 */
namespace de.bravavex.vellania.dd.SharedComponents.FeatureManagement
{
    public interface ILocalFeatureManager
    {
        bool IsFeatureEnabled(string featureName);

        void SetFeatureEnabled(string featureName, bool enabled = true);
    }
}
