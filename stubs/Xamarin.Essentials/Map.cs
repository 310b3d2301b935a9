// Stand-in for Xamarin.Essentials' Map and Placemark: off a phone there is no map app to open, so
// each place handed to it is recorded (OpenedPlacemarks) for the host or a test to read, as the
// Browser stand-in records the pages it would open.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class Placemark
    {
        public string Locality { get; set; }
        public string PostalCode { get; set; }
        public string Thoroughfare { get; set; }
    }

    public static class Map
    {
        /// <summary>The places opened in the map app, in order.</summary>
        public static List<Placemark> OpenedPlacemarks { get; } = new List<Placemark>();

        public static Task OpenAsync(Placemark placemark)
        {
            lock (OpenedPlacemarks)
            {
                OpenedPlacemarks.Add(placemark);
            }

            return Task.CompletedTask;
        }
    }
}
