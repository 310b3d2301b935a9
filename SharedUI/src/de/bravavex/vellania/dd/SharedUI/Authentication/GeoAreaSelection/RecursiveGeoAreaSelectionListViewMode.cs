/*
 * Names the two display modes, search and list, of the recursive geo area selection list.
 */
using Xamarin.Forms;
using de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection.ViewCells;
using IO.Swagger.Model;

namespace de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection
{
    public enum RecursiveGeoAreaSelectionListViewMode
    {
        SearchMode, ListMode
    }
}
