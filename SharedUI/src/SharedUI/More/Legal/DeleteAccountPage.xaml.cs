/*
 * Lets the user permanently delete their account after confirming in an alert. On phones it then
 * shows a success alert and pops the page; on tablets it sends a refresh-detail message instead. A
 * second handler opens a support mail through a mailto URI.
 */
using System;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Service.Person;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SharedUI.More.Legal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeleteAccountPage : BaseContentPage
    {
        public DeleteAccountPage()
        {
            InitializeComponent();
        }

        private async void DeleteAccount(object sender, EventArgs e)
        {
            // DisplayAlert yields true only for the accept button, so cancelling returns before
            // anything is deleted.
            if (!await DisplayAlert("Konto unwiderruflich löschen?",
                "Das Löschen kann nicht rückgängig gemacht werden.", "Konto löschen", "Abbrechen"))
            {
                return;
            }

            await PersonService.Instance.DeletePersonAsync();

            // The stack count check keeps PopAsync from running on an empty navigation stack;
            // idioms other than phone and tablet get no follow-up.
            if (Device.Idiom == TargetIdiom.Phone && Navigation.NavigationStack.Count > 0)
            {
                try
                {
                    await DisplayAlert("Konto erfolgreich gelöscht", "Dein Konto wurde erfolgreich gelöscht",
                        "Alles klar");
                    await Navigation.PopAsync();
                }
                catch (Exception exc)
                {
                    // Failures of the alert or pop are only logged, after deletion has already
                    // finished.
                    Logger.Error("[DeleteAccountPage.DeleteAccount] exception: " + exc.Message, exc);
                }
            }
            else if (Device.Idiom == TargetIdiom.Tablet)
            {
                MoreMessagingCenterManager.Instance.sendRefreshDetailMessage();
            }

        }

        private void WriteEMail(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("mailto:support@village-app.example"));
        }
    }
}
