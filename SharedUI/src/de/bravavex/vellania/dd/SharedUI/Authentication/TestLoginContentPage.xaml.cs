/*
 * Runs the login screen with two routes in: a browser-based sign-in and a direct e-mail/password
 * login that needs a client secret set beforehand in the static property. Both routes attach the
 * same handlers to the shared auth and person singletons, so the outcome arrives through
 * OnAuthenticated and OnPersonFetched rather than as a return value. Once person data is fetched,
 * the page either finishes the flow, opens registration, or runs home and subscribed area
 * selection. A shared timeout activity indicator spans these steps and is started, restarted and
 * stopped across the page lifecycle, the handlers and the final navigation.
 */
using de.bravavex.vellania.dd.BaseComponents;
using System;
using System.Threading.Tasks;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.Person;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Plugin.Connectivity;
using de.bravavex.vellania.dd.SharedComponents.Auth;
using de.bravavex.vellania.dd.SharedComponents.Util;
using de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection;
using de.bravavex.vellania.dd.SharedUI.Authentication.Registration;
using RENLAVO.AppComponents;
using RENLAVO.Xam.BaseUI.LoadingIndicator;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.PlatformComponents.Service.Legal;
using RENLAVO.PlatformComponents.Service.Onboarding;
using RENLAVO.PlatformComponents.Service.Onboarding.Exchange.Model;
using RENLAVO.PlatformComponents.Service.GeoArea;
using RENLAVO.PlatformComponents.Service.GeoArea.Exchange.Model;
using RENLAVO.PlatformComponents.Settings;
using System.Collections.Generic;
using NavigationPage = Xamarin.Forms.NavigationPage;

namespace de.bravavex.vellania.dd.SharedUI.Authentication
{
    public partial class TestLoginContentPage : BaseContentPage
    {
        /// <summary>
        /// Compared for exact equality with the error of a failed login; only this value shows the
        /// blocked-account alert.
        /// </summary>
        private const string ErrorBanned = "unauthorized";
        private const string BannedMessageTitle = "Dein Konto wurde gesperrt";

        private const string BannedMessageBody =
         "Dein Konto wurde aufgrund von Verstößen gegen unsere Nutzungsbedingungen gesperrt." +
         "\nFalls du Fragen hast, wende dich an support@support-team.example";

        private const string BannedMessageCancel = "Alles klar";

        /// <summary>
        /// Callback run once authentication and any area setup are complete; it is also passed on
        /// to the registration page.
        /// </summary>
        private readonly Action authenticationFlowFinishedAction;

        /// <summary>
        /// Static, so it is set before the page exists; when blank, the e-mail/password button only
        /// shows an alert.
        /// </summary>
        public static string Auth0ClientSecret { get; set; }

        /// <summary>
        /// Set when the browser login starts, so the lifecycle overrides can tell that leaving and
        /// returning to the page belongs to that login.
        /// </summary>
        private bool loginButtonClicked = false;

        /// <summary>
        /// True while the page is off screen; it keeps the timeout alert from showing over the
        /// browser or pages pushed on top.
        /// </summary>
        private bool isLoginPageDismissed = false;

        public TestLoginContentPage(Action authenticationFlowFinishedAction)
        {
            InitializeComponent();

            this.authenticationFlowFinishedAction = authenticationFlowFinishedAction;
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetHasBackButton(this, false);
            On<iOS>().SetUseSafeArea(true);
            // The indicator is a shared static component, so any timeout it raises reaches this
            // page, and the dismissed flag filters those events.
            TimeoutActivityIndicator.ActivityIndicatorTimeoutEvent += ActivityIndicatorTimeoutEventHandler;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Opening the browser hides the page, so the running indicator is stopped rather than
            // left to time out in the background.
            if (loginButtonClicked)
            {
                TimeoutActivityIndicator.StopActivityIndicator();
            }
            isLoginPageDismissed = true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Coming back from the browser clears the flag and restarts the 15-second indicator
            // while the callback is being processed.
            if (loginButtonClicked)
            {
                loginButtonClicked = false;
                TimeoutActivityIndicator.StartActivityIndicatorWithTimeout(15);
            }
            isLoginPageDismissed = false;
        }

        private async void Auth0LoginButtonClicked(object sender, EventArgs e)
        {
            loginButtonClicked = true;
            TimeoutActivityIndicator.StartActivityIndicatorWithTimeout(15);
            await StartLoginAsync();
        }

