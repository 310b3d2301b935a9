using Xamarin.Forms;

namespace DorfFunkShared.UI.Chat
{
    /// <summary>
    /// A row of the chat list, bound to a ChatCellViewModel.
    /// </summary>
    public partial class ChatListCell : ViewCell
    {
        public ChatListCell()
        {
            InitializeComponent();
        }
    }
}
