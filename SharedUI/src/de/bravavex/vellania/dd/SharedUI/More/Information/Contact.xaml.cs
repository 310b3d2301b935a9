/*
 * Shows the support contact person with picture and name and lets the user call or email them.
 * Each time the page appears it fetches the supporter from SupportService on the main thread and
 * takes the current support contact. It falls back to a built-in default when none is returned or
 * the fetch throws. The chosen phone number and email are kept in fields for the two tap handlers,
 * which open tel: and mailto: URIs or show an alert when the value is missing.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.Service;
using de.bravavex.vellania.dd.SharedComponents.Util;
using de.bravavex.vellania.dd.SharedUI.Util.Media;
using IO.Swagger.Model;
using RENLAVO.Xam.BaseUI.CustomContentPages;

namespace de.bravavex.vellania.dd.SharedUI.More.Information
{
    public partial class Contact : BaseContentPage
    {
        
        /// <summary>
        /// Null until OnAppearing has assigned it; a tap before then shows the missing-number
        /// alert.
        /// </summary>
        private string phoneNumber;
        private string email;
        
        public Contact()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on every appearance, so the contact is fetched again each time the page is shown.
        /// </summary>
        protected override async void OnAppearing()
        {
            await DeviceUtils.InvokeOnMainThreadAsync(async () =>
            {
                //default contact in case fetching the supporter goes wrong
                ClientContactPerson Person = new ClientContactPerson
                {
                    Id = "supportcontact",
                    FirstName = "Alex",
                    LastName = "Muster",
                    Email = "support@contact.example",
                    PhoneNumber = "+49000 0000 0000"

                };

                try
                {
                    // Fetches first, then reads the current contact. A null result keeps the
                    // default contact, and an exception jumps to the catch, which also keeps it.
                    await SupportService.Instance.FetchSupporterAsync().ConfigureAwait(true);
                    ClientContactPerson contactPerson = SupportService.Instance.GetCurrentSupportContact();

                    if (contactPerson != null)
                    {
                        Person = contactPerson;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("[Contact.OnAppearing] Exception for contactPerson" + ex.Message);
                }

                // Without a profile picture the bundled placeholder image is shown; otherwise the
                // medium-size URL for the current context is used.
                ProfilePicture.Source = Person?.ProfilePicture != null
                    ? MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(Person.ProfilePicture,
                        MediaItemSize.Medium)
                    : "profilePlaceholder.png";

                personNameLabel.Text = Person?.FullName;
                phoneNumber = Person?.PhoneNumber;
                email = Person?.Email;
            }).ConfigureAwait(true);
        }

        async void OnCallButtonTapped(object sender, EventArgs e)
        {
            try
            {
                if (phoneNumber != null)
                {
                    // EscapeDataString percent-encodes the number, e.g. "+49 30" becomes
                    // "%2B49%2030" after the tel: prefix.
                    Device.OpenUri(new Uri("tel:" + Uri.EscapeDataString(phoneNumber)));
                }
                else
                {
                    await DisplayAlert("Fehler",
                        "Leider scheint die Kontaktperson noch keine Telefonnummer hinterlegt zu haben",
                        "Alles klar!").ConfigureAwait(false);
                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("[Contact.Call] Exception for contactPerson" + ex.Message);
                // A failure to open the dialer shows the same text as a missing number.
                await DisplayAlert("Fehler", "Leider scheint die Kontaktperson noch keine Telefonnummer hinterlegt zu haben",
                    "Alles klar!").ConfigureAwait(false);
            }
        }

        async void OnMailButtonTapped(object sender, EventArgs e)
        {
            try
            {
                if (email != null)
                {
                    Device.OpenUri(new Uri("mailto:" + email));
                }
                else
                {
                    await DisplayAlert("Fehler",
                        "Leider scheint die Kontaktperson noch keine E-Mail-Adresse hinterlegt zu haben",
                        "Alles klar!").ConfigureAwait(false);
                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("[Contact.Mail] Exception for contactPerson" + ex.Message);
                // As with calling, a failure to open the mail app shows the missing-address text.
                await DisplayAlert("Fehler",
                    "Leider scheint die Kontaktperson noch keine E-Mail-Adresse hinterlegt zu haben",
                    "Alles klar!").ConfigureAwait(false);
            }
        }
    }
}
