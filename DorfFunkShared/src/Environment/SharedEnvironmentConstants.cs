/*
 * Holds app-wide settings as static read/write properties with no initial values, so each stays
 * null or false until startup code assigns it.
 */
using de.bravavex.vellania.dd.SharedUI;

namespace DorfFunkShared.Environment
{
    public class SharedEnvironmentConstants
    {
        public static string AppCenterId { get; set; }
        public static bool AppCenterEnabled { get; set; }
        public static string GoogleMapsApiKey { get; set; }
        public static string AppDownloadLink { get; set; }
        public static string SpecialPostTypeDorfHelfer { get; set; }
        public static string NewsPublishLink { get; set; }
        public static string NewsPublishName { get; set; }
        
    }
}