        /// <summary>
        /// Reports a network problem at most once: after a caught exception, control falls through
        /// to the alert below, which is skipped if the indicator has already timed out.
        /// </summary>
        private async Task StartLoginAsync()
        {
            // These subscriptions are added on every call and removed later in OnLoginFailed and
            // OnPersonFetched. Any earlier subscription is removed first, so each handler is
            // attached at most once.
            AuthManager.Instance.AuthenticatedEventHandler -= OnAuthenticated;
            AuthManager.Instance.OnLoginFailed -= OnLoginFailed;
            PersonService.Instance.PersonFetched -= OnPersonFetched;
            AuthManager.Instance.AuthenticatedEventHandler += OnAuthenticated;
            AuthManager.Instance.OnLoginFailed += OnLoginFailed;
            PersonService.Instance.PersonFetched += OnPersonFetched;

            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    // A null URL opens no browser, yet the method still returns without an alert,
                    // leaving the indicator to its timeout.
                    string authorizeUrl = await PlatformAuthManager.Instance.LoginPreparationAsync();
                    if (authorizeUrl != null)
                    {
                        PlatformAuthManager.OpenUrlInBrowser(authorizeUrl);
                    }

                    return;
                }
                catch (Exception e)
                {
                    if (!TimeoutActivityIndicator.IsTimeoutReached())
                    {
                        TimeoutActivityIndicator.StopActivityIndicator();
                        Logger.Error("[LoginContentPage.startLogin] " + e.Message, e);
                    }
                }
            }

