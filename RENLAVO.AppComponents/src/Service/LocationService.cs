/*
 * Gets the device's position and distances between positions in kilometres, using
 * Xamarin.Essentials geolocation and Plugin.Permissions. LoadCurrentPositionAsync checks the
 * location permission and requests it if needed before asking for a high-accuracy fix.
 * TryLoadCurrentPositionAsync only checks the permission as it stands. Both go through
 * GetCurrentPositionAsync, which stores each successful fix in LastKnownLocation, and both return
 * null on failure instead of throwing. When permission stays refused, a dialog can send the user
 * to the app settings, but the permission methods still report false.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using de.bravavex.vellania.dd.BaseComponents;

using Xamarin.Essentials;

using Permissions = Plugin.Permissions;

namespace RENLAVO.AppComponents.Service
{
	public static class LocationService
	{
		/// <summary>
		/// Creates a new high-accuracy request on each access; nothing is cached.
		/// </summary>
		static GeolocationRequest Locator
		{
			get
			{
				return new GeolocationRequest(GeolocationAccuracy.High);
			}
		}

		/// <summary>
		/// Returns 0 both when no position can be obtained and when the two points coincide, so the
		/// value alone does not tell these cases apart. It may prompt for permission through
		/// LoadCurrentPositionAsync.
		/// </summary>
		public static async Task<double> CurrentDistanceToAsync(Location pos)
		{
			var curPos = await LoadCurrentPositionAsync().ConfigureAwait(true);
			if (curPos == null)
			{
				return 0;
			}
			return GetDistance(curPos, pos);
		}


		/// <summary>
		/// A null on either side yields 0 instead of an exception.
		/// </summary>
		public static double GetDistance(Location coordinateA, Location coordinateB)
		{
			if (coordinateA == null || coordinateB == null)
			{
				return 0;
			}
			return Location.CalculateDistance(coordinateA,coordinateB, DistanceUnits.Kilometers);
		}

		public static async Task<Location> LoadCurrentPositionAsync()
		{
			try
			{
				// Permission is resolved first and may show the system prompt or the settings
				// dialog. A false result makes GetCurrentPositionAsync return null without
				// querying the location.
				return await GetCurrentPositionAsync(await CheckAndRequestLocationPermissionAsync().ConfigureAwait(true)).ConfigureAwait(true);
			}
			catch (System.Exception ex)
			{
				// Any exception from permission handling or the location query is logged and
				// turned into null, so callers only need to check for null.
				Logger.Error("Unable to get location, may need to increase timeout: " + ex, ex);
				return null;
			}
		}

		public static async Task<Location> TryLoadCurrentPositionAsync()
		{
			try
			{
				// Unlike LoadCurrentPositionAsync, this never prompts the user. Without an already
				// granted permission it returns null.
				return await GetCurrentPositionAsync(await HasLocationPermissionAsync().ConfigureAwait(true)).ConfigureAwait(true);
			}
			catch (System.Exception ex)
			{
				Logger.Error("Unable to get location, may need to increase timeout: " + ex, ex);
				return null;
			}
		}

		/// <summary>
		/// This is the shared last step of both load methods. A successful fix also updates
		/// LastKnownLocation. A refused permission or a null result leaves it unchanged and returns
		/// null.
		/// </summary>
		static async Task<Location> GetCurrentPositionAsync(bool hasPermission)
		{
			if (!hasPermission)
			{
				Logger.Error("Unable to get location, permission denied");
				return null;
			}

			var position = await Geolocation.GetLocationAsync(Locator).ConfigureAwait(true);


			if (position == null)
			{
				Logger.Error("Unable to get location, position null");
				return null;
			}

			LastKnownLocation = position;

			return position;
		}
		/// <summary>
		/// Checks the permissions for the given permission.
		/// Returns false, if the permission was denied.
		/// </summary>
		/// <returns>true, if permissions was granted.</returns>
		/// <param name="permission">Permission.</param>
		[System.Obsolete("Use CheckAndRequestLocationPermission() instead")]
		public static async Task<bool> CheckPermissionsAsync(Permissions.Abstractions.Permission permission)
		{
			try
			{
				Permissions.Abstractions.PermissionStatus status =
					await Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(permission).ConfigureAwait(true);
				// On iOS a denied status skips the request and goes straight to the settings
				// dialog, whose result is always false.
				if (status == Permissions.Abstractions.PermissionStatus.Denied)
				{
					if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
					{
						return await AskForLocationPermissionAsync().ConfigureAwait(true);
					}
				}
				// Any other status that is not granted leads to a request. If the result has no
				// entry for the permission, the method falls through to true.
				if (status != Permissions.Abstractions.PermissionStatus.Granted) {

					Dictionary<Permissions.Abstractions.Permission, Permissions.Abstractions.PermissionStatus> result = await Permissions.CrossPermissions.Current.RequestPermissionsAsync(new[] { permission }).ConfigureAwait(true);
					//Best practice to always check that the key exists
					if (result.ContainsKey(permission))
					{
						if (result[permission] != Permissions.Abstractions.PermissionStatus.Granted)
							return await AskForLocationPermissionAsync().ConfigureAwait(true);
					}
				}
				return true;
			}
			catch (System.Exception exc)
			{
				Logger.Error("[LocationService.CheckPermissions] " + exc.Message,exc);
				return false;
			}
			
		}

		/// <summary>
		/// Follows the same flow as CheckPermissionsAsync, fixed to the Location permission. It
		/// returns true when the permission is granted or when the request result lacks a Location
		/// entry. It returns false when the permission is refused, after offering settings, or when
		/// the check throws.
		/// </summary>
		public static async Task<bool> CheckAndRequestLocationPermissionAsync()
		{
			try
			{
				Permissions.Abstractions.PermissionStatus status =
					await Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Permissions.Abstractions.Permission.Location).ConfigureAwait(true);
				if (status == Permissions.Abstractions.PermissionStatus.Denied)
				{
					if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
					{
						return await AskForLocationPermissionAsync().ConfigureAwait(true);
					}
				}
				if (status != Permissions.Abstractions.PermissionStatus.Granted)
				{

					Dictionary<Permissions.Abstractions.Permission, Permissions.Abstractions.PermissionStatus> result = await Permissions.CrossPermissions.Current.RequestPermissionsAsync(new[] { Permissions.Abstractions.Permission.Location }).ConfigureAwait(true);
					//Best practice to always check that the key exists
					if (result.ContainsKey(Permissions.Abstractions.Permission.Location))
					{
						if (result[Permissions.Abstractions.Permission.Location] != Permissions.Abstractions.PermissionStatus.Granted)
							return await AskForLocationPermissionAsync().ConfigureAwait(true);
					}
				}
				return true;
			}
			catch (System.Exception exc)
			{
				Logger.Error("[LocationService.CheckAndRequestLocationPermission] " + exc.Message,exc);
				return false;
			}

		}

		/// <summary>
		/// Only reads the status and never prompts. Exceptions reach the caller, which in
		/// TryLoadCurrentPositionAsync catches them.
		/// </summary>
		public static async Task<bool> HasLocationPermissionAsync()
		{			
			var status = await Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Permissions.Abstractions.Permission.Location).ConfigureAwait(true);
			return status == Permissions.Abstractions.PermissionStatus.Granted;
		}

		/// <summary>
		/// Shows a German alert offering to open the app settings. Every path returns false, even
		/// when the user opens settings, so callers treat the permission as still missing.
		/// </summary>
		static async Task<bool> AskForLocationPermissionAsync()
		{
			string title = "Standortzugriff erlauben";
			string message = "Für eine optimale Nutzung ist der Zugriff auf deinen Standort erforderlich. Bitte öffne die Einstellungen und erlaube den Zugriff auf deinen Standort für diese App";
			string positive = "Einstellungen";
			string neutral = "Später";

			// The null-conditional chain yields null when there is no current application or main
			// page, and then no dialog is shown.
			var showOpenSettingsTask = Xamarin.Forms.Application.Current?.MainPage?.DisplayAlert(title, message, positive, neutral);
			if (showOpenSettingsTask == null)
			{
				return false;
			}
			if (await showOpenSettingsTask)
			{
				Permissions.CrossPermissions.Current.OpenAppSettings();
			}
			return false;
		}

		public static Location LastKnownLocation { get; set; }
		/// <summary>
		/// Unlike GetCurrentPositionAsync, this assigns the result even when it is null, so a
		/// failed refresh clears the previously known location.
		/// </summary>
		public static async Task RefreshLocationAsync()
		{
			LastKnownLocation = await LoadCurrentPositionAsync().ConfigureAwait(true);
		}
	}	
}
