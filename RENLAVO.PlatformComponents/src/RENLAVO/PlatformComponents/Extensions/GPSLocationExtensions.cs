/*
 * Copies a GPSLocation into a new instance that holds only its Latitude and Longitude, and returns
 * null for a null input.
 */
using IO.Swagger.Model;

namespace RENLAVO.PlatformComponents.Extensions
{
    public static class GPSLocationExtensions
    {
        public static GPSLocation Clone(this GPSLocation gpsLocation)
        {
            if (gpsLocation != null)
            {
                return new GPSLocation(gpsLocation.Latitude, gpsLocation.Longitude);
            }
            return null;
        }

    }
}
