/*
 * Code-behind for a XAML cell whose constructor only loads its markup through InitializeComponent.
 */
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;

namespace SharedUI.More.DeveloperView
{
    public partial class InformationCell
    {
        public InformationCell()
        {
            InitializeComponent();
        }
    }
}
