/*
 * TableView subclass that adds nothing; it only gives the type its own name.
 */
using Xamarin.Forms;

namespace de.bravavex.vellania.dd.SharedUI.Renderer
{
    public class CustomTableView: TableView
    { 
    }
}
