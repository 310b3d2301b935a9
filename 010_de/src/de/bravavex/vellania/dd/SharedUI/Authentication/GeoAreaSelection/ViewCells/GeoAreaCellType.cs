using de.bravavex.vellania.dd.BaseUI.Control;
using de.bravavex.vellania.dd.BaseUI.Controls;
using Xamarin.Forms;
using IO.Swagger.Model;
using de.bravavex.vellania.dd.BaseUI.Util.Visualisation;


namespace de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection.ViewCells
{
    /// <summary>
    /// Tells the search cell apart from a regular geo area cell.
    /// </summary>
    public enum GeoAreaCellType
    {
        SearchCell, GeoAreaCell
    }
}
