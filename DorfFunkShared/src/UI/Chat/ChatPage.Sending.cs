/*
 * Sends the chat text typed in the page's editor and keeps the send button's enabled state in step
 * with it. A send click runs debounced under the key "SendChatMessage": verification is checked
 * first, blank text stops there, then send is disabled, SendMessageAsync is awaited and the editor
 * is cleared on the main thread. Both error handlers show the same alert and reset IsSendEnabled
 * from CanSend of the current editor text.
 */
namespace DorfFunkShared.UI.Chat
{
    using System;
    using System.Threading.Tasks;
    using de.bravavex.vellania.dd.BaseComponents;
    using RENLAVO.PlatformComponents.Service.Base;
    using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
    using RENLAVO.Xam.BaseUI.CustomContentPages;
    using DorfFunkShared.Shared.Service;
    using DorfFunkShared.Util;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public sealed partial class ChatPage : KeyboardAwareContentPage
    {
        private void SendMessageButtonClicked(object sender, EventArgs e)
        {
            Logger.Debug("Send ChatMessageButton clicked");

            Debouncer.Debounce("SendChatMessage", async () =>
            {
                // A failed verification check returns before anything is read or disabled, so the
                // button keeps its state.
                if (!await ContentCreationRestrictionService.Instance.CheckVerificationAsync(Navigation).ConfigureAwait(true))
                {
                    return;
                }

                string text = Editor.Text;

                // Whitespace-only text such as "  " also returns here, before the button is
                // disabled.
                if (string.IsNullOrWhiteSpace(text))
                {
                    return;
                }

                // disable send button
                Device.BeginInvokeOnMainThread(() => _viewModel.IsSendEnabled = false);

                // With ConfigureAwait(false) the rest may run off the UI thread, which is why the
                // editor reset below is marshalled with BeginInvokeOnMainThread.
                await SendMessageAsync(text).ConfigureAwait(false);

                // on success
                Device.BeginInvokeOnMainThread(() =>
                {
                    Editor.Text = "";
                    // The editor is now empty, so send stays off until new text arrives.
                    _viewModel.IsSendEnabled = false;
                });
            }, TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// The add button beside the editor, enabled under the ChatImages feature. A chat message
        /// carries text only (IChatService sends no image), so there is nothing to add to it.
        /// </summary>
        private void AddImageTapped(object sender, EventArgs e)
        {
            Logger.Debug("Add image tapped");
        }

        private void HandleError(ErrorResponse resp)
        {
            Device.BeginInvokeOnMainThread(async () => await DisplayAlert("Fehler", "Nachricht konnte nicht gesendet werden", ActionOk));
            _viewModel.IsSendEnabled = CanSend(Editor.Text);
        }

        private void OnChatServiceError(object sender, ErrorEventArgs e)
        {
            // Only failures of the SendMessage activity raise the alert; other activity errors are
            // ignored here.
            if (e.ActivityType == ActivityType.SendMessage)
            {
                Device.BeginInvokeOnMainThread(async () => await DisplayAlert("Fehler", "Nachricht konnte nicht gesendet werden", ActionOk));
                _viewModel.IsSendEnabled = CanSend(Editor.Text);
            }
        }

        private async void OnChatEditorFocused(object sender, FocusEventArgs e)
        {
            await Debouncer.DebounceAsync("OnChatEditorFocused", async () =>
              {
                  if (!await ContentCreationRestrictionService.Instance.CheckVerificationAsync(Navigation).ConfigureAwait(true))
                  {
                      // Drops focus so the user cannot type into the editor while unverified.
                      e.VisualElement.Unfocus();
                  }
              }, TimeSpan.FromSeconds(1)).ConfigureAwait(true);
        }
    }
}
