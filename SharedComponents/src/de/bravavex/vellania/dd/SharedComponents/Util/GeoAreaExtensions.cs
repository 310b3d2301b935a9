/*
 * Converts a client geo area to the exchange model, and checks whether an area is selected by
 * looking up its id in the stored list of selected geo area ids.
 */
using System;
using System.Linq;
using RENLAVO.PlatformComponents.Service.GeoArea;
using RENLAVO.PlatformComponents.Service.GeoArea.Exchange.Model;
using RENLAVO.PlatformComponents.Settings;
using IO.Swagger.Model;
using Xamarin.Essentials;

namespace de.bravavex.vellania.dd.SharedComponents.Util
{
    /// <summary>
    /// Collection of methods to ease work with GeoAreas and IGeoPoints.
    /// </summary>
    public static class GeoAreaExtensions
    {
        public static bool IsSelected(this ClientGeoAreaExchangeModel currentGeoArea)
        {
            // A null id list means nothing is selected, so the method returns false instead of
            // throwing.
            return PlatformComponentsSettings.SelectedGeoAreaIds?.Contains(currentGeoArea.Id) ?? false;
        }

        public static ClientGeoAreaExchangeModel ToClientGeoAreaExchangeModel(this ClientGeoArea geoArea)
        {
            if (geoArea == null)
                return null;

            // Only center, area type, id, leaf flag and name are copied; every other constructor
            // argument is null. A missing center gives a GPSLocation with null coordinates, not a
            // null location.
            return new ClientGeoAreaExchangeModel(
                new GPSLocation(geoArea.Center?.Latitude, geoArea.Center?.Longitude),
                null,
                null,
                (int?)null,
                geoArea.GeoAreaTypeEnumValue,
                null,
                geoArea.Id,
                geoArea.IsLeaf,
                null,
                geoArea.Name,
                null);
        }
    }
}
