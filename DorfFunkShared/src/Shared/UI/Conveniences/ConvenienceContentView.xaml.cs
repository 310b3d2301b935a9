/*
 * Code-behind for a Xamarin.Forms content view whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorfFunkShared.Shared.UI.Conveniences {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConvenienceContentView : ContentView {
        public ConvenienceContentView() {
            // Builds the XAML-declared controls; without this call the view stays empty.
            this.InitializeComponent();
        }
    }
}
