/*
 * Shows one organization's details: an image carousel, facts and people lists, and buttons that
 * hand the address, email address, phone number and web link to other apps. The constructor builds
 * a view model from the passed organization and makes it the binding context, and every handler
 * reads that same instance. The handlers that launch other apps run on the main thread, log any
 * exception and then show a German alert that repeats the value, so the user can act by hand.
 * Tapping a carousel image or a person's picture opens a zoomable gallery popup.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents;
using de.bravavex.vellania.dd.SharedUI.Util.Media;

using RENLAVO.Xam.BaseUI;
using RENLAVO.Xam.BaseUI.CustomContentPages;

using DorfFunkShared.Shared.UI.Groups;
using DorfFunkShared.Services.Organization.Model;

using SharedUI.Util.Media;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorfFunkShared.Shared.UI.Organizations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrganizationDetailPage : BaseContentPage
    {
        /// <summary>
        /// Kept next to BindingContext so handlers reach the typed model without a cast; it is
        /// assigned only in the constructor.
        /// </summary>
        private readonly OrganizationDetailPageViewModel viewModel;

        public OrganizationDetailPage(OrganizationModel organization)
        {
            InitializeComponent();
            // With the bar hidden, BackButton_Tapped pops the page instead of the system back
            // control.
            NavigationPage.SetHasNavigationBar(this, false);

            BindingContext = viewModel = new OrganizationDetailPageViewModel(organization);
            // Links the indicator dots to the carousel so they follow its current position.
            CarouselView.IndicatorView = CarouselIndicatorView;
            // The detail images, the facts and the people take the page's own templates.
            CarouselView.ItemTemplate = CreateDetailImageTemplate();
            BindableLayout.SetItemTemplate(FactsLayout, new DataTemplate(LoadFactTemplate));
            BindableLayout.SetItemTemplate(PeopleLayout, new DataTemplate(new PersonTemplate(this).LoadDataTemplate));
        }

        /// <summary>
        /// Reads the tapped image's binding context as a person and returns early when there is no
        /// original source or it is the default profile icon, so placeholder avatars never open the
        /// gallery; otherwise it shows that one picture in a gallery starting at index 0.
        /// </summary>
        private void ProfilePictureClicked(object sender, EventArgs e)
        {
            var image = (sender as CustomCachedImage)?.BindingContext as OrganizationPersonModel;
            var res = image?.ProfilePicture?.OriginalSource;
            if (res == null || res == "icon_profile.png")
            {
                return;
            }

            GalleryPopupPage gallery = new GalleryPopupPage(new System.Collections.Generic.List<GalleryImage>()
            {
                    new GalleryImage()
                    {
                        ImageSource = res,
                        PlaceholderSource = "placeholder_inverted",
                        ErrorPlaceholderSource = "placeholder_error_inverted",
                        IsZoomable = true
                    }
            }, 0);

            gallery.EnableAutocloseOnNavigation();
            gallery.OpenGalleryPopupPage();
        }

        /// <summary>
        /// The compiler fills callerName with the calling member's name, for example
        /// "BackButton_Tapped", so the warning shows which action tried to pop. The pop runs on the
        /// main thread, and any exception is logged as a warning instead of propagating.
        /// </summary>
        private void SafeRemovePage([CallerMemberName] string callerName = "")
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await Navigation.PopAsync().ConfigureAwait(true);

                }
                catch (Exception ex)
                {
                    Logger.Warn("[" + callerName + "] Exception while poping page: " + ex.Message, ex);
                }
            });
        }

        private void CarouselViewTapped(object sender, EventArgs e)
        {
            // Taps are ignored unless the view model reports the gallery as visible.
            if (viewModel.IsGalleryVisible)
            {
                // Maps each detail image to its large-size URL and opens the gallery at the
                // carousel's current position, so tapping the third image starts at index 2.
                GalleryPopupPage gallery = new GalleryPopupPage(viewModel.Organization.DetailImages.Select(
                    mi =>
                    {
                        return new GalleryImage()
                        {
                            ImageSource = MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(mi,
                                IO.Swagger.Model.MediaItemSize.Large),
                            PlaceholderSource = "placeholder_inverted",
                            ErrorPlaceholderSource = "placeholder_error_inverted",
                            IsZoomable = true,
                        };
                    }).ToList(), CarouselView.Position);

                gallery.EnableAutocloseOnNavigation();
                gallery.OpenGalleryPopupPage();
            }
        }

        private void BackButton_Tapped(object sender, EventArgs e)
        {
            SafeRemovePage();
        }

        private void OnAddressTapped(object sender, EventArgs ev)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // Line breaks are turned into spaces before building the query: "Hauptstr. 1"
                    // + newline + "Dorf" becomes "Hauptstr. 1 Dorf", and EscapeUriString then
                    // encodes each space as %20.
                    var address = viewModel.Address.Replace(System.Environment.NewLine, " ");
                    await Launcher.OpenAsync(new Uri(Uri.EscapeUriString($"http://maps.google.com/?q={address}")))
                        .ConfigureAwait(true);
                }
                catch (Exception e)
                {
                    Logger.Error(e.Message, e);
                    await DisplayAlert("Fehler",
                            $"Die Karten-App konnte nicht gestartet werden, versuche bitte selbst auf Google Maps nach der Adresse '{viewModel?.Address}' zu suchen",
                            "Alles klar!")
                        .ConfigureAwait(false);
                }
            });
        }
        
        private void OnMailButtonTapped(object sender, EventArgs ev)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await Launcher.OpenAsync(new Uri("mailto:" + viewModel.Organization.EmailAddress))
                        .ConfigureAwait(true);
                }
                catch (Exception e)
                {
                    Logger.Error(e.Message, e);
                    await DisplayAlert("Fehler",
                            "Die E-Mail-App konnte nicht gestartet werden, versuche bitte selbst eine Mail an die Adresse '" +
                            viewModel?.Organization?.EmailAddress + "' zu schicken",
                            "Alles klar!")
                        .ConfigureAwait(false);
                }
            });
        }

        private void OnPhoneButtonTapped(object sender, EventArgs ev)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // EscapeDataString encodes reserved characters, so "+49 123" becomes
                    // "%2B49%20123" in the tel URI.
                    await Launcher.OpenAsync(new Uri($"tel:{Uri.EscapeDataString(viewModel.Organization.Phone)}"))
                        .ConfigureAwait(true);
                }
                catch (Exception e)
                {
                    Logger.Error(e.Message, e);
                    await DisplayAlert("Fehler",
                            "Die Telefon-App konnte nicht gestartet werden, versuche bitte selbst die Telefonnumer '" +
                            viewModel?.Organization?.Phone + "' anzurufen",
                            "Alles klar!")
                        .ConfigureAwait(false);
                }
            });
        }

        private void OnLinkButtonTapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // The in-app browser is tried first; if it throws, the error is logged and the
                    // system launcher gets the same URL.
                    await Browser.OpenAsync(viewModel?.Organization?.Url).ConfigureAwait(true);
                }
                catch (Exception ex)
                {
                    Logger.Error("Exception while opening url " + viewModel?.Organization?.Url + ": " + ex.Message,
                        ex);
                    try
                    {
                        // Only when this second attempt also throws does the user see the alert.
                        await Launcher.OpenAsync(new Uri(viewModel?.Organization?.Url)).ConfigureAwait(true);
                    }
                    catch (Exception ex2)
                    {
                        Logger.Error(
                            "Exception while opening url " + viewModel?.Organization?.Url + ": " + ex2.Message,
                            ex2);
                        await DisplayAlert("Fehler",
                                "Der Browser konnte nicht gestartet werden, versuche bitte selbst die Adresse '" +
                                viewModel?.Organization?.Url + "' aufzurufen",
                                "Alles klar!")
                            .ConfigureAwait(false);
                    }
                }
            });
        }

        private void OnDescriptionExpansionTapped(object sender, EventArgs e)
        {
            // Flips the flag on each tap, so successive taps alternate between expanded and
            // collapsed.
            Device.BeginInvokeOnMainThread(() => {
                viewModel.IsDescriptionExpanded = !viewModel.IsDescriptionExpanded;
            });
        }

    }
}
