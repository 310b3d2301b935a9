/*
 * Shows a modal popup asking the user to confirm the e-mail address they registered with, and
 * gives them ways to get the mail resent or reach support. The constructor builds the message
 * text, including the address from the locally stored own person, and shows the resend button only
 * when a feature flag is on. While the page is visible, an EmailVerified event from the push
 * manager closes it, and so does the title bar's right button; both go through CloseAsync. The
 * resend handler checks connectivity, then asks VerificationHelper to resend and reports the
 * outcome in an alert. The help handler offers mail or a web contact form, and falls back to the
 * form when composing mail fails.
 */
using System;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Service.Person;
using RENLAVO.Xam.BaseUI.BaseModal;
using RENLAVO.Xam.BaseUI.Extension;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Push;
using DorfFunkShared.Services;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using Plugin.Connectivity;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorfFunkShared.Shared.UI.Verification
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmailVerificationRequiredPopupPage : BaseModalPage
    {
        public EmailVerificationRequiredPopupPage()
            : base()
        {
            InitializeComponent();

            // The title stays empty and the right-hand text button closes the popup, because its
            // tap is routed to OnRightButtonTap.
            SetTitleBarContents(ModalType.TitleWithRightTextButton, "", "Schließen");

            // Spans give 18-point main sentences and 14-point address details; when there is no
            // own person, or it has no e-mail, the bold span shows a generic phrase instead of an
            // address.
            TextLabel.FormattedText = new FormattedString()
            {
                Spans =
                {
                    new Span
                    {
                        Text = "Hast du unsere E-Mail nach deiner Registrierung erhalten?" + System.Environment.NewLine,
                        TextColor = (Color) Application.Current.Resources["ddTextColor1"],
                        FontSize = 18
                    },
                    new Span
                    {
                        Text = "(Gesendet an ",
                        TextColor = (Color) Application.Current.Resources["ddTextColor1"],
                        FontSize = 14,
                    },
                    new Span
                    {
                        Text = PersonService.Instance.GetOwnPersonFromDB()?.Email ?? "deine E-Mail-Adresse",
                        TextColor = (Color) Application.Current.Resources["ddTextColor1"],
                        FontSize = 14,
                        FontAttributes = FontAttributes.Bold,
                    },
                    new Span
                    {
                        Text = ")" + System.Environment.NewLine + System.Environment.NewLine,
                        TextColor = (Color) Application.Current.Resources["ddTextColor1"],
                        FontSize = 14,
                    },
                    new Span
                    {
                        Text = "Dann klicke auf den ",
                        TextColor = (Color) Application.Current.Resources["ddTextColor1"],
                        FontSize = 18
                    },
                    new Span
                    {
                        Text = "Link in der E-Mail",
                        TextColor = (Color) Application.Current.Resources["ddTextColor1"],
                        FontSize = 18,
                        FontAttributes = FontAttributes.Bold
                    },
                    new Span
                    {
                        Text = " und funke direkt mit!",
                        TextColor = (Color) Application.Current.Resources["ddTextColor1"],
                        FontSize = 18
                    },
                }
            };

            // With the flag off the button is hidden, so ResendMailButtonClicked cannot be reached
            // from this page.
            ResendMailButton.IsVisible = FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.platform.email.verification");

        }

        // The handler is attached while the page is shown and detached when it disappears, so a
        // closed page is not kept reachable or closed again by later EmailVerified events.
        protected override void OnAppearing()
        {
            base.OnAppearing();
            CrossPlatformPushManager.Instance.EmailVerified += OnEmailVerified;
        }

        protected override void OnDisappearing()
        {
            CrossPlatformPushManager.Instance.EmailVerified -= OnEmailVerified;
            base.OnDisappearing();
        }

        private async void OnEmailVerified(object sender, EventArgs e)
        {
            await CloseAsync();
        }

        protected override async void OnRightButtonTap(object sender, EventArgs args)
        {
            await CloseAsync();
        }

        /// <summary>
        /// Any exception from popping the popup is logged and swallowed, so the async void callers
        /// never see it.
        /// </summary>
        private async Task CloseAsync()
        {
            try
            {
                await Navigation.PopPopupAsync(true);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
            }
        }

        private void ResendMailButtonClicked(object sender, EventArgs e)
        {
            // The resend work is handed to Debouncer, keyed by this method's name with a
            // two-second interval, rather than run directly on each tap.
            Debouncer.Debounce(nameof(ResendMailButtonClicked), async () =>
            {
                // Without a connection no request is made; the user gets a no-internet alert and
                // the handler returns.
                if (!CrossConnectivity.Current.IsConnected)
                {
                    Device.BeginInvokeOnMainThread(async () => await DisplayAlert("Kein Internet", "Du benötigst eine Internetverbindung, um eine neue Bestätigungsemail anzufordern.", "Alles klar"));
                    return;
                }

                // ConfigureAwait(false) lets the continuation leave the UI thread, so each alert
                // below is marshalled back with BeginInvokeOnMainThread. A false result is
                // reported as the mail having been sent already, not as an error.
                if (await VerificationHelper.ResendVerificationMailAsync().ConfigureAwait(false))
                {
                    Device.BeginInvokeOnMainThread(async () => await DisplayAlert("E-Mail versendet!", "Du erhältst in Kürze eine E-Mail mit einer Anleitung, um deine E-Mail-Adresse zu bestätigen.", "Alles klar"));
                }
                else
                {
                    Device.BeginInvokeOnMainThread(async () => await DisplayAlert("E-Mail bereits versendet!", "Es kann einige Minuten dauern, bis die E-Mail in deinem Postfach erscheint.", "Alles klar"));
                }
            }, TimeSpan.FromSeconds(2));
        }

        private async void HelpButtonClicked(object sender, EventArgs e)
        {
            // The own person is read once; both name and e-mail may be null and are handled where
            // they are used.
            var ownPerson = PersonService.Instance.GetOwnPersonFromDB();
            var authorEmail = ownPerson?.Email;
            var authorName = ownPerson?.FullName;

            // Choosing "Abbrechen", or dismissing the sheet, matches neither case, so nothing
            // happens.
            string action = await DisplayActionSheet("Wie möchtest du uns kontaktieren?", "Abbrechen", null,
                "E-Mail", "Kontaktformular");

            switch (action)
            {
                case "E-Mail":
                    try
                    {
                        // If the e-mail is null, the string concatenation leaves the subject with
                        // just its fixed prefix.
                        await Xamarin.Essentials.Email.ComposeAsync(new EmailMessage
                        {
                            Subject = "Hilfe bei E-Mail-Bestätigung: " + authorEmail,
                            To = new() { "support@support-portal.example" }
                        });
                    }
                    catch (Exception exception)
                    {
                        Logger.Error(exception.Message, exception);
                        await DisplayAlert("E-Mail nicht verfügbar",
                            "Wir können gerade keine E-Mail von Deinem Gerät verschicken, kontaktiere uns bitte über das Kontaktformular.",
                            "Alles klar");
                        // After the alert, control jumps into the contact-form case, so a failed
                        // mail compose still ends with the form being opened.
                        goto case "Kontaktformular";
                    }
                    break;

                case "Kontaktformular":

                    // Name and e-mail are URL-escaped, and null values become empty strings, so
                    // both query parameters are always present.
                    var url = "https://www.support-portal.example/support/" +
                              "?dd-source=DorfFunk" +
                              $"&author-name={Uri.EscapeDataString(authorName ?? string.Empty)}" +
                              $"&author-email={Uri.EscapeDataString(authorEmail ?? string.Empty)}";

                    // External mode opens the system browser instead of an in-app view.
                    await Browser.OpenAsync(url, BrowserLaunchMode.External);
                    break;
            }
        }
    }
}
