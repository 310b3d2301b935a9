using Xamarin.Forms;

namespace DorfFunkShared.UI.Chat
{
    /// <summary>
    /// ChatPage.xaml's message template selector: ChatTemplateSelector under the names the XAML
    /// gives its two message templates, other people's messages (DefaultTemplate) and the
    /// person's own (OwnTemplate). ChatPage adds the banner and date templates.
    /// </summary>
    internal class ChatMessageTemplateSelector : ChatTemplateSelector
    {
        public DataTemplate DefaultTemplate { get => IncomingTemplate; set => IncomingTemplate = value; }

        public DataTemplate OwnTemplate { get => OutgoingTemplate; set => OutgoingTemplate = value; }
    }
}
