using System;

using Xamarin.Essentials;

namespace RENLAVO.AppComponents.Service {
	public static class LocationTypeExtensions
	{
		/// <summary>
		/// Degrees to radians, so 180 becomes π.
		/// </summary>
		public static double ToRadian(this double val)
		{
			return (Math.PI / 180) * val;
		}

		/// <summary>
		/// Converts the val in rad to degrees.
		/// </summary>
		/// <returns>The in degrees.</returns>
		/// <param name="val">Vat.</param>
		public static double ToDegrees(this double val)
		{
			// Inverse of ToRadian, so π becomes 180.
			return val / (Math.PI / 180);
		}

		/// <summary>
		/// Calculates the distance to position (seen from this position)
		/// </summary>
		/// <param name="thisPosition">This position.</param>
		/// <param name="position">Position.</param>
		/// <returns>The distance in kilometers.</returns>
		public static double GetDistanceTo(this Location thisPosition, Location position)
		{
			// A null on either side gives 0, the same as LocationService.GetDistance.
			return LocationService.GetDistance(thisPosition, position);
		}

	}
}
