/*
 * Shows the details of one convenience item. The constructor builds a view model from the passed
 * model, binds it to the page and links the carousel to its indicator. Tapping the carousel while
 * the gallery is visible opens a zoomable popup gallery of the detail images, starting at the
 * image currently shown. The URL button tries the in-app browser first and falls back to the
 * system URI handler, logging each failure. The back button pops the page on the main thread and
 * logs a warning instead of throwing.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using RENLAVO.Xam.BaseUI;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Services.Convenience.Model;
using Rg.Plugins.Popup.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Application = Xamarin.Forms.Application;

namespace DorfFunkShared.Shared.UI.Conveniences
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConvenienceDetailPage : BaseContentPage
    {
        /// <summary>
        /// Kept in a field so the event handlers can read gallery visibility and the convenience
        /// data.
        /// </summary>
        private readonly ConvenienceDetailPageViewModel viewModel;

        public ConvenienceDetailPage(ConvenienceModel convenience)
        {
            InitializeComponent();
            // The navigation bar is hidden, so going back relies on BackButton_Tapped.
            NavigationPage.SetHasNavigationBar(this, false);

            BindingContext = viewModel = new ConvenienceDetailPageViewModel(convenience);

            // Lets the indicator dots follow the carousel position.
            CarouselView.IndicatorView = CarouselIndicatorView;
        }

        private void CarouselViewTapped(object sender, EventArgs e)
        {
            // Taps do nothing while the gallery is not visible.
            if (viewModel.IsGalleryVisible)
            {
                // Each detail image is mapped to its XL-size URL, and CarouselView.Position makes
                // the popup open on the image being viewed.
                GalleryPopupPage galleryPopupPage = new GalleryPopupPage(
                    viewModel.Convenience.DetailImages.Select(mi => new GalleryImage
                    {
                        ImageSource = de.bravavex.vellania.dd.SharedUI.Util.Media.MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(mi, IO.Swagger.Model.MediaItemSize.XL),
                        PlaceholderSource = "placeholder_inverted",
                        ErrorPlaceholderSource = "placeholder_error_inverted",
                        IsZoomable = true
                    }).ToList(), CarouselView.Position);
                galleryPopupPage.EnableAutocloseOnNavigation(true, true);
                galleryPopupPage.OpenGalleryPopupPage();
            }
        }

        private void UrlButton_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await Browser.OpenAsync(viewModel?.Convenience?.Url).ConfigureAwait(true);
                }
                catch (Exception ex)
                {
                    de.bravavex.vellania.dd.BaseComponents.Logger.Error("Exception while opening url " + viewModel?.Convenience?.Url+": "+ex.Message, ex);
                    try
                    {
                        // A null or malformed Url makes new Uri throw, and the inner catch logs
                        // that.
                        Xamarin.Forms.Device.OpenUri(new Uri(viewModel?.Convenience?.Url));
                    }
                    catch (Exception ex2)
                    {
                        de.bravavex.vellania.dd.BaseComponents.Logger.Error("Exception while opening url " + viewModel?.Convenience?.Url + ": " + ex2.Message, ex2);
                    }
                }
            });
        }

        private void BackButton_Tapped(object sender, EventArgs e)
        {
            // Passes the handler name explicitly, so the warning log is tagged with it.
            SafeRemovePage(nameof(BackButton_Tapped));
        }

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
    }
}
