using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorfFunkShared.Util
{
    /// <summary>
    /// The text for a key that ChatPage.xaml names ({extended:Translate Key}); the texts are those
    /// the page's views show (ChatPage.SecondCopy builds the same views with them). An unknown key shows as
    /// itself.
    /// </summary>
    [ContentProperty(nameof(Text))]
    public class TranslateExtension : IMarkupExtension<string>
    {
        private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>
        {
            ["Chat_Input_Placeholder_Default"] = "Privat funken",
            ["Chat_Send_Button"] = "Senden",
            ["Info_BlockedPerson"] = "Funks von dieser Person werden blockiert."
        };

        public string Text { get; set; }

        public string ProvideValue(IServiceProvider serviceProvider)
        {
            return Texts.TryGetValue(Text, out var text) ? text : Text;
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }
}
