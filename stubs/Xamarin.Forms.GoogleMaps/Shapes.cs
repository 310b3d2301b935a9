// Stand-in for Xamarin.Forms.GoogleMaps: circles drawn on the map, distances and map styles.
// Drawing them is the renderer's part; the map keeps what the app sets.

namespace Xamarin.Forms.GoogleMaps
{
    public enum MapType { Street }

    /// <summary>A length on the map, kept in metres.</summary>
    public struct Distance
    {
        private Distance(double meters)
        {
            Meters = meters;
        }

        public double Meters { get; }

        public static Distance FromMeters(double meters) => new Distance(meters);
    }

    public sealed class Circle
    {
        public Position Center { get; set; }
        public Distance Radius { get; set; }
        public Color FillColor { get; set; }
        public Color StrokeColor { get; set; }
        public bool IsClickable { get; set; }

        /// <summary>The app's own object carried by the circle.</summary>
        public object Tag { get; set; }
    }

    /// <summary>A map style: Google's JSON list of style rules.</summary>
    public sealed class MapStyle
    {
        private MapStyle(string json)
        {
            JsonStyle = json;
        }

        public string JsonStyle { get; }

        public static MapStyle FromJson(string json) => new MapStyle(json);
    }
}
