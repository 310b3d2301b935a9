// Stand-in for Xamarin.Essentials: the phone's location and permission state is what the host
// (or a test, as the person using the phone) hands in; distances are computed for real.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum DistanceUnits { Kilometers, Miles }

    public enum GeolocationAccuracy { Default, Lowest, Low, Medium, High, Best }

    public enum PermissionStatus { Unknown, Denied, Disabled, Granted, Restricted }

    public class Location
    {
        private const double EarthRadiusKm = 6371.0;
        private const double KmPerMile = 1.609344;

        public Location()
        {
        }

        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }

        /// <summary>Great-circle (haversine) distance between the two points.</summary>
        public static double CalculateDistance(Location locationStart, Location locationEnd, DistanceUnits units)
        {
            double Rad(double degrees) => degrees * Math.PI / 180.0;
            var dLat = Rad(locationEnd.Latitude - locationStart.Latitude);
            var dLon = Rad(locationEnd.Longitude - locationStart.Longitude);
            var a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                    Math.Cos(Rad(locationStart.Latitude)) * Math.Cos(Rad(locationEnd.Latitude)) *
                    Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            var km = EarthRadiusKm * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            return units == DistanceUnits.Kilometers ? km : km / KmPerMile;
        }
    }

    public class GeolocationRequest
    {
        public GeolocationRequest()
        {
        }

        public GeolocationRequest(GeolocationAccuracy accuracy)
        {
            DesiredAccuracy = accuracy;
        }

        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout)
        {
            DesiredAccuracy = accuracy;
            Timeout = timeout;
        }

        public GeolocationAccuracy DesiredAccuracy { get; set; }
        public TimeSpan Timeout { get; set; }
    }

    public class PermissionException : UnauthorizedAccessException
    {
        public PermissionException(string message) : base(message)
        {
        }
    }

    public static class Geolocation
    {
        /// <summary>Where the phone is: null while it has no fix.</summary>
        public static Location DeviceLocation { get; set; }

        public static async Task<Location> GetLastKnownLocationAsync()
        {
            // As on the phone, asking for a location brings up the permission prompt.
            await Permissions.RequestAsync<Permissions.LocationWhenInUse>().ConfigureAwait(false);
            return await GetLocationAsync(new GeolocationRequest()).ConfigureAwait(false);
        }

        public static Task<Location> GetLocationAsync(GeolocationRequest request)
        {
            // Xamarin.Essentials asks for the permission before reading the location, but this
            // stub only checks the stored status, so a permission not yet granted throws at once
            // without a prompt.
            if (Permissions.GetStatus(typeof(Permissions.LocationWhenInUse)) != PermissionStatus.Granted)
            {
                throw new PermissionException("LocationWhenInUse permission was not granted");
            }

            // The request's accuracy and timeout are ignored here, unlike Xamarin.Essentials,
            // which uses them; this stub answers at once with a copy of DeviceLocation.
            var location = DeviceLocation;
            return Task.FromResult(location == null ? null : new Location(location.Latitude, location.Longitude));
        }
    }

    public static class Permissions
    {
        private static readonly Dictionary<Type, PermissionStatus> Statuses = new Dictionary<Type, PermissionStatus>();

        /// <summary>What the person answers when a permission prompt is shown.</summary>
        public static PermissionStatus PromptAnswer { get; set; } = PermissionStatus.Granted;

        public abstract class BasePermission
        {
        }

        public class LocationWhenInUse : BasePermission
        {
        }

        public class Camera : BasePermission
        {
        }

        public class StorageWrite : BasePermission
        {
        }

        public class Photos : BasePermission
        {
        }

        public static PermissionStatus GetStatus(Type permission)
        {
            lock (Statuses)
            {
                return Statuses.TryGetValue(permission, out var status) ? status : PermissionStatus.Unknown;
            }
        }

        public static void SetStatus(Type permission, PermissionStatus status)
        {
            lock (Statuses)
            {
                Statuses[permission] = status;
            }
        }

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new()
        {
            return Task.FromResult(GetStatus(typeof(TPermission)));
        }

        /// <summary>A granted permission stays granted; otherwise the prompt is answered.</summary>
        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new()
        {
            var status = GetStatus(typeof(TPermission));
            if (status != PermissionStatus.Granted)
            {
                status = PromptAnswer;
                SetStatus(typeof(TPermission), status);
            }

            return Task.FromResult(status);
        }
    }
}
