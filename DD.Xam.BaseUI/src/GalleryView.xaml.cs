using CarouselView.FormsPlugin.Abstractions;
using de.bravavex.vellania.dd.BaseComponents;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RENLAVO.Xam.BaseUI 
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    /// <summary>
    /// A gallery component for displaying n images (n≥1). 
    /// 
    /// To make touching more responsive, <see cref="CachedImage"/> is used.
    /// 
    /// To make images double-tap zoomable, <see cref="ZoomImage"/> is used.
    /// </summary>
    public partial class GalleryView : CarouselViewControl
    {
        public static readonly BindableProperty ShouldHandleImageTapProperty =
            BindableProperty.Create("ShouldHandleImageTap", typeof(bool), typeof(GalleryView), true, BindingMode.TwoWay);

        public event EventHandler<GalleryImageTappedEventArgs> GalleryViewImageTapped;

        public bool ShouldHandleImageTap
        {
            get { return (bool)GetValue(ShouldHandleImageTapProperty); }
            set { SetValue(ShouldHandleImageTapProperty, value); }
        }

        public GalleryView() 
            : base()
        {
            InitializeComponent();
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // A null ItemsSource gives null > 1, which is false, so the indicators are hidden.
            if(propertyName == ItemsSourceProperty.PropertyName)
            {
                //Only display indications if more than one image can be viewed
                ShowIndicators = ItemsSource?.GetCount() > 1;
            }
        }

        /// <summary>
        /// Eventhandler for the <see cref="ZoomImage"/> item's <see cref="ZoomImage.ScaleChanged"/>
        /// event. The gallery will not be swipeable whilst the <see cref="ZoomImage"/> is zoomed.
        /// </summary>
        public void OnZoomImageScaleChanged(object sender, ScaleChangedEventArgs args)
        {
            // Swiping and indicators come back only at the minimum scale and with more than one
            // item. For example, CurrentScale 2.0 with MinScale 1.0 locks the gallery so the pan
            // moves the zoomed picture instead.
            ShowIndicators = IsSwipeEnabled = 
                args.CurrentScale == args.MinScale && ItemsSource.GetCount() > 1;
        }

        /// <summary>
        /// Eventhandler for tapping an image. Opens the gallery popup if <see cref="ShouldHandleImageTap"/> is set,
        /// otherwise triggers the <see cref="GalleryViewImageTapped"/> event.
        /// </summary>
        public void OnGalleryViewImageTapped(object sender, EventArgs args)
        {
            if (ShouldHandleImageTap)
            {
                var gallery = new List<GalleryImage>();
                // The explicit cast in foreach means every item must be a GalleryImage, or an
                // InvalidCastException is thrown.
                foreach (GalleryImage galleryImage in ItemsSource)
                {
                    // The copies are marked zoomable so the popup uses the ZoomImage template.
                    // Aspect and crop settings are not carried over.
                    gallery.Add(new GalleryImage() { 
                        ImageId = galleryImage.ImageId,
                        ImageSource = galleryImage.ImageSource,
                        PlaceholderSource = galleryImage.PlaceholderSource,
                        ErrorPlaceholderSource = galleryImage.ErrorPlaceholderSource,
                        IsZoomable = true
                    });
                }
                // The current Position is passed so the popup opens on the tapped picture.
                new GalleryPopupPage(gallery, Position).OpenGalleryPopupPage();
            }
            else
            {
                // The host receives the index as text, for example "2" for the third picture.
                GalleryViewImageTapped?.Invoke(this, new GalleryImageTappedEventArgs(Position.ToString()));
            }
            
            Logger.Debug("[GalleryView] Image Tapped!");
        }
    }

    public class GalleryImageTappedEventArgs : EventArgs
    {
        public string Position { get; }

        public GalleryImageTappedEventArgs(string position)
        {
            Position = position;
        }
    }
}
