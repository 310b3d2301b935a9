using Xamarin.Forms;

namespace DorfFunkShared.Shared.UI.PagedPersonList
{
    /// <summary>
    /// A row of PagedPersonListPage, bound to a PagedPersonViewModel.
    /// </summary>
    public partial class PersonListEntry : ContentView
    {
        public PersonListEntry()
        {
            InitializeComponent();
        }
    }
}
