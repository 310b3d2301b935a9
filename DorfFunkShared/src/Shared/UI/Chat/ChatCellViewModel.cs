using DorfFunkShared.Services.Chat.Model;

namespace DorfFunkShared.Shared.UI.Chat
{
    /// <summary>
    /// A row of the chat list: the chat partner, the last message and the count of unread ones.
    /// </summary>
    public class ChatCellViewModel
    {
        public ChatCellViewModel(ChatModel chat, ParticipantModel partner, bool isSameAsPrevious)
        {
            Chat = chat;
            Partner = partner;
            IsSameAsPrevious = isSameAsPrevious;
        }

        public ChatModel Chat { get; }
        public ParticipantModel Partner { get; }
        public bool IsSameAsPrevious { get; }

        public string ChatId => Chat.Id;
        public string PartnerName => Partner.PersonReference?.FullName;
        public string LastMessageText => Chat.LastMessage?.Text;
        public long UnreadMessageCount => Chat.UnreadMessageCount;
        public bool HasUnreadMessages => Chat.UnreadMessageCount > 0;
    }
}
