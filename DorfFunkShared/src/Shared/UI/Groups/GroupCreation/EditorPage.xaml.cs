/*
 * A modal popup page for editing a single text value, with an optional character limit. The caller
 * builds it with a title, placeholder and starting text, then sets SaveAction. When the right
 * title-bar button is tapped, Save copies the editor's text into Text and then invokes SaveAction,
 * so the callback can read Text. Both title-bar buttons close the popup, but only the right one
 * stores the text.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using RENLAVO.Xam.BaseUI.BaseModal;
using RENLAVO.Xam.BaseUI.Extension;
using de.bravavex.vellania.dd.BaseComponents;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorfFunkShared.Shared.UI.Groups.GroupCreation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditorPage : BaseModalPage
    {
        public Action SaveAction { get; set; }
        public string Text { get; private set; }
        public bool IsNullable { get; private set; }

        public EditorPage(string title, string placeholder, string text = null, int maxLength = 0,
            bool isNullable = false)
        {
            InitializeComponent();

            SetTitleBarContents(ModalType.TitleWithBothButtons, title, "Fertig", "Abbrechen");
            // The second flag is true when starting text was given or an empty value is allowed;
            // UpdateTextCounter recomputes it from the current text.
            SetTitleBarButtonState(true, text != null || isNullable);
            EditorView.Placeholder = placeholder;
            EditorView.Editor.Text = text;
            IsNullable = isNullable;

            // A maxLength of 0 means no limit, so the counter is hidden. With maxLength 50 and
            // text "Hallo", the counter shows "5 / 50".
            if (maxLength != 0)
            {
                EditorView.Editor.MaxTextLength = maxLength;
                UpdateTextCounter();
            }
            else
            {
                TextCountLabel.IsVisible = false;
            }

            // Lets a tap anywhere in ContentCell focus the editor, not only a tap on the editor
            // itself.
            RegisterEditorViewFocusOnGridTap();
        }

        private void RegisterEditorViewFocusOnGridTap()
        {
            TapGestureRecognizer containerTapGesture = new TapGestureRecognizer();
            containerTapGesture.NumberOfTapsRequired = 1;
            containerTapGesture.Tapped += (sender, e) =>
            {
                EditorView.Editor.Focus();
            };
            ContentCell.GestureRecognizers.Add(containerTapGesture);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            EditorView.Editor.Focus();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Detaches the text handler when the page disappears.
            EditorView.Editor.TextChanged -= OnTextChanged;
        }
        
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateTextCounter();
        }

         private void UpdateTextCounter()
         {
            TextCountLabel.Text =
                $"{(EditorView.Editor.Text == null ? 0 : EditorView.Editor.Text.Length)} / {EditorView.Editor.MaxTextLength}";
            // For null text, Text?.Length > 0 is false, so empty or null text leaves the flag
            // equal to IsNullable.
            SetTitleBarButtonState(true, EditorView.Editor.Text?.Length > 0 || IsNullable);
         }

        protected override async void OnLeftButtonTap(object sender, EventArgs e)
        {
            base.OnLeftButtonTap(sender, e);
            await SafeRemovePopupPageAsync();
        }

        protected override async void OnRightButtonTap(object sender, EventArgs args)
        {
            base.OnRightButtonTap(sender, args);
            // Save runs before removal, so Text is set and SaveAction has run even if closing the
            // popup fails.
            Save();
            await SafeRemovePopupPageAsync();
        }

        private void Save()
        {
            Text = EditorView.Editor.Text;
            SaveAction?.Invoke();
        }
        
        /// <summary>
        /// callerName is filled in automatically with the calling member's name, such as
        /// OnRightButtonTap. Removal errors are logged as warnings and swallowed, because the async
        /// void handlers that call this have no caller to receive them.
        /// </summary>
        private async Task SafeRemovePopupPageAsync([CallerMemberName] string callerName = "")
        {
            try
            {
                await Navigation.RemovePopupPageAsync(this, true);
            }
            catch (Exception ex)
            {
                Logger.Warn($"[{callerName}] Exception while popping popup: {ex.Message}", ex);
            }
        }
    }
}
