using IO.Swagger.Model;
using Xamarin.Essentials;

namespace DorfFunkShared.Services
{
    /// <summary>
    /// Location helpers for the app's pages.
    /// </summary>
    public class CurrentLocationService
    {
        /// <summary>
        /// Turns a server GPS location into a map location. A missing or invalid location gives
        /// null, so a tag without coordinates stays unclickable.
        /// </summary>
        public static Location GpsLocationToPosition(GPSLocation gpsLocation)
        {
            if (gpsLocation == null || !gpsLocation.IsValidLocation)
            {
                return null;
            }

            return new Location(gpsLocation.Latitude.Value, gpsLocation.Longitude.Value);
        }
    }
}
