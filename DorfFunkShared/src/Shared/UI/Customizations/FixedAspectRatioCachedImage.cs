using System;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace DorfFunkShared.Shared.UI.Customizations {
    /// <summary>
    /// A cached image that adjusts its height to keep the desired aspect ratio.
    /// </summary>
    public class FixedAspectRatioCachedImage : CachedImage {
        public static readonly BindableProperty DesiredAspectRatioProperty = BindableProperty.Create(
            nameof(DesiredAspectRatio),
            typeof(double),
            typeof(FixedAspectRatioCachedImage),
            1d,
            BindingMode.OneWay);

        /// <summary>
        /// Gets or sets the desired ratio of width to height.
        /// </summary>
        public double DesiredAspectRatio {
            get { return (double)GetValue(DesiredAspectRatioProperty); }
            set { SetValue(DesiredAspectRatioProperty, value); }
        }

        public FixedAspectRatioCachedImage() {
            SizeChanged += HandleSizeChanged;
        }

        private void HandleSizeChanged(object sender, EventArgs e) {
            // Skips zero width before first layout and non-positive ratios, which would divide by
            // zero or give a negative height.
            if (Width > 0d && DesiredAspectRatio > 0d) {
                // Width 300 at ratio 1.5 gives height 200.
                double height = Width / DesiredAspectRatio;
                // A 5-unit tolerance stops resize loops: changing HeightRequest triggers layout
                // and another SizeChanged, and truncation to int leaves a small gap.
                if (Math.Abs(height - HeightRequest) > 5d) {
                    HeightRequest = (int)height;
                    InvalidateMeasure();
                }
            }
        }
    }
}
