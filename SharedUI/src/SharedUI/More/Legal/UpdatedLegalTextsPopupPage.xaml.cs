/*
 * Shows a popup listing the legal texts still waiting for the user's acceptance, and the user must
 * either accept or reject them. Tapping a row opens a web view popup that shows the text's inline
 * HTML or loads its URL. Accepting asks for confirmation, starts a timed activity indicator and
 * runs a debounced request. That request queues acceptance of the identifiers captured in the
 * constructor and then closes the popup. Rejecting through the left button or the back button asks
 * for confirmation, logs the user out and closes the popup. The timeout handler and the accept
 * flow share the indicator's state, so only one of them shows an error alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BaseComponents;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using RENLAVO.PlatformComponents.Service.Legal;
using RENLAVO.Xam.BaseUI.BaseModal;
using RENLAVO.Xam.BaseUI.Extension;
using RENLAVO.Xam.BaseUI.WebViewPopup;
using de.bravavex.vellania.dd.BaseComponents;
using IO.Swagger.Model;
using Rg.Plugins.Popup.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SharedUI.More.Legal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdatedLegalTextsPopupPage : BaseModalPage
    {
        /// <summary>
        /// Filled once in the constructor from the same list the view shows. Acceptance therefore
        /// sends the identifier of every listed text, whether or not the user opened it. The list
        /// is empty when nothing is pending.
        /// </summary>
        List<string> acceptedIdentifiers;
        /// <summary>
        /// Pending texts are read synchronously once, at construction. The list and the identifiers
        /// are not refreshed while the popup stays open.
        /// </summary>
        public UpdatedLegalTextsPopupPage()
        {
            InitializeComponent();

            SetTitleBarContents(ModalType.TitleWithBothButtons, "", "Zustimmen", "Ablehnen");

            // Load to be accepted legal texts
            List<LegalTextViewModel> legalTextsList =
                LegalService.Instance.GetToBeAcceptedLegalTexts().Select(t => new LegalTextViewModel(t)).ToList();

            // Bind items source
            LegalTextListView.ItemsSource = legalTextsList;

            // Get identifiers
            acceptedIdentifiers = legalTextsList.Select(t => t.LegalTextIdentifier).ToList();

            // Timout for loading activity indicator
            TimeoutActivityIndicator.ActivityIndicatorTimeoutEvent += ActivityIndicatorTimeoutEventHandler;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Clears any indicator still running from an earlier accept attempt, so a page that is
            // shown again starts without a spinner.
            TimeoutActivityIndicator.StopActivityIndicator();
        }

        protected override async void OnLeftButtonTap(object sender, EventArgs e)
        {
            // This is an async void override, so exceptions from logout or navigation below are
            // not observed by the caller.
            base.OnLeftButtonTap(sender, e);

            // The alert returns true only for its first button (the reject choice). Cancelling
            // leaves the popup open and the user logged in.
            if (await DisplayAlert("Bedingungen ablehnen?",
                "Ohne deine Zustimmung kann DorfFunk nicht weiter verwendet werden. Du wirst automatisch abgemeldet. Wenn du Fragen zu den neuen Bedingungen hast, kannst du dich gerne an support@village-app.example wenden.",
                "Ablehnen",
                "Abbrechen"))
            {
                // The logout runs before the popup is removed.
                AuthManager.Instance.Logout();
                await Navigation.PopPopupAsync();
            }
        }

        protected override async void OnRightButtonTap(object sender, EventArgs e)
        {
            base.OnRightButtonTap(sender, e);

            if (await DisplayAlert("Bedingungen zustimmen",
                "Ich stimme den Bedingungen sowie der Datenschutzinformation zu und bestätige, über 16 Jahre alt zu sein.",
                "Zustimmen",
                "Abbrechen"))
            {
                // The indicator starts before the debounced call, so its timeout event can fire
                // while the request is still pending.
                TimeoutActivityIndicator.StartActivityIndicatorWithTimeout(15);
                /**
                 * Debouncing: to avoid multiple clicks on the accept button triggering multiple requests to the server,
                 * we debounce the callback.
                 */
                await Debouncer.DebounceAsync(
                    "AcceptTermsAndConditions",
                    async () =>
                    {
                        try
                        {
                            // Only DDRequestException is caught here; any other exception from the
                            // request leaves the lambda unhandled by this block.
                            await LegalService.Instance.QueueAcceptLegalTextsAsync(new ClientLegalTextAcceptRequest(acceptedIdentifiers));
                        }
                        catch (DDRequestException requestException)
                        {
                            Logger.Error("ClientLegalTextAcceptRequest failed: " + requestException.Message, requestException);
                            // If the timeout was already reached, the timeout handler has shown
                            // its alert, so a second error alert is skipped. In that case the
                            // indicator is not stopped here.
                            if (!TimeoutActivityIndicator.IsTimeoutReached())
                            {
                                TimeoutActivityIndicator.StopActivityIndicator();
                                await HandleErrorAsync(requestException.Error);
                            }
                            // Returning without closing keeps the popup open, so the user can tap
                            // accept again.
                            return;
                        }

                        try
                        {
                            // The popup is closed before the indicator stops. If closing throws,
                            // the exception is only logged and the indicator is left running.
                            await Navigation.PopPopupAsync();
                            TimeoutActivityIndicator.StopActivityIndicator();
                        }
                        catch (Exception ex)
                        {
                            Logger.Error("[UpdatedLegalTextsPopupPage.OnRightButtonTap] Exception: " + ex.Message, ex);
                        }
                    },
                    TimeSpan.FromSeconds(3)
                );
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // The alert's answer is awaited on the main thread, since this synchronous override must
            // return at once.
            Device.BeginInvokeOnMainThread(async () =>
            {
                if(await DisplayAlert("Bedingungen akzeptieren",
                        "Falls du den neuen Bedingungen nicht zustimmst, darfst du diese App nicht nutzen. Willst du wirklich ablehnen?",
                        "Ja",
                        "Nein"))
                {
                    AuthManager.Instance.Logout();
                    // The close runs detached.
                    Navigation.PopPopupAsync().RunDetached();
                }
            });
            // Returning true consumes the back press; the popup closes only after "Ja" and logout.
            return true;
        }

        private async void Item_Tapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // Clearing the selection lets the same row be tapped again to reopen its text.
                LegalTextListView.SelectedItem = null;

                // The pattern check also covers a null item, so both tests reject anything that is
                // not a LegalTextViewModel.
                if (e.Item == null || !(e.Item is LegalTextViewModel legalText))
                {
                    return;
                }

                WebViewPopupPage webViewPopupPage;
                // A text without HTML is loaded from its Url; otherwise its HTML is rendered
                // inline. In each branch the unused source is passed as null, and both branches
                // use the same navigation bar and background colors from the application
                // resources.
                if (legalText.Html == null)
                {
                    webViewPopupPage = new WebViewPopupPage(
                        "",
                        null,
                        legalText.Url)
                    {
                        NavigationBarColor = (Color)Application.Current.Resources["ddNavigationBarColor"],
                        NavigationBarTextColor =
                            (Color)Application.Current.Resources["ddNavigationBarButtonTextColor"],
                        NavigationBarLeftButtonTextColor =
                            (Color)Application.Current.Resources["ddNavigationBarButtonTextColor"],
                        NavigationBarRightButtonTextColor =
                            (Color)Application.Current.Resources["ddNavigationBarButtonTextColor"],
                        ContentBackgroundColor = (Color)Application.Current.Resources["ddWhite"],
                    };

                }
                else
                {
                    webViewPopupPage = new WebViewPopupPage(
                        "",
                        legalText.Html,
                        null)
                    {
                        NavigationBarColor = (Color)Application.Current.Resources["ddNavigationBarColor"],
                        NavigationBarTextColor =
                            (Color)Application.Current.Resources["ddNavigationBarButtonTextColor"],
                        NavigationBarLeftButtonTextColor =
                            (Color)Application.Current.Resources["ddNavigationBarButtonTextColor"],
                        NavigationBarRightButtonTextColor =
                            (Color)Application.Current.Resources["ddNavigationBarButtonTextColor"],
                        ContentBackgroundColor = (Color)Application.Current.Resources["ddWhite"],
                    };
                }

                // Only InvalidOperationException from building or pushing the web view popup is
                // handled below.
                await Navigation.PushPopupAsync(webViewPopupPage);
            }
            catch (System.InvalidOperationException ex)
            {
                // The alert is shown before the failure is logged with the item's Id. The Id reads
                // as empty if the item is not a LegalTextViewModel.
                await DisplayAlert(
                    "Fehler",
                    "Aktuell ist der Text noch nicht verfügbar. Versuche es bitte gleich noch einmal.",
                    "OK");
                Logger.Error(
                    "Could not load legal text " + (e.Item as LegalTextViewModel)?.Id + " in webView: " +
                    ex.Message);
            }
        }

        /// <summary>
        /// If the loading takes longer than the timeout
        /// </summary>
        private void ActivityIndicatorTimeoutEventHandler(object sender, RENLAVO.Xam.BaseUI.LoadingIndicator.ActivityIndicatorTimeoutEventArgs e)
        {
            // The alert is marshalled to the main thread, whichever thread raises the event. The
            // accept request itself is not cancelled, and the popup stays open.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await DisplayAlert("Huch! Da lief etwas schief.",
                    "Das tut uns Leid. Versuch es bitte später nochmal.",
                    "Alles klar!");
            });
        }

        private async Task HandleErrorAsync(ErrorResponse error)
        {
            // error.type is matched as an exact string. Both branches show the same alert and
            // differ only in the log prefix.
            switch (error.type)
            {
                case "Unknown Error":
                    Logger.Error($"Unknown Error in UpdatedLegalTextsPopupPage: {error.message}");
                    await DisplayAlert(
                        "Fehler",
                        "Es gab ein Problem mit der Bestätigung. Versuche es bitte später noch einmal.",
                        "OK");
                    break;

                default:
                    Logger.Error($"Default Error in UpdatedLegalTextsPopupPage: {error.message}");
                    await DisplayAlert(
                        "Fehler",
                        "Es gab ein Problem mit der Bestätigung. Versuche es bitte später noch einmal.",
                        "OK");
                    break;
            }
        }
    }
}
