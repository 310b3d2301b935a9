using System.Threading.Tasks;
using IO.Swagger.Model;
using RENLAVO.AppComponents.Service;
using Xamarin.Essentials;

namespace DorfFunkShared.Services
{
    /// <summary>
    /// Keeps the person's current location cached in LocationService.LastKnownLocation and turns
    /// the server's GPS locations into positions.
    /// </summary>
    public class CurrentLocationService
    {
        private static CurrentLocationService _instance;

        public static CurrentLocationService Instance
        {
            get { return _instance ?? (_instance = new CurrentLocationService()); }
        }

        private CurrentLocationService()
        {
        }

        /// <summary>
        /// Loads the current position into the cache. Without the location permission nothing is
        /// loaded; the permission is asked for only when askForPermission is true.
        /// </summary>
        public async Task RefreshLocationCachedAsync(bool askForPermission)
        {
            bool hasPermission = askForPermission
                ? await LocationService.CheckAndRequestLocationPermissionAsync().ConfigureAwait(true)
                : await LocationService.HasLocationPermissionAsync().ConfigureAwait(true);
            if (!hasPermission)
            {
                return;
            }
            await LocationService.RefreshLocationAsync().ConfigureAwait(true);
        }

        /// <summary>
        /// The position of a GPS location, or null when it or one of its coordinates is missing.
        /// </summary>
        public static Location GpsLocationToPosition(GPSLocation gpsLocation)
        {
            if (gpsLocation?.Latitude == null || gpsLocation.Longitude == null)
            {
                return null;
            }
            return new Location(gpsLocation.Latitude.Value, gpsLocation.Longitude.Value);
        }
    }
}
