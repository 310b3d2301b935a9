/*
 * Lets the user request a data privacy report by email, then shows a confirmation alert and, on
 * phones, leaves the page. The handler runs the request, the alert and the navigation in that
 * order inside one async callback passed to Debouncer.
 */
using System;
using RENLAVO.PlatformComponents.Service.Legal;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SharedUI.More.Legal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DataReportPage : BaseContentPage
    {
        public DataReportPage()
        {
            this.InitializeComponent();
        }

        private void RequestDataReport(object sender, EventArgs e)
        {
            // The handler's own name is the debounce key, and the callback comes with a
            // three-second window.
            de.bravavex.vellania.dd.BaseComponents.Debouncer.Debounce(nameof(RequestDataReport), async () =>
            {
                // If this call throws, the alert and the pop are skipped.
                await LegalService.Instance.GetDataPrivacyReportPerMailAsync();

                await DisplayAlert("Daten angefordert", "Du erhältst innerhalb der nächsten 48 Stunden eine E-Mail mit einem Link zu deinen Daten.", "Alles klar");

                //pop back on phone
                if (Device.Idiom == TargetIdiom.Phone && Navigation.NavigationStack.Count > 0)
                {
                    try
                    {
                        // A failed pop is logged instead of rethrown, so the exception does not
                        // escape the async callback.
                        await Navigation.PopAsync();
                    }
                    catch (Exception ex)
                    {
                        de.bravavex.vellania.dd.BaseComponents.Logger.Error("[DataReportPage.RequestDataReport] exception: " + ex.Message, ex);
                    }
                }
            }, TimeSpan.FromSeconds(3));
        }
    }
}
