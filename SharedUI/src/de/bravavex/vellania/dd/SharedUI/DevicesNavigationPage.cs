using Xamarin.Forms;

namespace de.bravavex.vellania.dd.SharedUI
{
    /// <summary>
    /// The navigation page holding the app's pages. While it is on the screen the app is the one
    /// selected, and in-app notices may be shown over it.
    /// </summary>
    public class DevicesNavigationPage : NavigationPage
    {
        /// <summary>
        /// True while a DevicesNavigationPage is shown; false before the first one appears.
        /// </summary>
        public static bool AppSelected { get; private set; }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            AppSelected = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            AppSelected = false;
        }
    }
}
