/*
 * Asks the user for location access from a modal page: allowing runs a location permission check
 * through LocationService, denying records the refusal in LocalSettings, and both then close the
 * page. ShowModal pushes this page itself, so closing pops it off the modal stack.
 */
using System;
using System.Threading.Tasks;
using RENLAVO.AppComponents.Service;
using de.bravavex.vellania.dd.BaseComponents;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;



namespace DorfFunkShared.Shared.UI.Location
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LocationRequestContentPage
    {
        public LocationRequestContentPage()
        {
            this.InitializeComponent();
            // The navigation bar is hidden, so leaving the page depends on the allow and deny
            // handlers.
            NavigationPage.SetHasNavigationBar(this, false);
        }



        public async void ShowModal()
        {
            await Navigation.PushModalAsync(this);
        }



        private async void OnFinishButton()
        {
            await CloseAsync();
        }
        private async void AllowLocation(object sender, EventArgs e)
        {
            try
            {
                //check and request permissions
                await LocationService.CheckPermissionsAsync(Permission.Location);

                await CloseAsync();
            }
            catch (Exception ex)
            {
                Logger.Error("[HomeCommunitySelectionContentPage.AllowLocation] Exception: " + ex.Message, ex);
                await Navigation.PopModalAsync();
            }
        }

        private async void DenyLocation(object sender, EventArgs e)
        {
            // Set before closing, so the refusal is kept even if closing fails.
            LocalSettings.hasLocationBeenDenied = true;
            await CloseAsync();
        }


        private async Task CloseAsync()
        {
            try
            {
                // Popping is skipped when the modal stack is empty, and any error is only logged
                // so that the async void handlers never throw.
                if (Navigation.ModalStack.Count > 0) await Navigation.PopModalAsync();
            }
            catch (Exception e)
            {
                Logger.Error("[LocationRequestContentPage] " + e.Message, e);
            }
        }
    }
}
