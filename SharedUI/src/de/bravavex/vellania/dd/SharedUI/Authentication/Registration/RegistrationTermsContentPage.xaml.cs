/*
 * Sends the final registration requests in a fixed order, each only after the previous one
 * succeeded: create the person, upload the picture if one was chosen, then send the selected
 * areas. A failure stops the chain and shows an error, unless the timeout alert has already
 * appeared. On success, the login event and the finished action run on the main thread. The
 * earlier pages must have filled RegistrationInformation, and HomeGeoArea must be set, because its
 * Id is read directly.
 */
using System;
using System.IO;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedUI.More.Information;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using RENLAVO.PlatformComponents.Service.GeoArea;
using RENLAVO.PlatformComponents.Service.Person;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using RENLAVO.Xam.BaseUI.LoadingIndicator;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using NavigationPage = Xamarin.Forms.NavigationPage;

namespace de.bravavex.vellania.dd.SharedUI.Authentication.Registration
{
    /// <summary>
    /// The last step of the registration: shows the registration terms and, once the person
    /// accepts them, creates the person with the name, email and home area gathered on the
    /// earlier pages, uploads the profile picture, sends the selected areas and finishes the
    /// authentication flow.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistrationTermsContentPage : BaseContentPage
    {
        private readonly RegistrationInformation regInfo;
        private readonly Action authenticationFlowFinishedAction;

        public RegistrationTermsContentPage(RegistrationInformation regInfo, Action authenticationFlowFinishedAction)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            On<iOS>().SetUseSafeArea(true);

            this.regInfo = regInfo;
            this.authenticationFlowFinishedAction = authenticationFlowFinishedAction;
            // The web view loads the terms from the base URL supplied by the platform's IBaseUrl
            // implementation, joined with the terms resource path.
            TermsWebView.Source = Path.Combine(DependencyService.Get<IBaseUrl>().Get(), About.AboutPageResourcePaths.RegisterTerms);
            TimeoutActivityIndicator.ActivityIndicatorTimeoutEvent += ActivityIndicatorTimeoutEventHandler;
        }

        private async void OnLeftButtonTap(object sender, EventArgs e)
        {
            try
            {
                // A failed pop is logged rather than escaping this async void handler.
                await Navigation.PopAsync(true);
            }
            catch (Exception ex)
            {
                Logger.Warn("[Navigation] " + ex.Message, ex);
            }
        }

        private async void OnAcceptButtonClicked(object sender, EventArgs e)
        {
            await Debouncer.DebounceAsync("FinishRegistration", async () =>
            {
                // Checked before the indicator starts, so an offline tap shows this alert and
                // leaves the page as it was.
                if (!CrossConnectivity.Current.IsConnected)
                {
                    await DisplayAlert("Kein Internet",
                        "Um dich zu registrieren benötigst Du eine Internetverbindung.",
                        "Alles klar");
                    return;
                }

                TimeoutActivityIndicator.StartActivityIndicatorWithTimeout(15);

                // The service reports a failed creation through its PersonCreated event.
                ErrorResponse createError = null;
                // Subscribed only around the request and removed in finally, even when the request
                // throws, so a later PersonCreated cannot overwrite createError.
                EventHandler<PersonService.PersonCreatedEventArgs> onPersonCreated = (s, args) => createError = args.Error;
                PersonService.Instance.PersonCreated += onPersonCreated;
                try
                {
                    // RegisterContentPage leaves the email empty when the login supplied one.
                    string email = string.IsNullOrWhiteSpace(regInfo.Email) ? AuthManager.Email : regInfo.Email;
                    await PersonService.Instance.SendCreatePersonRequestAsync(regInfo.FirstName, regInfo.LastName,
                        email, regInfo.HomeGeoArea.Id).ConfigureAwait(true);
                }
                finally
                {
                    PersonService.Instance.PersonCreated -= onPersonCreated;
                }

                // A failed creation stops here, before the picture or the areas are sent.
                if (createError != null)
                {
                    await HandleErrorAsync(createError);
                    return;
                }

                if (regInfo.Picture != null)
                {
                    // The stream is disposed once the upload finishes or throws. An upload
                    // exception is not turned into the error alert.
                    using (Stream picture = regInfo.Picture.GetStream())
                    {
                        await PersonService.Instance.UploadProfilePictureAsync(picture).ConfigureAwait(true);
                    }
                }

                try
                {
                    await GeoAreaService.Instance.SendChangeSelectedAreasEventAsync(regInfo.SelectedGeoAreaIds).ConfigureAwait(true);
                }
                catch (DDRequestException ex)
                {
                    // Only DDRequestException becomes the error alert; any other exception from
                    // the area request leaves the lambda.
                    await HandleErrorAsync(ex.Error);
                    return;
                }

                // The login event, the finished action and stopping the indicator run together on
                // the main thread, in this order.
                Device.BeginInvokeOnMainThread(() =>
                {
                    AuthManager.Instance.TriggerLoginEvent();
                    authenticationFlowFinishedAction?.Invoke();
                    TimeoutActivityIndicator.StopActivityIndicator();
                });
            }, TimeSpan.FromSeconds(2));
        }

        /// <summary>
        /// Shared by the create and area-request failures. Both return right after it, so the
        /// finished action never runs after an error.
        /// </summary>
        private async System.Threading.Tasks.Task HandleErrorAsync(ErrorResponse error)
        {
            // After a timeout the indicator has shown its own alert already.
            if (TimeoutActivityIndicator.IsTimeoutReached())
            {
                return;
            }

            TimeoutActivityIndicator.StopActivityIndicator();
            // error?.message keeps the log line working when no ErrorResponse was passed.
            Logger.Error("Error in RegistrationTermsContentPage: " + error?.message, null);
            await DisplayAlert("Fehler",
                "Es gab ein Problem bei deiner Registrierung. Versuche es bitte später noch einmal.",
                "OK");
        }

        private void ActivityIndicatorTimeoutEventHandler(object sender, ActivityIndicatorTimeoutEventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Same alert text as the home-area page's timeout handler, posted to the main
                // thread.
                await DisplayAlert("Huch! Da lief etwas schief.",
                    "Das tut uns Leid. Versuch es bitte später nochmal.",
                    "Alles klar!");
            });
        }
    }
}
