/*
 * Chooses a DataTemplate per item: a View gets a cached template that returns that same instance,
 * a DataTemplate is used as is, and anything else is shown through a ContentView bound to the
 * item. It also declares a page subclass whose CancelsTouchesInView is always true.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace RENLAVO.Xam.BaseUI.CustomContentPages
{
    public class TemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// The "." binding path makes the ContentView's Content the bound item itself.
        /// </summary>
        private readonly DataTemplate ViewRenderer = new DataTemplate(() => {
            var template = new ContentView();
            template.SetBinding(ContentView.ContentProperty, ".");
            return template;
        });

        private readonly Dictionary<object, DataTemplate> templates = new Dictionary<object, DataTemplate>();

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Keyed by the item, so a view seen again gets its cached template.
            if (templates.ContainsKey(item))
            {
                return templates[item];
            }
            else if (item is View)
            {
                templates.Add(item, new DataTemplate(() => item));
                return templates[item];
            }
            else if (item is DataTemplate dataTemplate)
            {
                return dataTemplate;
            }
           
            // Fallback for items that are neither views nor templates.
            return ViewRenderer;
        }
    }

    public class KeyboardAwareContentPage : RENLAVO.Xam.BaseUI.CustomContentPages.BaseContentPage
    {
        public bool CancelsTouchesInView { get; } = true;
    }
}
