/*
 * Runs the sign-in screen. A button click prepares a browser login, and handlers on the shared
 * auth and person singletons then chain from the token to fetching the user's own person record
 * and checking onboarding status. Users with a valid home area finish directly. Others either get
 * the single available leaf area assigned automatically or go through the home-area and
 * subscription pages. A failed fetch or a missing stored person id leads to loading the legal
 * texts and opening registration. A shared timeout loading indicator is started and stopped across
 * these steps, guided by two flags on the page.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CarouselView.FormsPlugin.Abstractions;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.Auth;
using de.bravavex.vellania.dd.SharedComponents.Util;
using RENLAVO.Xam.BaseUI.Extension;
using RENLAVO.Xam.BaseUI.LoadingIndicator;
using RENLAVO.Xam.BaseUI.WebViewPopup;
using IdentityModel.OidcClient;
using IO.Swagger.Model;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.AppComponents;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.Legal;
using RENLAVO.PlatformComponents.Service.Onboarding;
using RENLAVO.PlatformComponents.Service.Person;
using RENLAVO.PlatformComponents.Settings;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using Microsoft.AppCenter.Analytics;
using RENLAVO.PlatformComponents.Service.GeoArea;
using RENLAVO.PlatformComponents.Service.Onboarding.Exchange.Model;
using de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection;
using Plugin.Connectivity;
using Plugin.CurrentActivity;
using Plugin.Permissions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using Application = Xamarin.Forms.Application;
using Device = Xamarin.Forms.Device;
using NavigationPage = Xamarin.Forms.NavigationPage;

namespace de.bravavex.vellania.dd.SharedUI.Authentication
{
    
    /// <summary> Handles the Login. </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginContentPage : BaseContentPage
    {
        
        /// <summary>
        /// Error value of the login result that marks a blocked account; only this exact value
        /// leads to the blocked-account alert in OnLoginFailed.
        /// </summary>
        private const string ErrorBanned = "unauthorized";
        private const string BannedMessageTitle = "Dein Konto wurde gesperrt";
        private const string BannedMessageBody = "Dein Konto wurde aufgrund von Verstößen gegen unsere Nutzungsbedingungen gesperrt.\nFalls du Fragen hast, wende dich an support@service.example";
        private const string BannedMessageCancel = "Alles klar";
        
        /// <summary>
        /// Callback supplied by the creator; it ends the flow on the direct path and is handed on
        /// to registration and to the geo area subscription page.
        /// </summary>
        private readonly Action authenticationFlowFinishedAction; 
        
        /// <summary>
        /// Set by the login button so that leaving and returning to the page stops and then
        /// restarts the indicator; OnAppearing clears it after one restart.
        /// </summary>
        private bool loginButtonClicked;
        /// <summary>
        /// True while the page is hidden; the timeout handler checks it so that no error alert
        /// appears while another page is showing.
        /// </summary>
        private bool isLoginPageDismissed;

        public LoginContentPage(Action authenticationFlowFinishedAction)
        {
            InitializeComponent();
            
            this.authenticationFlowFinishedAction = authenticationFlowFinishedAction;
            
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetHasBackButton(this, false);

            On<iOS>().SetUseSafeArea(true);

            // The timeout event is static on the indicator, so every timeout reaches this page's
            // handler, which applies its own platform and visibility checks.
            TimeoutActivityIndicator.ActivityIndicatorTimeoutEvent += ActivityIndicatorTimeoutEventHandler;
        }

        /// <summary> Stop loading indicator, when page does disappear.</summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Only an indicator started through the login button is stopped here; plain navigation
            // without a click leaves the indicator untouched.
            if (loginButtonClicked)
                TimeoutActivityIndicator.StopActivityIndicator();

            isLoginPageDismissed = true;
        }

        /// <summary> Start loading indicator, when page does appear.</summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (loginButtonClicked)
            {
                // Clearing the flag means only the first return after a click restarts the
                // indicator, with the same value 15 used by the button and OnAuthenticated.
                loginButtonClicked = false;
                TimeoutActivityIndicator.StartActivityIndicatorWithTimeout(15);
            }

            isLoginPageDismissed = false;
        }
        
        /// <summary> EventHandler of the 'Login' button </summary>
        /// <param name="sender"> Button object </param>        
        /// <param name="e"> Some args </param>
        private async void LoginButtonClicked(object sender, EventArgs e)
        {
            loginButtonClicked = true;
            // The indicator is started before any async work, so even the offline branch below has
            // something to stop.
            TimeoutActivityIndicator.StartActivityIndicatorWithTimeout(15);
            
            await StartLoginAsync();
        }

        private async Task StartLoginAsync()
        {
            // Handlers are attached on every click and removed inside the callbacks. Any earlier
            // subscription is removed first, so each handler is attached at most once.
            AuthManager.Instance.AuthenticatedEventHandler -= OnAuthenticated;
            AuthManager.Instance.OnLoginFailed -= OnLoginFailed;
            PersonService.Instance.PersonFetched -= OnPersonFetched;
            AuthManager.Instance.AuthenticatedEventHandler += OnAuthenticated;
            AuthManager.Instance.OnLoginFailed += OnLoginFailed;
            
            // Unlike OnLoginFailed, this handler and OnAuthenticated are detached together in
            // OnPersonFetched, not in their own callbacks.
            PersonService.Instance.PersonFetched += OnPersonFetched;

            // Offline devices skip the login preparation and fall through to the connection alert.
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    // A null url opens nothing, but the event is still tracked and the method
                    // returns without an alert or stopping the indicator.
                    string url = await PlatformAuthManager.Instance.LoginPreparationAsync();
                    if (url != null) PlatformAuthManager.OpenUrlInBrowser(url);
                    
                    Analytics.TrackEvent("Account logged in");
                    return;
                }
                catch (Exception e)
                {
                    // If the timeout has already fired, the exception is not logged here, because
                    // the timeout handler has already given the user feedback.
                    if (!TimeoutActivityIndicator.IsTimeoutReached())
                    {
                        TimeoutActivityIndicator.StopActivityIndicator();
                        Logger.Error("[LoginContentPage.startLogin] " + e.Message, e);
                    }
                }
            }
            
            // Also reached after a caught exception, so a failed preparation shows the connection
            // alert as well as logging the error.
            if (!TimeoutActivityIndicator.IsTimeoutReached())
            {
                TimeoutActivityIndicator.StopActivityIndicator();
                await DisplayAlert("Anmeldung nicht möglich", "Bitte prüfe deine Internetverbindung und versuche es erneut.", "Alles Klar!");
            }
        }

        private async void OnLoginFailed(object sender, LoginFailedEventArgs e)
        {
            // Any other error only detaches the handler, leaving the indicator running until it
            // times out.
            if (e.LoginResult.Error == ErrorBanned)
            {
                TimeoutActivityIndicator.StopActivityIndicator();

                // call DisplayAlert on UI thread
                Device.BeginInvokeOnMainThread(
                    async () =>
                    {
                        // With a null accept button the alert shows only the single cancel button.
                        await base.DisplayAlert(BannedMessageTitle, BannedMessageBody, null, BannedMessageCancel)
                            .ConfigureAwait(true);
                    });
            }
            
            // Detaching here is harmless for retries because StartLoginAsync attaches the handler
            // again on every click.
            AuthManager.Instance.OnLoginFailed -= OnLoginFailed;
        }

        // OnAuthenticated is executed when token has been successfully retrieved and we can fetch the person
        private async void OnAuthenticated(object sender, EventArgs e)
        {
            // The indicator may have been stopped or timed out while the browser was open, so it
            // is restarted when not visible; the result arrives through OnPersonFetched rather
            // than through this await.
            if (!TimeoutActivityIndicator.IsTimeoutActivityIndicatorVisible())
            {
                TimeoutActivityIndicator.StartActivityIndicatorWithTimeout(15);
            }

            await PersonService.Instance.FetchOwnPersonDataAsync();
        }
        
        // OnPersonFetched is executed when the user data has been retrieved by the backend
        private void OnPersonFetched(object sender, PersonService.PersonFetchedEventArgs e)
        {
            // The work is handed to Debouncer under a fixed key with a two-second span and runs on
            // a thread-pool task, so all UI work below is marshalled to the main thread.
            Debouncer.Debounce("LoginPersonFetched", () =>
            {
                Task.Run(async () =>
                {
                    AuthManager.Instance.AuthenticatedEventHandler -= OnAuthenticated;
                    PersonService.Instance.PersonFetched -= OnPersonFetched;
                
                    // Either a fetch error or a missing stored person id sends the user to
                    // registration instead of the onboarding check.
                    if (e.Error == null && PlatformComponentsSettings.PersonId != null)
                    {
                        var status = await OnboardingService.Instance.FetchOnboardingStatusAuthenticated(
                            DeviceUtils.GetCheckVersionPlatform(),
                            CheckVersionHelper.GetVersion(),
                            CheckVersionHelper.GetModel(),
                            CheckVersionHelper.GetSystemVersion()).ConfigureAwait(true);

                        // Example: OnboardingRequired null counts as false; with status VALID and
                        // a stored HomeGeoAreaId the area is valid and selection is skipped.
                        // OnboardingRequired true makes it invalid whatever else holds.
                        var homeGeoAreaValid = !status.OnboardingRequired.GetValueOrDefault() &&
                                               status.HomeGeoAreaSelectionStatus == ClientOnboardingStatus.HomeGeoAreaSelectionStatusEnum.VALID &&
                                               PlatformComponentsSettings.HomeGeoAreaId != null;

                        if (!homeGeoAreaValid)
                        {
                            // Exactly one leaf area on the server allows automatic assignment, and
                            // any failure of that falls back to manual selection; counts of zero
                            // or more than one go straight to the selection pages.
                            if (status.AvailableLeafGeoAreasCount == 1)
                            {
                                var success = await HandleSingleGeoAreaAvailableAsync().ConfigureAwait(true);
                                if (!success)
                                {
                                    OpenHomeAndSubscribedGeoAreaSelection();
                                    return;
                                }
                            }
                            else
                            {
                                OpenHomeAndSubscribedGeoAreaSelection();
                                return;
                            }
                        }
                            
                        // open main page
                        Device.BeginInvokeOnMainThread(
                            () =>
                            {
                                // The login event is raised first, then the flow callback runs and
                                // the indicator stops, all on the UI thread.
                                AuthManager.Instance.TriggerLoginEvent();
                                authenticationFlowFinishedAction?.Invoke();
                                TimeoutActivityIndicator.StopActivityIndicator();
                            });
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(
                            async () =>
                            {
                                // legal texts are fetched during login to minimize impact on profile editing
                                await LegalService.Instance.FetchLegalTextsAsync();
                                    
                                var registerContentPage =
                                    new Registration.RegisterContentPage(authenticationFlowFinishedAction);
                                await Navigation.PushAsync(registerContentPage);
                                TimeoutActivityIndicator.StopActivityIndicator();
                            });
                    }
                });
            }, TimeSpan.FromSeconds(2));
        }

        private async Task<bool> HandleSingleGeoAreaAvailableAsync()
        {
            var availableGeoAreas =
                await GeoAreaService.Instance.FetchAvailableGeoAreasNonPersistingAsync().ConfigureAwait(true);
            // A null list, an empty list or more than one top-level area all return false.
            if (availableGeoAreas?.Count != 1)
                return false;

            var singleGeoArea = availableGeoAreas[0];
            // Walks down through chains of single children; for example a region holding one
            // district holding one town reaches the town after two steps. A node with zero or
            // several children, or a null Leaf, stops the loop on a non-leaf, which then fails the
            // check below.
            while (singleGeoArea?.Leaf == false && singleGeoArea.ChildGeoAreas?.Count == 1)
            {
                singleGeoArea = singleGeoArea.ChildGeoAreas[0];
            }

            if (singleGeoArea?.Leaf == true)
            {
                try
                {
                    // The home area is set before the selected-area list containing only that id;
                    // a DDRequestException from either call returns false, even if the home area
                    // was already changed, while other exceptions propagate to the caller.
                    await GeoAreaService.Instance.SendChangeHomeAreaEventAsync(singleGeoArea.Id).ConfigureAwait(true);
                    await GeoAreaService.Instance
                        .SendChangeSelectedAreasEventAsync(new System.Collections.Generic.List<string> { singleGeoArea.Id })
                        .ConfigureAwait(true);
                    return true;
                }
                catch (DDRequestException e)
                {
                    Logger.Error($"Error while subscribing to single geo area: {e.Message}", e);
                    return false;
                }
            }
            
            Logger.Error("Could not find single leaf geo area!");
            return false; 
        }

        private void OpenHomeAndSubscribedGeoAreaSelection()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Created without callbacks; ContinueAction is assigned afterwards so it can read
                // the selection the user made on this same page.
                var homeGeoAreaSelectionPage =
                    new HomeGeoAreaSelectionContentPage((Action)null, null);
                homeGeoAreaSelectionPage.ContinueAction = async () =>
                {
                    // The first callback pops the subscription page and logs navigation errors as
                    // warnings; the second finishes the flow like the direct path, and the
                    // remaining arguments pass the home page's choice on.
                    var geoAreaSubscriptionPage = new GeoAreaSubscriptionContentPage(async () =>
                    {
                        try
                        {
                            await Navigation.PopAsync(true);
                        }
                        catch (Exception e)
                        {
                            Logger.Warn($"[{nameof(Navigation)}] " + e.Message, e);
                        }
                    }, () =>
                    {
                        AuthManager.Instance.TriggerLoginEvent();
                        authenticationFlowFinishedAction?.Invoke();
                    }, homeGeoAreaSelectionPage.HomeGeoAreaChanged,
                        homeGeoAreaSelectionPage.SelectedHomeGeoArea,
                        homeGeoAreaSelectionPage.AvailableNearGeoAreas, "Los geht's");
                    await Navigation.PushAsync(geoAreaSubscriptionPage);
                };
                await Navigation.PushAsync(homeGeoAreaSelectionPage);
                // Stopped only after the selection page has been pushed, so the indicator covers
                // the transition.
                TimeoutActivityIndicator.StopActivityIndicator();
            });
        }

        private async void PrivacyButtonClicked(object sender, EventArgs e)
        {
            // The popup opening is debounced under its own key with a two-second span.
            await Debouncer.DebounceAsync("PrivacyButtonClicked", async () =>
            {
                var privacyPopupPage = new LegalTextOverviewPopupPage();
                await Navigation.PushPopupAsync(privacyPopupPage);
            }, TimeSpan.FromSeconds(2));
        }

        private async void ImpressumButtonClicked(object sender, EventArgs e)
        {
            await Debouncer.DebounceAsync("ImpressumButtonClicked", async () =>
            {
                // Searches the legal texts already held by LegalService for the imprint; if none
                // is held, an error alert is shown instead.
                ClientLegalText impressumText = LegalService.Instance.GetAllLegalTexts().FirstOrDefault(t => t.LegalTextTypeEnumValue == ClientLegalText.LegalTextTypeEnum.IMPRINT);
                if (impressumText == null) {
                    await DisplayAlert("Fehler", "Auf das Impressum konnte nicht zugegriffen werden. Versuche es bitte später noch einmal.", "OK");
                    return;
                }

                try {
                    WebViewPopupPage webViewPopupPage;
                    // Without inline content the popup loads the text's URL; otherwise it renders
                    // the inline content. Both variants take identical colors from the application
                    // resources.
                    if (impressumText.TextContent == null) {
                        webViewPopupPage = new WebViewPopupPage("", null, impressumText.UrlText) {
                            NavigationBarColor =  (Color) Application.Current!.Resources["ddNavigationBarColor"],
                            NavigationBarTextColor = (Color) Application.Current!.Resources["ddNavigationBarButtonTextColor"],
                            NavigationBarLeftButtonTextColor = (Color) Application.Current!.Resources["ddNavigationBarButtonTextColor"],
                            NavigationBarRightButtonTextColor = (Color) Application.Current!.Resources["ddNavigationBarButtonTextColor"],
                            ContentBackgroundColor = (Color) Application.Current!.Resources["ddWhite"]
                        };
                    } else {
                        webViewPopupPage = new WebViewPopupPage("",
                            impressumText.TextContent, null)
                        {
                            NavigationBarColor =  (Color) Application.Current!.Resources["ddNavigationBarColor"],
                            NavigationBarTextColor = (Color) Application.Current!.Resources["ddNavigationBarButtonTextColor"],
                            NavigationBarLeftButtonTextColor = (Color) Application.Current!.Resources["ddNavigationBarButtonTextColor"],
                            NavigationBarRightButtonTextColor = (Color) Application.Current!.Resources["ddNavigationBarButtonTextColor"],
                            ContentBackgroundColor = (Color) Application.Current!.Resources["ddWhite"]
                        };
                    }
                
                    await Navigation.PushPopupAsync(webViewPopupPage);
                } catch (InvalidOperationException ex) {
                    // An InvalidOperationException from building or pushing the popup shows a
                    // retry alert and logs the text id.
                    await DisplayAlert("Fehler", "Aktuell ist der Text noch nicht verfügbar. Versuche es bitte gleich noch einmal.", "OK");
                    Logger.Error(
                        $"Could not load legal text {impressumText.Id} in webView: {ex.Message}");
                }
            }, TimeSpan.FromSeconds(2));
        }
        
        /// <summary> Event handler for returning back, via. the back <c><-</c> button.
        ///     <para>Override from Xamarin.Forms.</para>
        /// </summary>
        /// <returns> Return <c>true</c> if event was handled, else, <c>false</c> </returns>
        protected override bool OnBackButtonPressed()
        {
            // On Android with this page as the only stack entry the default handling runs; in
            // every other case returning true swallows the back press, so the login flow cannot be
            // left backwards.
            if (Device.RuntimePlatform == Device.Android && Navigation!.NavigationStack!.Count == 1)
            {
                return base.OnBackButtonPressed();
            }
            return true;
        }

        private void ActivityIndicatorTimeoutEventHandler(object sender, ActivityIndicatorTimeoutEventArgs e)
        {
            // iOS never shows this timeout alert.
            if (Device.RuntimePlatform.Equals(Device.iOS))
                return;
            
            // The alert appears only while the login page is visible, using the flag set in
            // OnAppearing and OnDisappearing.
            if (!isLoginPageDismissed)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlert("Huch! Da lief etwas schief.", "Das tut uns Leid. Versuch es bitte später nochmal.", "Alles klar!");
                });
            }
        }
    }
}
