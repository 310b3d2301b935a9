/*
 * Gives the geo area selection page a shared contact address and a load-error alert.
 */
using de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection.ViewCells;
using RENLAVO.PlatformComponents.Service.GeoArea.Exchange.Model;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection
{
    public partial class RecursiveGeoAreaSelectionListContentPage : BaseContentPage

    {
        /// <summary>
        /// Static and settable, so one value serves every page instance and can be swapped at
        /// runtime.
        /// </summary>
        public static String ContactUrl { get; set; } = "https://www.community-portal.example/gemeindefehlt/";

        private async void ShowLoadErrorAlert() {
            // The method is async void, so the caller continues without waiting for the user to
            // dismiss the alert.
            await DisplayAlert("Fehler", "Es gab ein Problem beim Laden der Gemeinden. Versuche es bitte später noch einmal und überprüfe deine Internetverbindung.", "OK").ConfigureAwait(true);
        }
    }
}
