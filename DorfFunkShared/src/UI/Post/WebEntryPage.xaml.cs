/*
 * Modal page that builds its layout from compiled XAML, then sets a title bar with a left
 * back-button image and the title "Website".
 */
using RENLAVO.Xam.BaseUI.BaseModal;
using Xamarin.Forms.Xaml;

namespace DorfFunkShared.UI.Post
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebEntryPage : BaseModalPage
    {
        public WebEntryPage()
        {
            InitializeComponent();
            // Called after InitializeComponent, so the page's XAML content already exists when the
            // title bar is set.
            SetTitleBarContents(ModalType.TitleWithLeftBackButtonImage, "Website");
        }
    }
}
