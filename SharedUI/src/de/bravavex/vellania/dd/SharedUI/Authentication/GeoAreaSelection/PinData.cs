/*
 * Plain data holder for one map pin, pairing a map position and label with an entity id plus
 * selection and distance state.
 */
using Xamarin.Forms.GoogleMaps;

namespace de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection
{
    public class PinData
    {
        public Position Postion { get; set; }
        public string PinLabel { get; set; }
        public string EntityId { get; set; }
        public bool IsSelected { get; set; }
        public double Distance { get; set; }
        public bool IsSelectable { get; set; }
    }
}