            if (!TimeoutActivityIndicator.IsTimeoutReached())
            {
                TimeoutActivityIndicator.StopActivityIndicator();
                await DisplayAlert(
                    "Anmeldung nicht möglich",
                    "Bitte prüfe deine Internetverbindung und versuche es erneut.",
                    "Alles Klar!");
            }
        }

        /// <summary>
        /// Only the blocked-account case stops the indicator here; other errors leave it running
        /// until the timeout alert. All three handlers are detached in every case, so a new attempt
        /// must attach them again.
        /// </summary>
        private async void OnLoginFailed(object sender, LoginFailedEventArgs e)
        {
            if (e.LoginResult.Error == ErrorBanned)
            {
                TimeoutActivityIndicator.StopActivityIndicator();
                // Marshalled to the main thread because the event source is not guaranteed to
                // raise it there.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlert(BannedMessageTitle, BannedMessageBody, null, BannedMessageCancel).ConfigureAwait(true);
                });
            }
            AuthManager.Instance.OnLoginFailed -= OnLoginFailed;
            AuthManager.Instance.AuthenticatedEventHandler -= OnAuthenticated;
            PersonService.Instance.PersonFetched -= OnPersonFetched;
        }

        private async void OnAuthenticated(object sender, EventArgs e)
        {
            // The e-mail/password route starts no indicator, so one is started here if none is
            // visible.
            if (!TimeoutActivityIndicator.IsTimeoutActivityIndicatorVisible())
            {
                TimeoutActivityIndicator.StartActivityIndicatorWithTimeout(15);
            }
            // The fetched person is handled in OnPersonFetched, which the start methods attached
            // beforehand.
            await PersonService.Instance.FetchOwnPersonDataAsync();
        }

        private void OnPersonFetched(object sender, PersonService.PersonFetchedEventArgs e)
        {
            // The work is handed to Debouncer under a fixed key with a two-second interval and
            // runs on a thread-pool task, which is why every UI step below goes through
            // BeginInvokeOnMainThread.
            Debouncer.Debounce("LoginPersonFetched", () => Task.Run(async () =>
            {
                // The login-failed handler is not detached here, only the success-path handlers.
                AuthManager.Instance.AuthenticatedEventHandler -= OnAuthenticated;
                PersonService.Instance.PersonFetched -= OnPersonFetched;

                // A fetch error or a missing stored person id is treated as a new account and
                // leads to registration.
                if (e.Error == null && PlatformComponentsSettings.PersonId != null)
                {
                    var onboardingStatus =
                        await OnboardingService.Instance
                                               .FetchOnboardingStatusAuthenticated(DeviceUtils.GetCheckVersionPlatform(),
                                                                                   CheckVersionHelper.GetVersion(),
                                                                                   CheckVersionHelper.GetModel(),
                                                                                   CheckVersionHelper.GetSystemVersion())
                                               .ConfigureAwait(true);
                    // Onboarding is shown when any one of these holds: no status returned,
                    // onboarding flagged, home area selection not VALID, or no home area
                    // stored locally. Only when all four clear does the flow finish directly.
                    if (onboardingStatus == null || onboardingStatus.OnboardingRequired == true ||
                        onboardingStatus.HomeGeoAreaSelectionStatus != ClientOnboardingStatus.HomeGeoAreaSelectionStatusEnum.VALID ||
                        PlatformComponentsSettings.HomeGeoAreaId == null)
                    {
                        Logger.Info(
                            "Onboarding required: " + onboardingStatus?.HomeGeoAreaSelectionStatus);
                        // With exactly one leaf area reported, the app tries to pick it
                        // automatically; if that fails, the manual selection pages are opened
                        // instead.
                        if (onboardingStatus != null &&
                            onboardingStatus.AvailableLeafGeoAreasCount == 1)
                        {
                            if (await HandleSingleGeoAreaAvailableAsync().ConfigureAwait(true))
                            {
                                FinishAuthenticationFlow();
                            }
                            else
                            {
                                OpenHomeAndSubscribedGeoAreaSelection();
                            }
                        }
                        else
                        {
                            OpenHomeAndSubscribedGeoAreaSelection();
                        }
                    }
                    else
                    {
                        FinishAuthenticationFlow();
                    }
                }
                else
                {
                    // Legal texts are awaited before the registration page is pushed, and the
                    // indicator stops only after the push.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await LegalService.Instance.FetchLegalTextsAsync();
                        RegisterContentPage registerPage =
                            new RegisterContentPage(authenticationFlowFinishedAction);
                        await Navigation.PushAsync(registerPage, true);
                        TimeoutActivityIndicator.StopActivityIndicator();
                    });
                }
            }), TimeSpan.FromSeconds(2));
        }

        /// <summary>
        /// The login event is triggered before the callback, and both run on the main thread after
        /// the background task.
        /// </summary>
        private void FinishAuthenticationFlow()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                AuthManager.Instance.TriggerLoginEvent();
                authenticationFlowFinishedAction?.Invoke();
                TimeoutActivityIndicator.StopActivityIndicator();
            });
        }

        /// <summary>
        /// Returns true only when a single leaf area was found and both the home area and the
        /// selected areas were sent; the caller opens manual selection on false.
        /// </summary>
        private async Task<bool> HandleSingleGeoAreaAvailableAsync()
        {
            List<ClientGeoAreaExchangeModel> availableGeoAreas =
                await GeoAreaService.Instance
                                    .FetchAvailableGeoAreasNonPersistingAsync()
                                    .ConfigureAwait(true);
            // A null list gives a null count, which also differs from 1, so a failed fetch returns
            // false here.
            if (availableGeoAreas?.Count != 1)
            {
                return false;
            }

            ClientGeoAreaExchangeModel geoArea = availableGeoAreas[0];
            // Walks down chains of single children. For example, a region with one child district
            // whose only child is a leaf town ends at the town; a node with two children stops the
            // walk.
            while (geoArea != null && geoArea.Leaf == false &&
                   geoArea.ChildGeoAreas?.Count == 1)
            {
                geoArea = geoArea.ChildGeoAreas[0];
            }

            // Stopping on a non-leaf node, for example one with several or no children, takes the
            // error branch.
            if (geoArea != null && geoArea.Leaf == true)
            {
                try
                {
                    await GeoAreaService.Instance.SendChangeHomeAreaEventAsync(geoArea.Id).ConfigureAwait(true);
                    await GeoAreaService.Instance.SendChangeSelectedAreasEventAsync(new List<string> { geoArea.Id })
                        .ConfigureAwait(true);
                    return true;
                }
                catch (DDRequestException e)
                {
                    Logger.Error(
                        "Error while subscribing to single geo area: " + e.Message,
                        e);
                }
            }
            else
            {
                Logger.Error("Could not find single leaf geo area!", null);
            }

            return false;
        }

        /// <summary>
        /// Builds a two-step flow: the home-area page first, then on Continue a subscription page.
        /// That page receives the home page's properties as they are when Continue runs, not when
        /// this method runs.
        /// </summary>
        private void OpenHomeAndSubscribedGeoAreaSelection()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                HomeGeoAreaSelectionContentPage homeGeoAreaSelectionPage =
                    new HomeGeoAreaSelectionContentPage((Action)null, null);
                homeGeoAreaSelectionPage.ContinueAction = async () =>
                {
                    GeoAreaSubscriptionContentPage subscribedGeoAreaSelectionPage =
                        new GeoAreaSubscriptionContentPage(async () =>
                        {
                            try
                            {
                                // Back from the subscription page pops it; navigation failures are
                                // logged as warnings instead of being thrown.
                                await Navigation.PopAsync(true);
                            }
                            catch (Exception e)
                            {
                                Logger.Warn(
                                    "[Navigation] " + e.Message,
                                    e);
                            }
                        }, () =>
                        {
                            // This finish path triggers the login event and runs the callback
                            // without stopping the indicator, which was already stopped once the
                            // home page was pushed.
                            AuthManager.Instance.TriggerLoginEvent();
                            authenticationFlowFinishedAction?.Invoke();
                        },
                        homeGeoAreaSelectionPage.HomeGeoAreaChanged,
                        homeGeoAreaSelectionPage.SelectedHomeGeoArea,
                        homeGeoAreaSelectionPage.AvailableNearGeoAreas,
                        "Los geht's");
                    await Navigation.PushAsync(subscribedGeoAreaSelectionPage, true);
                };
                await Navigation.PushAsync(homeGeoAreaSelectionPage, true);
                TimeoutActivityIndicator.StopActivityIndicator();
            });
        }

        protected override bool OnBackButtonPressed()
        {
            // prevent regular login flow from being interrupted
            if (Device.RuntimePlatform == Device.Android && Navigation.NavigationStack.Count == 1)
            {
                // Only on Android with this page alone on the stack does the press go to the
                // default handling; returning true elsewhere consumes it.
                return base.OnBackButtonPressed();
            }
            else
            {
                return true;
            }
        }

        private void ActivityIndicatorTimeoutEventHandler(object sender,
                                                          ActivityIndicatorTimeoutEventArgs e)
        {
            // Fires for any timeout of the shared indicator, including ones started by other
            // flows, but only alerts while this page is visible.
            if (!isLoginPageDismissed)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlert("Huch! Da lief etwas schief.",
                                       "Das tut uns Leid. Versuch es bitte später nochmal.",
                                       "Alles klar!");
                });
            }
        }

        /// <summary>
        /// Both checks show an alert and return before any handler is attached.
        /// </summary>
        private async void LoginButtonClicked(object sender, EventArgs e)
        {
            if(string.IsNullOrWhiteSpace(Auth0ClientSecret))
            {
                await DisplayAlert("Missing Secret", "Auth0 Secret was not set, login only possible using the Auth0 Lock in the browser!", "Ok");
                return;
            }

            if (string.IsNullOrWhiteSpace(EmailTextBox.Text) ||
                string.IsNullOrWhiteSpace(PasswordTextBox.Text))
            {
                await DisplayAlert("Invalid Data", "Fill in E-Mail and Password fields!", "Ok");
                return;
            }

            await StartTestLoginAsync();
        }

        /// <summary>
        /// Unlike the browser route, no login-failed handler is attached and no indicator is
        /// started here.
        /// </summary>
        private async Task StartTestLoginAsync()
        {
            try
            {
                AuthManager.Instance.AuthenticatedEventHandler -= OnAuthenticated;
                PersonService.Instance.PersonFetched -= OnPersonFetched;
                AuthManager.Instance.AuthenticatedEventHandler += OnAuthenticated;
                PersonService.Instance.PersonFetched += OnPersonFetched;

                if (CrossConnectivity.Current.IsConnected)
                {
                    // A false result from the login call leads to registering and logging in with
                    // the same credentials.
                    if (!AuthManager.Instance.LoginEmailPassword(EmailTextBox.Text, PasswordTextBox.Text, Auth0ClientSecret))
                    {
                        AuthManager.Instance.RegisterAndLoginEmailPassword(EmailTextBox.Text, PasswordTextBox.Text, Auth0ClientSecret);
                    }
                }
                else
                {
                    await DisplayAlert(
                        "Anmeldung nicht möglich",
                        "Bitte prüfe deine Internetverbindung und versuche es erneut.",
                        "Alles Klar!");
                }
            }
            catch (Exception e)
            {
                // Errors are always logged here, but the indicator is stopped only if it has not
                // already timed out.
                Logger.Error("[LoginContentPage.startLogin] " + e.Message, e);
                if (!TimeoutActivityIndicator.IsTimeoutReached())
                {
                    TimeoutActivityIndicator.StopActivityIndicator();
                }
            }
        }
    }
}
