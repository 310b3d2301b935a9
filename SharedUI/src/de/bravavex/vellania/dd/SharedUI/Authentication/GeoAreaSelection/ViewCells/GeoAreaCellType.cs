/*
 * Tells a search cell apart from a geo area cell.
 */
using Xamarin.Forms;
using IO.Swagger.Model;


namespace de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection.ViewCells
{
    public enum GeoAreaCellType
    {
        SearchCell, GeoAreaCell
    }
}
