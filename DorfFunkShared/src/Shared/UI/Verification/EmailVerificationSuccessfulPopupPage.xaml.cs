/*
 * Shows a modal confirming a successful email verification. OkButtonClicked and the title bar's
 * right-button tap both close it through CloseAsync, which pops the popup.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RENLAVO.Xam.BaseUI.BaseModal;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.Xam.BaseUI.Extension;

namespace DorfFunkShared.Shared.UI.Verification
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmailVerificationSuccessfulPopupPage : BaseModalPage
    {
        
        public EmailVerificationSuccessfulPopupPage()
        {
            InitializeComponent();
            // Uses an empty title and puts the close label on the right text button, which
            // OnRightButtonTap handles.
            SetTitleBarContents(ModalType.TitleWithRightTextButton, "", "Schließen");
        }

        private async void OkButtonClicked(object sender, EventArgs e)
        {
            await CloseAsync().ConfigureAwait(true);
        }

        protected override async void OnRightButtonTap(object sender, EventArgs args)
        {
            await CloseAsync().ConfigureAwait(true);
        }
        
        private async Task CloseAsync()
        {
            try
            {
                // ConfigureAwait(true) resumes on the captured UI context after the popup is
                // popped.
                await RENLAVO.Xam.BaseUI.Extension.NavigationExtension.PopPopupAsync(Navigation, true).ConfigureAwait(true);
            }
            catch (Exception e)
            {
                // The error is logged and not rethrown, so it cannot escape the async void
                // handlers that call this method.
                Logger.Error(e.Message, e);
            }
        }
    }
}
