/*
 * Shows a full-screen modal page that asks the user for location access. The text comes from a
 * static property and is read each time the page appears. The allow, deny and finish handlers all
 * end in CloseAsync, which pops the modal stack. Allow first awaits a permission check through
 * LocationService. If that check throws, the error is logged and the page still closes.
 */
using System;
using System.Threading.Tasks;
using RENLAVO.AppComponents.Service;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using de.bravavex.vellania.dd.BaseComponents;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace de.bravavex.vellania.dd.SharedUI.LocationHandling
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LocationRequestContentPage : BaseContentPage
    {
        /// <summary>
        /// Text shown to the user explaining why the location is needed.
        /// </summary>
        public static string LocationRequestText { get; set; } = "Wir benötigen deinen Standort, um dir Inhalte aus deiner Nähe zu zeigen. Bitte erlaube uns den Zugriff.";

        public LocationRequestContentPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Reading the static text here means a change made before ShowModal is shown on the
            // next appearance.
            LocationRequestLabel.Text = LocationRequestText;
        }

        public async void ShowModal()
        {
            // The page pushes itself, so a later pop in CloseAsync can remove it; async void means
            // callers cannot await this push.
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
                await LocationService.CheckPermissionsAsync(Permission.Location);
                await CloseAsync();
            }
            catch (Exception ex)
            {
                Logger.Error("[LocationRequestContentPage.AllowLocation] Exception: " + ex.Message, ex);
                // Closing here as well means a failed permission check never leaves the user stuck
                // on the modal.
                await CloseAsync();
            }
        }

        private async void DenyLocation(object sender, EventArgs e)
        {
            await CloseAsync();
        }

        private async Task CloseAsync()
        {
            try
            {
                // Pops whatever modal is on top and skips the pop when the stack is empty; any
                // error is logged and swallowed, so the handlers never throw.
                if (Navigation.ModalStack.Count > 0)
                {
                    await Navigation.PopModalAsync(true);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("[LocationRequestContentPage] " + ex.Message, ex);
            }
        }
    }
}
