/*
 * Shows a popup listing the legal texts still waiting for acceptance, which are read from
 * LegalService once when the page is built. Tapping an entry opens a WebViewPopupPage styled from
 * application resources. That page renders the text's HTML, or loads its URL when no HTML is held.
 * If the list is empty when the page appears, the user is alerted, a fresh fetch of legal texts is
 * awaited and the popup closes itself. The right title-bar button also closes it, and navigation
 * failures are logged instead of rethrown.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Service.Legal;
using RENLAVO.Xam.BaseUI.BaseModal;
using IO.Swagger.Model;
using SharedUI.More.Legal;
using RENLAVO.Xam.BaseUI.WebViewPopup;
using RENLAVO.Xam.BaseUI.Extension;

namespace de.bravavex.vellania.dd.SharedUI.Authentication
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LegalTextOverviewPopupPage : BaseModalPage
    {
        /// <summary>
        /// Assigned only in the constructor, so texts fetched later never reach an open instance of
        /// this page.
        /// </summary>
        private readonly List<LegalTextViewModel> texts;

        public LegalTextOverviewPopupPage()
        {
            InitializeComponent();

            texts = LegalService.Instance.GetToBeAcceptedLegalTexts().Select(t => new LegalTextViewModel(t)).ToList();
            LegalTextListView.ItemsSource = texts;

            SetTitleBarContents(ModalType.TitleWithRightTextButton, "", "Schließen", "");
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // An empty list is treated as a load failure. The alert is awaited first, so the fetch
            // starts only after the user dismisses it, and the popup closes only after the fetch
            // completes.
            if (texts == null || texts.Count == 0) 
            {
                await DisplayAlert("Fehler beim Laden der Texte", "Versuche es bitte später noch einmal.", "OK");

                await LegalService.Instance.FetchLegalTextsAsync();

                try
                {
                    await Navigation.PopPopupAsync(true);
                }
                catch (Exception e)
                {
                    Logger.Warn("[Navigation] " + e.Message, e);
                }
            }
        }

        private async void Item_Tapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // Clearing the selection removes the highlight from the tapped row.
                LegalTextListView.SelectedItem = null;
                if (e.Item == null || !(e.Item is LegalTextViewModel textModel))
                {
                    return;
                }

                // A null Html selects URL mode. For example, a text with only a Url loads that
                // address, while a text with Html renders the markup and passes no URL. Both
                // branches apply the same colours.
                WebViewPopupPage textPopup = textModel.Html == null ? new WebViewPopupPage("", null, textModel.Url)
                {
                    NavigationBarColor = (Color)Application.Current.Resources["ddNavigationBarColor"],
                    NavigationBarTextColor = (Color)Application.Current.Resources["ddNavigationBarButtonTextColor"],
                    NavigationBarLeftButtonTextColor = (Color)Application.Current.Resources["ddNavigationBarButtonTextColor"],
                    NavigationBarRightButtonTextColor = (Color)Application.Current.Resources["ddNavigationBarButtonTextColor"],
                    ContentBackgroundColor = (Color)Application.Current.Resources["ddWhite"],
                } : new WebViewPopupPage("", textModel.Html, null)
                {
                    NavigationBarColor = (Color)Application.Current.Resources["ddNavigationBarColor"],
                    NavigationBarTextColor = (Color)Application.Current.Resources["ddNavigationBarButtonTextColor"],
                    NavigationBarLeftButtonTextColor = (Color)Application.Current.Resources["ddNavigationBarButtonTextColor"],
                    NavigationBarRightButtonTextColor = (Color)Application.Current.Resources["ddNavigationBarButtonTextColor"],
                    ContentBackgroundColor = (Color)Application.Current.Resources["ddWhite"],
                };
                await Navigation.PushPopupAsync(textPopup, true);
            }
            catch (System.InvalidOperationException ex)
            {
                // Only InvalidOperationException becomes an alert and a log entry. The Id is read
                // from e.Item again because textModel is not in scope inside the catch block.
                await DisplayAlert("Fehler", "Aktuell ist der Text noch nicht verfügbar. Versuche es bitte gleich noch einmal.", "OK");
                Logger.Error($"Could not load legal text {(e.Item as LegalTextViewModel)?.Id} in webView: {ex.Message}");
            }
        }

        protected override async void OnRightButtonTap(object sender, EventArgs e)
        {
            // The base handler runs first, then the popup is closed; a failed close is only
            // logged.
            base.OnRightButtonTap(sender, e);
            try
            {
                await Navigation.PopPopupAsync(true);
            }
            catch (Exception ex)
            {
                Logger.Error($"[LegalTextOverviewPopupPage.OnRightButtonTap] Exception: {ex.Message}", ex);
            }
        }
    }
}
