using System.Threading.Tasks;
using DorfFunkShared.Shared.Util;
using Xamarin.Forms;

[assembly: Dependency(typeof(DorfFunkShared.Droid.ExtendedActionSheetAndroid))]

namespace DorfFunkShared.Droid
{
    /// <summary>
    /// Android's IExtendedActionSheet, which Tabs resolves through DependencyService: Xamarin.Forms'
    /// own action sheet on the page shown, which since the Forms upgrade does what it was made for.
    /// </summary>
    public class ExtendedActionSheetAndroid : IExtendedActionSheet
    {
        public Task<string> DisplayExtendedActionSheetAsync(string title, string cancel, string destruction, params string[] buttons)
        {
            return Application.Current.MainPage.DisplayActionSheet(title, cancel, destruction, buttons);
        }
    }
}
