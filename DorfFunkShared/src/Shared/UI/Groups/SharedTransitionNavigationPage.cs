using Xamarin.Forms;

namespace DorfFunkShared.Shared.UI.Groups
{
    /// <summary>
    /// Navigation page for modal flows that animate shared views between pages; without such
    /// animations it navigates like a NavigationPage.
    /// </summary>
    public class SharedTransitionNavigationPage : NavigationPage
    {
        public SharedTransitionNavigationPage(Page root) : base(root)
        {
        }
    }
}
