// Stand-in for Plugin.Permissions: the phone's permission state lives in the Xamarin.Essentials
// stand-in, so both views of the same phone agree; a request is answered by its prompt.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;
using Essentials = Xamarin.Essentials;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission { Unknown, Calendar, Camera, Contacts, Location, Microphone, Phone, Photos, Reminders, Sensors, Sms, Storage, Speech, LocationAlways, LocationWhenInUse, MediaLibrary }

    public enum PermissionStatus { Denied, Disabled, Granted, Restricted, Unknown }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);
        Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions);
        Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission);
        bool OpenAppSettings();
    }
}

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static IPermissions Current { get; } = new PermissionsImplementation();
    }

    internal sealed class PermissionsImplementation : IPermissions
    {
        private static Type Key(Permission permission)
        {
            switch (permission)
            {
                case Permission.Location:
                case Permission.LocationWhenInUse:
                    return typeof(Essentials.Permissions.LocationWhenInUse);
                case Permission.Camera:
                    return typeof(Essentials.Permissions.Camera);
                case Permission.Storage:
                    return typeof(Essentials.Permissions.StorageWrite);
                case Permission.Photos:
                    return typeof(Essentials.Permissions.Photos);
                default:
                    // Plugin.Permissions answers for every value of its Permission enum, but this
                    // stub maps only location, camera, storage and photos. Any other permission,
                    // LocationAlways included, throws NotSupportedException from the check, the
                    // request and the rationale call alike.
                    throw new NotSupportedException("Permission " + permission + " is not known on this phone");
            }
        }

        private static PermissionStatus Map(Essentials.PermissionStatus status)
        {
            return (PermissionStatus)Enum.Parse(typeof(PermissionStatus), status.ToString());
        }

        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
        {
            return Task.FromResult(Map(Essentials.Permissions.GetStatus(Key(permission))));
        }

        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            var result = new Dictionary<Permission, PermissionStatus>();
            foreach (var permission in permissions)
            {
                var key = Key(permission);
                if (Essentials.Permissions.GetStatus(key) != Essentials.PermissionStatus.Granted)
                {
                    Essentials.Permissions.SetStatus(key, Essentials.Permissions.PromptAnswer);
                }

                result[permission] = Map(Essentials.Permissions.GetStatus(key));
            }

            return Task.FromResult(result);
        }

        /// <summary>As on Android: true once the person has refused the permission.</summary>
        public Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission)
        {
            return Task.FromResult(Essentials.Permissions.GetStatus(Key(permission)) == Essentials.PermissionStatus.Denied);
        }

        /// <summary>The settings app is not on this phone; nothing opens.</summary>
        public bool OpenAppSettings()
        {
            return false;
        }
    }
}
