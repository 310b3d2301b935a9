/*
 * Shows one chat message as a list cell; each time its binding context changes, it shows a bubble
 * tail on the right for outgoing messages or on the left for all others, only when the message
 * asks for one.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ffimageloading = FFImageLoading.Forms;
using baseui = RENLAVO.Xam.BaseUI;
namespace DorfFunkShared.UI.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessageCell : ViewCell
    {
        ChatMessage viewModel;
        public MessageCell()
        {
            InitializeComponent();

            // Moves CellFrame to the top of CellGrid's child order so it draws above its siblings.
            CellGrid.RaiseChild(CellFrame);
        }

        protected override void OnBindingContextChanged ()
        {
            base.OnBindingContextChanged ();

            viewModel = BindingContext as ChatMessage;

            // For a null or non-ChatMessage context, the tails keep whatever visibility they had
            // before.
            if (viewModel == null)
                return;

            // At most one tail is visible; if IsTailVisible is false, both are hidden.
            RightTail.IsVisible = viewModel.Type == MessageType.OUTGOING && viewModel.IsTailVisible;
            LeftTail.IsVisible = viewModel.Type != MessageType.OUTGOING && viewModel.IsTailVisible;
        }
    }
}
