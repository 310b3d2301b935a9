/*
 * Creates a table view cell from compiled XAML and sets its binding context to a model holding the
 * given name and active flag.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace de.bravavex.vellania.dd.SharedUI.More.DeveloperView.Features
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeatureTableViewCell : ViewCell
    {
        public FeatureTableViewCell(string name, bool active)
        {
            InitializeComponent();

            // Each cell gets its own model, filled once from the constructor arguments.
            BindingContext = new FeatureTableViewCellModel
            {
                Name = name,
                Active = active
            };
        }
    }
}
