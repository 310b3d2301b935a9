/*
 * ListView subclass that adds nothing beyond its own type name.
 */
using Xamarin.Forms;

namespace de.bravavex.vellania.dd.SharedUI.Renderer
{
    public class FixListView: ListView
    {
    }
}
