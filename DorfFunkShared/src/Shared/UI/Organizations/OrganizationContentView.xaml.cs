/*
 * Code-behind for a Xamarin.Forms content view whose layout is defined and compiled from XAML.
 */
namespace DorfFunkShared.Shared.UI.Organizations
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrganizationContentView : ContentView
	{
		public OrganizationContentView()
		{
			// Builds the XAML-defined elements, so they exist only after this call.
			InitializeComponent();
		}
	}
}
