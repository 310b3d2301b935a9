using Xamarin.Forms;
using de.bravavex.vellania.dd.BaseUI.Controls;
using de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection.ViewCells;
using IO.Swagger.Model;
using de.bravavex.vellania.dd.BaseUI.Util.Visualisation;

namespace de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection
{
    /// <summary>
    /// The two modes of the recursive geo area selection list.
    /// </summary>
    public enum RecursiveGeoAreaSelectionListViewMode
    {
        SearchMode, ListMode
    }
}
