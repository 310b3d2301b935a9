using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Shared.UI.Common;

namespace DorfFunkShared.Shared.UI.Chat
{
    /// <summary>
    /// The chat list's rows, and whether the placeholder for no chats is shown instead.
    /// </summary>
    public class ChatListViewModel : RefreshableViewModelBase
    {
        private bool isEmptyStatePlaceholderVisible;

        public BatchObservableCollection<ChatCellViewModel> Items { get; } = new BatchObservableCollection<ChatCellViewModel>();

        public bool IsEmptyStatePlaceholderVisible
        {
            get => isEmptyStatePlaceholderVisible;
            set
            {
                isEmptyStatePlaceholderVisible = value;
                OnPropertyChanged();
            }
        }
    }
}
