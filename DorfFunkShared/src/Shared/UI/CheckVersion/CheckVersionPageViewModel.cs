/*
 * Supplies fixed bindable values for a version-check page: a logo image name and AbsoluteLayout
 * bounds that center the image and place an auto-sized activity indicator at the bottom edge.
 */
using Xamarin.Forms;

namespace DorfFunkShared.Shared.UI.CheckVersion
{
    public class CheckVersionPageViewModel : PropertyChangedViewModelBase
    {
        public string ImageSource { get; set; } = "dd_logo.png";
        public Rectangle ImageLayoutBounds { get; set; } = new Rectangle(x: 0.5, y: 0.5, width: 0.6, height: 0.6);
        public Rectangle ActivityIndicatorLayoutBounds { get; set; } = new Rectangle(x: 0.5, y: 1, width: AbsoluteLayout.AutoSize, height: AbsoluteLayout.AutoSize);
    }
}
