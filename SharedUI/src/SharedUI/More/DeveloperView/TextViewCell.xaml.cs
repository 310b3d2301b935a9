/*
 * Code-behind for a compiled XAML cell that shows the text passed to its constructor in CellLabel.
 */
using Xamarin.Forms.Xaml;

namespace SharedUI.More.DeveloperView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TextViewCell
    {
        public TextViewCell(string text)
        {
            InitializeComponent();
            CellLabel.Text = text;
        }
    }
}
