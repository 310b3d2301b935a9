/*
 * A mutable pair of a feature name and its on/off state. The constructor does not validate either
 * value.
 */
namespace de.bravavex.vellania.dd.SharedComponents.FeatureManagement
{
    public class LocalFeatureSetting
    {
        public string FeatureName { get; set; }
        public bool IsEnabled { get; set; }
        
        public LocalFeatureSetting(string featureName, bool isEnabled)
        {
            FeatureName = featureName;
            IsEnabled = isEnabled;
        }
    }
}
