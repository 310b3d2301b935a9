/*
 * Shows the organization's location and builds the gallery image template for this page, reading
 * the shared viewModel state. A location tap opens an in-app popup when the address has both
 * coordinates, and otherwise hands the address to the device's map app. Gallery images are cached,
 * downsampled views, and each one routes its taps to CarouselViewTapped.
 */
using System;
using DorfFunkShared.Services.Organization.Model;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using RENLAVO.Xam.BaseUI.Extension;
using FFImageLoading.Forms;
using SharedUI.Util.Media;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using de.bravavex.vellania.dd.BaseComponents;

namespace DorfFunkShared.Shared.UI.Organizations
{
    public partial class OrganizationDetailPage : BaseContentPage
    {
        /// <summary>
        /// This is an async void event handler, so failures are caught and logged here rather than
        /// passed to the caller.
        /// </summary>
        private async void LocationTapped(object sender, EventArgs e)
        {
            try
            {
                // Both coordinates must be present for the popup. If either is missing, the
                // handler falls back to a street-address lookup.
                if (viewModel.Organization?.Address?.Latitude != null &&
                    viewModel.Organization?.Address.Longitude != null)
                {
                    await Navigation.PushPopupAsync(new LocationPopUp(
                        viewModel.Address,
                        new Xamarin.Essentials.Location(
                            viewModel.Organization.Address.Latitude!.Value,
                            viewModel.Organization.Address.Longitude!.Value)));
                }
                else
                {
                    // The placemark is filled from city, zip and street, so the map app resolves
                    // the place by text.
                    await Xamarin.Essentials.Map.OpenAsync(new Xamarin.Essentials.Placemark()
                    {
                        Locality = viewModel.Organization?.Address?.City,
                        PostalCode = viewModel.Organization?.Address.Zip,
                        Thoroughfare = viewModel.Organization?.Address.Street
                    });
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception.Message,exception);
            }
        }

        private DataTemplate CreateDetailImageTemplate()
        {
            // The factory runs once per gallery item. Each image therefore gets its own tap
            // recognizer.
            return new DataTemplate(() =>
            {
                var image = new CustomCachedImage
                {
                    Aspect = Aspect.AspectFill,
                    HeightRequest = 250,
                    LoadingPlaceholder = "placeholder_inverted",
                    ErrorPlaceholder = "placeholder_error_inverted",
                    DownsampleToViewSize = true
                };
                // The binding is relative to each item's binding context, so every item must
                // expose ImageUrl.
                image.SetBinding(CachedImage.SourceProperty, "ImageUrl");

                var tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.Tapped += CarouselViewTapped;
                image.GestureRecognizers.Add(tapGestureRecognizer);

                return image;
            });
        }
    }
}
