// Stand-in for Xamarin.Forms.GoogleMaps: whether the map shows the device's own position.
namespace Xamarin.Forms.GoogleMaps
{
    public partial class Map
    {
        public bool MyLocationEnabled { get; set; }
    }
}
