/*
 * Adds extension methods on INavigation that forward to the app-wide PopupNavigation.Instance of
 * Rg.Plugins.Popup, so pages open and close popups in the same call style as normal navigation.
 * The INavigation argument is never read: every call acts on the one popup stack, whichever page's
 * Navigation it is called on.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace RENLAVO.Xam.BaseUI.Extension
{
    /// <summary>
    /// Shows and closes popup pages from a page's Navigation; popups stand on their own stack.
    /// </summary>
    public static class NavigationExtension
    {
        public static Task PushPopupAsync(this INavigation sender, PopupPage page, bool animate = true)
        {
            return PopupNavigation.Instance.PushAsync(page, animate);
        }

        public static Task PopPopupAsync(this INavigation sender, bool animate = true)
        {
            return PopupNavigation.Instance.PopAsync(animate);
        }

        public static Task PopAllPopupAsync(this INavigation sender, bool animate = true)
        {
            return PopupNavigation.Instance.PopAllAsync(animate);
        }

        public static Task RemovePopupPageAsync(this INavigation sender, PopupPage page, bool animate = true)
        {
            return PopupNavigation.Instance.RemovePageAsync(page, animate);
        }

        public static IReadOnlyList<PopupPage> PopupStack(this INavigation sender)
        {
            return PopupNavigation.Instance.PopupStack;
        }
    }
}
