// Stand-in for Rg.Plugins.Popup: closing the top popup through a page's Navigation.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Extensions
{
    public static partial class NavigationExtension
    {
        public static Task PopPopupAsync(this INavigation sender, bool animate = true)
        {
            return PopupNavigation.Instance.PopAsync(animate);
        }
    }
}
