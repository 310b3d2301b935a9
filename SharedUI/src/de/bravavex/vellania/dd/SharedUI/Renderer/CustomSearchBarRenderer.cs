/*
 * Android renderer that replaces the native SearchView background with a drawable, clears the
 * platform search plate's outline and swaps in a custom clear-button image.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace de.bravavex.vellania.dd.SharedUI.Renderer
{
    public class CustomSearchBarRenderer : SearchBarRenderer
    { 

        public CustomSearchBarRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<SearchBar> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                Control.Background = ContextCompat.GetDrawable(this.Context, Resource.Drawable.CustomSearchBarLayout);

                //remove default outline and underline
                int plateId = this.Resources.GetIdentifier("android:id/search_plate", null, null);
                // The plate is found through the framework's internal id name, and GetIdentifier
                // returns 0 when that name does not resolve.
                Android.Views.View searchPlate = Control.FindViewById(plateId);
                searchPlate.SetBackgroundColor(Android.Graphics.Color.Transparent);

                // The cast with ?. skips the image swap when the view is missing or is not an
                // ImageView.
                int closeButtonId = this.Context.Resources.GetIdentifier("android:id/search_close_btn", null, null);
                (Control.FindViewById(closeButtonId) as ImageView)?.SetImageResource(Resource.Drawable.x_clear);
            }
        }
    }
}
