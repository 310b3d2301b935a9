/*
 * Xamarin.Forms cell whose visual content is declared in paired XAML.
 */
using Xamarin.Forms;

namespace DorfFunkShared.Shared.UI.Groups.GroupList.GroupListCell
{
    public partial class GroupListCell : ViewCell
    {
        public GroupListCell ()
        {
            // Must run first; it builds the XAML-declared view for this cell.
            InitializeComponent ();
        }
    }
}
