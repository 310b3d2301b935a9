/*
 * Forces the feed item to re-measure whenever its PostImage changes size, so the layout follows
 * the image's new dimensions.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using de.bravavex.vellania.dd.SharedComponents.Util;
using DorfFunkShared.Shared.UI.Customizations;

namespace DorfFunkShared.UI.PagedFeedView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedItemView : ContentView
    {
        public FeedItemView()
        {
            // PostImage exists only after InitializeComponent builds the XAML tree, so the
            // SizeChanged subscription must come after this call.
            InitializeComponent();

            // On android, the image is only cropped correctly when we measured again after the size changed. 
            PostImage.SizeChanged += HandlePostImageSizeChanged;
        }

        /// <summary>
        /// Invalidates immediately and again after 100 ms, in case the final size arrives later;
        /// every SizeChanged event triggers both.
        /// </summary>
        private void HandlePostImageSizeChanged(object sender, EventArgs e)
        {
            // For android, we need to measure the size of the image correctly.
            this.InvalidateMeasure();

            // Or, delayed for the case when the correct size will be readuat later
            DeviceUtils.InvokeOnMainThreadDelayed(TimeSpan.FromMilliseconds(100), () => this.InvalidateMeasure());
        }
    }
}
