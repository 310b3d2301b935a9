/*
 * Modal page that collects a street, postal code, city and name, and hands them to subscribers
 * once the user confirms. The constructor seeds a view model with the caller's values. The left
 * title-bar button closes the page without reporting anything. The right button requires street,
 * zip and city to be non-blank (name may stay empty), then raises OnAddressSelected and closes.
 * The zip field's handler reverts any edit that breaks its format.
 */
using System;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.Xam.BaseUI.BaseModal;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using de.bravavex.vellania.dd.SharedUI.Renderer.CustomEntry;

namespace DorfFunkShared.UI.Post
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddressInputPage : BaseModalPage
    {
        /// <summary>
        /// Kept as a field so the button handlers read the values as edited, not the constructor
        /// arguments.
        /// </summary>
        AddressInputPageViewModel viewModel;
        public event EventHandler<AddressChangedEventArgs> OnAddressSelected;

        public AddressInputPage(string street, string zip, string city, string name)
        {
            InitializeComponent();
            ChildContent.BindingContext = viewModel = new AddressInputPageViewModel
            {
                Street = street,
                Zip = zip,
                City = city,
                Name = name
            };
            SetTitleBarContents(ModalType.TitleWithBothButtons, "Ort", "Fertig", "Abbrechen");
        }

        protected override async void OnLeftButtonTap(object sender, EventArgs e)
        {
            base.OnLeftButtonTap(sender, e);
            await PopModalPopUpViewAsync(true).ConfigureAwait(true);
        }

        protected override async void OnRightButtonTap(object sender, EventArgs e)
        {
            base.OnRightButtonTap(sender, e);
            if (string.IsNullOrWhiteSpace(viewModel.Street)
                || string.IsNullOrWhiteSpace(viewModel.Zip)
                || string.IsNullOrWhiteSpace(viewModel.City))
            {
                await DisplayAlert("Angaben unvollständig", "Bitte fülle alle Felder aus.", "Alles klar").ConfigureAwait(true);
            }
            else
            {
                // Subscribers get a snapshot taken at confirmation and are notified before the
                // page is popped.
                OnAddressSelected?.InvokeSafely(this, new AddressChangedEventArgs
                {
                    Street = viewModel.Street,
                    Zip = viewModel.Zip,
                    City = viewModel.City,
                    Name = viewModel.Name
                });
                await PopModalPopUpViewAsync(true).ConfigureAwait(true);
            }
        }

        private void ZipTextChanged(object sender, TextChangedEventArgs e)
        {
            // Empty text fails int.TryParse, so without this early return the field could never be
            // cleared.
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                return;
            }

            // For example, "12345" becoming "123456" reverts to "12345" because it is too long,
            // and "12a" reverts to "12" because it does not parse.
            if (!int.TryParse(e.NewTextValue, out _) || e.NewTextValue.Length > 5)
            {
                ((BorderlessEntry)sender).Text = e.OldTextValue;
            }
        }
    }
}
