// DateSelectionPage.cs declares the page's named views and DateSelectionPage.xaml.cs looks them up
// (__InitComponentRuntime), so its XAML carries no x:Class; this names the XAML it loads.
[assembly: Xamarin.Forms.Xaml.XamlResourceId("DorfFunkShared.src.UI.Post.DateSelectionPage.xaml", "src/UI/Post/DateSelectionPage.xaml", typeof(DorfFunkShared.UI.Post.DateSelectionPage))]

namespace DorfFunkShared.UI.Post
{
    public partial class DateSelectionPage
    {
        private void InitializeComponent()
        {
            __InitComponentRuntime();
        }
    }
}
