using Xamarin.Forms;

namespace DorfFunkShared.UI.Chat
{
    /// <summary>
    /// ChatPage.xaml's message template selector: the person's own (outgoing) messages take
    /// OwnTemplate, every other message DefaultTemplate.
    /// </summary>
    public class ChatMessageTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DefaultTemplate { get; set; }

        public DataTemplate OwnTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            return ((ChatMessage)item).Type == MessageType.OUTGOING ? OwnTemplate : DefaultTemplate;
        }
    }
}
