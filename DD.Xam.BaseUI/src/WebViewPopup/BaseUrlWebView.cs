/*
 * A WebView subclass that adds no members of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RENLAVO.Xam.BaseUI.WebViewPopup
{
  public class BaseUrlWebView : WebView
  {
  }
}
