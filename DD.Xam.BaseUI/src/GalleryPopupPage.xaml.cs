/*
 * Shows a list of gallery images as a swipeable modal popup that starts at a given index, with a
 * title counting the current image against the total. The constructor builds the view and wires
 * its position event; OpenGalleryPopupPage pushes the page, and the left back button pops it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLAVO.Xam.BaseUI.BaseModal;
using RENLAVO.Xam.BaseUI.Extension;
using de.bravavex.vellania.dd.BaseComponents;
using CarouselView.FormsPlugin.Abstractions;
using Xamarin.Forms.Xaml;

namespace RENLAVO.Xam.BaseUI
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GalleryPopupPage : BaseModalPage
    {
        public GalleryPopupPage(List<GalleryImage> galleryImages, int position)
        {
            InitializeComponent();

            GalleryView galleryView = new GalleryView()
            {
                ItemsSource = galleryImages,
                Position = position
            };

            // Position is zero-based, so the title adds one: position 0 of 5 images reads "1 von
            // 5".
            SetTitleBarContents(ModalType.TitleWithLeftBackButtonImage, $"{position+1} von {galleryView.ItemsSource.GetCount()}");
            // Rewrites the title on every selection change so the count follows swiping.
            galleryView.PositionSelected += (s, e) =>
            {
                SetTitleBarContents(ModalType.TitleWithLeftBackButtonImage, $"{galleryView.Position+1} von {galleryImages.Count()}");
            };
            
            ChildContent = galleryView;
        }

        protected override void OnLeftButtonTap(object sender, System.EventArgs e)
        {
            base.OnLeftButtonTap(sender, e);
            CloseGalleryPopupPage();
        }

        public void OpenGalleryPopupPage()
        {
            Debouncer.Debounce("GalleryPopupPage", () => { Navigation.PushPopupAsync(this, true); }, TimeSpan.FromSeconds(1));
        }

        public async void CloseGalleryPopupPage()
        {
            try
            {
                // Async void gives callers no task to observe, so failures are logged here, not
                // rethrown.
                await Navigation.PopPopupAsync(true).ConfigureAwait(false);
            }
            catch (System.Exception e)
            {
                Logger.Error($"Exception while popping GalleryPopupPage: {e.Message}", e);
            }
        }
    }
}
