/*
 * Converts a cross-platform Xamarin.Forms.GoogleMaps bitmap descriptor into a native Android one,
 * resolving three known icon ids to bundled drawables and passing all others to the library's
 * default factory.
 */
using Android.Gms.Maps.Model;
using Xamarin.Forms.GoogleMaps.Android.Factories;

namespace RENLAVO.Xam.Plugins.PlacePicker
{
    public sealed class AndroidResourceBitmapDescriptorFactory : IBitmapDescriptorFactory
    {
        #region IBitmapDescriptorFactory implementation

        public BitmapDescriptor ToNative(Xamarin.Forms.GoogleMaps.BitmapDescriptor descriptor)
        {
            switch (descriptor.Id)
            {
                #region Google Map Icons

                // The id must match exactly and case-sensitively, with or without ".png", so both
                // forms load the same drawable.
                case "ic_currentlocationpin":
                case "ic_currentlocationpin.png":
                    return BitmapDescriptorFactory.FromResource(Resource.Drawable.ic_currentlocationpin);
                case "ic_location_pointer":
                case "ic_location_pointer.png":
                    return BitmapDescriptorFactory.FromResource(Resource.Drawable.ic_location_pointer);
                case "ic_pin_combined":
                case "ic_pin_combined.png":
                    return BitmapDescriptorFactory.FromResource(Resource.Drawable.ic_pin_combined);
                #endregion

                // Unrecognised ids use the default factory, so other descriptor kinds still
                // render.
                default:
                    return DefaultBitmapDescriptorFactory.Instance.ToNative(descriptor);
            }
        }
        #endregion

    }
}
