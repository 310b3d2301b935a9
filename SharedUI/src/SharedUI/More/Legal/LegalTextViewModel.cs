/*
 * Copies a ClientLegalText API model into a flat view model, mapping UrlText to Url and
 * TextContent to Html. Passing null skips the copying, so every property stays null.
 */
using IO.Swagger.Model;

namespace SharedUI.More.Legal
{
    public class LegalTextViewModel
    {
        public string Id { get; set; }
        public string LegalTextIdentifier { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public string Html { get; set; }
        /// <summary>
        /// Nullable, so it stays null when no source text was given.
        /// </summary>
        public ClientLegalText.LegalTextTypeEnum? TextType { get; set; }

        public LegalTextViewModel(ClientLegalText text)
        {
            if (text == null)
            {
                return;
            }

            Id = text.Id;
            LegalTextIdentifier = text.LegalTextIdentifier;
            Name = text.Name;
            Url = text.UrlText;
            Html = text.TextContent;
            TextType = text.LegalTextTypeEnumValue;

        }
    }
}
