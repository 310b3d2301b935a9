/*
 * Code-behind for a Xamarin.Forms list cell whose layout comes from its build-time-compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchGeoAreaCell : ViewCell
    {
        public SearchGeoAreaCell()
        {
            // Builds the cell's views from the XAML; named elements exist only after this.
            InitializeComponent();
        }
    }
}
