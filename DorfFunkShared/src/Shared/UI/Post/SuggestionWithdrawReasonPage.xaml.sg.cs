/*
 * Collects a reason for withdrawing a suggestion in a modal page and queues a withdraw request
 * with the suggestion id given at construction and the editor text. Editing the text toggles the
 * send button. The left button only closes the popup. The right button queues the request off the
 * UI thread, then closes the popup and shows a thank-you alert on the main thread. A
 * DDRequestException is logged and shown as a generic error alert.
 */
using System;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using RENLAVO.Xam.BaseUI.BaseModal;
using RENLAVO.Xam.BaseUI.Extension;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Shared.Util;
using IO.Swagger.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorfFunkShared.Shared.UI.Post {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SuggestionWithdrawReasonPage : BaseModalPage {
        /// <summary>
        /// Set once in the constructor and read when the request is built.
        /// </summary>
        string suggestionId;
        
        public SuggestionWithdrawReasonPage(string suggestionId)
        {
            this.InitializeComponent ();
            this.suggestionId = suggestionId;
            
            SetTitleBarContents(ModalType.TitleWithBothButtons, "Grund", "Senden", "Abbrechen");
            // Send starts disabled because the editor is empty on open; EditorView_OnTextChanged
            // enables it once the text has non-whitespace content, e.g. "  " keeps it off and "x"
            // turns it on.
            SetTitleBarButtonState(true, false);
        }
        
        void EditorView_OnTextChanged(object sender, EventArgs e)
        {
            if (String.IsNullOrWhiteSpace(EditorView.Editor.Text))
            {
                SetTitleBarButtonState(true, false);
            }
            else
            {
                SetTitleBarButtonState(true, true);
            }
        }

        protected async override void OnLeftButtonTap(object sender, EventArgs e)
        {
            base.OnLeftButtonTap(sender, e);
            await PopAsync();
        }

        private async Task PopAsync()
        {
            try
            {
                // Pops only when the popup stack is non-empty. Any exception is logged as a
                // warning and swallowed, so the calling tap handler still finishes.
                if (Navigation.PopupStack().Count > 0)
                {
                    await Navigation.PopPopupAsync();
                }
            }
            catch (Exception ex)
            {
                Logger.Warn("[SuggestionWithdrawReasonPage] Exception while poping popup: " + ex.Message, ex);
            }
        }
        
        protected async override void OnRightButtonTap(object sender, EventArgs e)
        {
            base.OnRightButtonTap(sender, e);
            // The send work is passed to Debouncer under a fixed key with a one-second interval.
            Debouncer.DebounceAsync("SendSuggestionDeleteRequest", async () =>
            {
                // Task.Run moves the queueing off the UI thread, so every UI step below is posted
                // back with BeginInvokeOnMainThread.
                await Task.Run(async () =>
                {
                    try
                    {
                        await EventQueue.Instance.QueueEventAsync(new ClientSuggestionWithdrawRequest
                        {
                            SuggestionId = suggestionId,
                            Reason = EditorView.Editor.Text
                        });
                        Device.BeginInvokeOnMainThread(async () => { await PopAsync(); });
                        
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await DisplayAlert("Vielen Dank für Deine Hilfe!", "Dein Funk ist nun für andere Funker*innen nicht mehr sichtbar.", "Alles klar");
                        });
                    }
                    catch (DDRequestException ex)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            HandleError(ex.Error);
                        });
                    }
                });
            }, TimeSpan.FromSeconds(1));
        }
        
        private void HandleError(ErrorResponse error)
        {
            ServiceLogger.Error(error, "HandleError");

            // This branch returns early, so the default log line below is written only for other
            // error types; the user sees the same alert either way.
            if (error.type == "Unknown Error")
            {
                DisplayAlert("Fehler",
                    "Leider ist hier irgendetwas schiefgegangen. Versuche es bitte später noch einmal.",
                    "Alles klar!");
                
                return;
            }

            Logger.Error("[CreateOrEditPostPage] Default Error handling");
            DisplayAlert("Fehler", "Leider ist hier irgendetwas schiefgegangen. Versuche es bitte später noch einmal.", "Alles klar!");
        }
    }
}
