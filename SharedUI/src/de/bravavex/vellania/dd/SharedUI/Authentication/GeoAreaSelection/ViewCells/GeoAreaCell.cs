/*
 * A Xamarin.Forms list cell whose content is defined in XAML that is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GeoAreaCell : ViewCell
    {
        public GeoAreaCell()
        {
            // Builds the cell's views from its XAML, so it must run before they are used.
            InitializeComponent();
        }
    }
}
