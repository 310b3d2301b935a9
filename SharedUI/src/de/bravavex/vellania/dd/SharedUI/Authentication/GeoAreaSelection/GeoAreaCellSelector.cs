/*
 * Chooses which of two Xamarin.Forms cell templates renders each geo area list item, based on the
 * item's cell type.
 */
using de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection.ViewCells;
using Xamarin.Forms;

namespace de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection
{
    public class GeoAreaCellSelector: DataTemplateSelector
    {
        public DataTemplate GeoAreaCell { get; set; }
        public DataTemplate SearchGeoAreaCell { get; set; }

        protected override Xamarin.Forms.DataTemplate OnSelectTemplate(object item, Xamarin.Forms.BindableObject container)
        {
            // Items must be GeoAreaCellViewModel instances; every cell type except GeoAreaCell
            // gets the search template.
            return ((GeoAreaCellViewModel)item).CellType.Equals(GeoAreaCellType.GeoAreaCell)
                ? GeoAreaCell
                : SearchGeoAreaCell
                ;
        }
    }
}
