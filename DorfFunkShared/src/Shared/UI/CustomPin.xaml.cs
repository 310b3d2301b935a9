/*
 * A XAML-defined pin view that shows a fixed location icon and exposes its constructor text
 * through the Display property.
 */
using Xamarin.Forms.Xaml;

namespace DorfFunkShared.Shared.UI
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomPin
    {
        private string _display;
        public string Display => _display;

        public CustomPin(string display)
        {
            // Must run before the image line, because it builds the XAML elements, including the
            // one named image.
            InitializeComponent();
            _display = display;
            image.Source = "ic_location_pin";
            // Any XAML binding path such as Display now resolves against this pin.
            BindingContext = this;
        }
    }
}
