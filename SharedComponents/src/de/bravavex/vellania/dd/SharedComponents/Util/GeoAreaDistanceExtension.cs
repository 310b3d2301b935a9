/*
 * Computes the distance between the centers of two geo areas through LocationService.GetDistance,
 * with one overload for each pairing of the client and exchange model types. All three overloads
 * use the same guard and return 0 when either center is missing or not a valid location.
 */
using RENLAVO.AppComponents.Service;
using RENLAVO.PlatformComponents.Service.GeoArea.Exchange.Model;
using IO.Swagger.Model;
using Xamarin.Essentials;


namespace de.bravavex.vellania.dd.SharedComponents.Util
{
    public static class GeoAreaDistanceExtension
    {
        public static double CalculateDistanceGeoArea(this ClientGeoArea currentGeoArea,
            ClientGeoArea geoArea)
        {
            // The == true comparisons treat a null center as invalid, and after this check
            // Latitude and Longitude are read with .Value. Because the fallback is 0, an invalid
            // pair gives the same result as two areas sharing a center.
            if (geoArea != null && geoArea.Center?.IsValidLocation == true && currentGeoArea.Center?.IsValidLocation == true)
            {
                return LocationService.GetDistance(new Location(currentGeoArea.Center.Latitude.Value, currentGeoArea.Center.Longitude.Value),
                    new Location(geoArea.Center.Latitude.Value, geoArea.Center.Longitude.Value));
            }

            return 0;
        }

        public static double CalculateDistanceGeoArea(this ClientGeoAreaExchangeModel currentGeoArea,
            ClientGeoArea geoArea)
        {
            // This guard matches the first overload; only the receiver's type differs.
            if (geoArea != null && geoArea.Center?.IsValidLocation == true && currentGeoArea.Center?.IsValidLocation == true)
            {
                return LocationService.GetDistance(new Location(currentGeoArea.Center.Latitude.Value, currentGeoArea.Center.Longitude.Value),
                    new Location(geoArea.Center.Latitude.Value, geoArea.Center.Longitude.Value));
            }

            return 0;
        }
        
        public static double CalculateDistanceGeoArea(this ClientGeoAreaExchangeModel currentGeoArea,
            ClientGeoAreaExchangeModel geoArea)
        {
            // Both sides are exchange models here, and the same zero fallback applies.
            if (geoArea != null && geoArea.Center?.IsValidLocation == true && currentGeoArea.Center?.IsValidLocation == true)
            {
                return LocationService.GetDistance(new Location(currentGeoArea.Center.Latitude.Value, currentGeoArea.Center.Longitude.Value),
                    new Location(geoArea.Center.Latitude.Value, geoArea.Center.Longitude.Value));
            }

            return 0;
        }
    }
}
