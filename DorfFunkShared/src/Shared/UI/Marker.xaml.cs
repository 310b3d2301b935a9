/*
 * Renders a CustomPin view built from the given name into a bitmap for use as a map pin icon.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace DorfFunkShared.Shared.UI
{
    public class Marker
    {
        public static BitmapDescriptor getMarker(String name)
        {
            var pin = new CustomPin(name);

            return BitmapDescriptorFactory.FromView(pin);
        }
    }
}
