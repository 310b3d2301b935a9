/*
 * Registers with the Xamarin.Forms dependency service an IBaseUrl that returns the Android
 * asset-folder URI as the base URL.
 */
using de.bravavex.vellania.dd.SharedUI.More.Information;

[assembly: Xamarin.Forms.Dependency(typeof(DorfFunkShared.Droid.BaseUrlAndroid))]

namespace DorfFunkShared.Droid
{
    public class BaseUrlAndroid : IBaseUrl
    {
        public string Get()
        {
            return "file:///android_asset/";
        }
    }
}
