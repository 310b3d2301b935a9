/*
 * Registers the Android renderer for ZoomImage, whose native control is a ZoomImageView built from
 * the element.
 */
using Android.Content;

using RENLAVO.Xam.BaseUI;
using RENLAVO.Xam.BaseUI.Droid.Renderer;

using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(ZoomImage), typeof(ZoomImageRenderer))]
namespace RENLAVO.Xam.BaseUI.Droid.Renderer
{
    public class ZoomImageRenderer : ViewRenderer<ZoomImage, ZoomImageView>
    {
		public ZoomImageRenderer(Context context) : base(context)
        {

        }

		protected override void OnElementChanged(ElementChangedEventArgs<ZoomImage> e)
        {
            base.OnElementChanged(e);

            // Create Native Control and Connect to XamarinForms
            if (e.OldElement == null)
            {
                ZoomImageView nativeControl = new ZoomImageView(this.Context, this.Element);
                this.SetNativeControl(nativeControl);
            }
        }
    }
}
