/*
 * Builds a Xamarin.Forms table cell from compiled XAML and binds it to the given view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace de.bravavex.vellania.dd.SharedUI.More.Notifications
{

	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationSettingsTableViewCell : ViewCell
	{

        public NotificationSettingsTableViewCell(NotificationSettingsTableViewCellModel viewModel)
        {
            InitializeComponent();

            // Bindings declared in the cell's XAML read their values from this model.
            BindingContext = viewModel;
        }
	}
}
