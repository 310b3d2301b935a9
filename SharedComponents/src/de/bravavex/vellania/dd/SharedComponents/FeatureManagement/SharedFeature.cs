/*
 * String constants that name shared features. The value of each constant equals its field name, so
 * renaming a field does not change the key it stands for.
 */
namespace de.bravavex.vellania.dd.SharedComponents.FeatureManagement
{
    public class SharedFeature : FeatureBase
    {
        public const string HiddenDevMenuActivation = "HiddenDevMenuActivation";
        public const string RemoteFeatureManager = "RemoteFeatureManager";
        public const string Achievements = "Achievements";
        public const string ShowAddressInProfile = "ShowAddressInProfile";
        public const string LieferBar = "LieferBar";
    }
}
