using RENLAVO.PlatformComponents.Service.Legal;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using Xamarin.Forms;

namespace SharedUI.More.Legal
{
    /// <summary>
    /// One of the platform's legal texts, opened from the "More" table: its stored HTML, or the
    /// page at its URL when it has none (as the legal text popups show them).
    /// </summary>
    public class LegalContentPage : BaseContentPage
    {
        public LegalContentPage(string legalTextId, string title)
        {
            Title = title;
            var text = new LegalTextViewModel(LegalService.Instance.GetLegalTextById(legalTextId));
            Content = new WebView
            {
                Source = text.Html != null
                    ? new HtmlWebViewSource { Html = text.Html }
                    : (WebViewSource)new UrlWebViewSource { Url = text.Url }
            };
        }
    }
}
