using System;
using RENLAVO.Xam.BaseUI.BaseModal;
using RENLAVO.Xam.BaseUI.Extension;
using de.bravavex.vellania.dd.BaseComponents;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RENLAVO.Xam.BaseUI.WebViewPopup
{
    /// <summary>
    /// A popup showing one web page, given either as HTML or as the URL to load, with a close
    /// button on the right of the title bar.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebViewPopupPage : BaseModalPage
    {
        /// <summary>
        /// The HTML is shown when given, else the page at the URL. With neither there is nothing
        /// to show: an InvalidOperationException tells the caller the text is not available.
        /// </summary>
        public WebViewPopupPage(string title, string html, string url)
        {
            InitializeComponent();

            if (html == null && string.IsNullOrEmpty(url))
            {
                throw new InvalidOperationException("Neither HTML nor a URL to show");
            }

            SetTitleBarContents(ModalType.TitleWithRightCloseButton, title);
            ContentWebView.Source = html != null
                ? new HtmlWebViewSource { Html = html }
                : (WebViewSource)new UrlWebViewSource { Url = url };
        }

        protected override async void OnRightButtonTap(object sender, EventArgs args)
        {
            base.OnRightButtonTap(sender, args);
            try
            {
                await Navigation.PopPopupAsync(true);
            }
            catch (Exception e)
            {
                Logger.Error($"Exception while popping WebViewPopupPage: {e.Message}", e);
            }
        }
    }
}
