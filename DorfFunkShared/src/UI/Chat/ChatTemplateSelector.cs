/*
 * Picks the Xamarin.Forms template for each chat message by its type; the five templates must be
 * assigned before use.
 */
using Xamarin.Forms;

namespace DorfFunkShared.UI.Chat
{
    class ChatTemplateSelector : DataTemplateSelector
    {
        public DataTemplate IncomingTemplate { get; set; }

        public DataTemplate OutgoingTemplate { get; set; }

        public DataTemplate BannerTemplate { get; set; }

        public DataTemplate SystemTemplate { get; set; }

        public DataTemplate DateTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {

            // Any item that is not a ChatMessage throws InvalidCastException here.
            ChatMessage message = (ChatMessage) item;
            switch (message.Type)
            {
                case MessageType.INCOMING:
                    return IncomingTemplate;
                case MessageType.OUTGOING:
                    return OutgoingTemplate;
                case MessageType.BANNER:
                    return BannerTemplate;
                case MessageType.DATE:
                    return DateTemplate;
                // Every type not listed above gets the system template.
                default:
                    return SystemTemplate;
            }
        }
    }
}
