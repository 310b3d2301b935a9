// Stand-in for Xamarin.CommunityToolkit: the toolkit's XAML namespace, which names the namespaces
// of the stand-in's views and converters, and its initializer.
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.UI.Views")]
[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.Converters")]

namespace Xamarin.CommunityToolkit.Helpers
{
    public static class XCT
    {
        /// <summary>
        /// The toolkit's start: the stand-in's views are plain Xamarin.Forms views, so there is no
        /// platform renderer to register.
        /// </summary>
        public static void Init()
        {
        }
    }
}
