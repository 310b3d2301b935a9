using Xamarin.Forms;

namespace RENLAVO.Xam.BaseUI.CustomContentPages
{
    /// <summary>
    /// The base of the app's content pages.
    /// </summary>
    public class BaseContentPage : ContentPage
    {
    }
}
