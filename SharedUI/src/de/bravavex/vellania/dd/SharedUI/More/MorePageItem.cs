/*
 * Describes one menu entry: identifiers, title, optional icon, whether an arrow is shown, and
 * either a factory for the page to open or an action to run, depending on which constructor built
 * it.
 */
using System;
using Xamarin.Forms;

namespace de.bravavex.vellania.dd.SharedUI.More
{
    public class MorePageItem
    {
        public string Identifier { get; }
        public string SectionIdentifier { get; }
        public string Title { get; }
        /// <summary>
        /// Null, empty or whitespace-only icon names all count as no icon.
        /// </summary>
        public bool HasIcon
        {
            get { return !string.IsNullOrWhiteSpace(IconSource); }
        }
        public string IconSource { get; }
        public Func<ContentPage> ContentPageProvider { get; }
        public Action Action { get; }
        public bool ArrowVisible { get; }

        /// <summary>
        /// Page-opening entry; Action stays null. The arrow is shown unless newWindow is false.
        /// </summary>
        public MorePageItem(string identifier, string sectionIdentifier, string title,
            Func<ContentPage> contentPageProvider, string icon = null, bool newWindow = true)
        {
            this.Identifier = identifier;
            this.SectionIdentifier = sectionIdentifier;
            this.Title = title;
            this.IconSource = icon;
            this.ContentPageProvider = contentPageProvider;
            this.ArrowVisible = newWindow;
        }
        
        /// <summary>
        /// Action entry; ContentPageProvider stays null. The arrow follows newWindow, as in the
        /// other constructor.
        /// </summary>
        public MorePageItem(string identifier, string sectionIdentifier, string title,
            Action action, string icon = null, bool newWindow = true)
        {
            this.Identifier = identifier;
            this.SectionIdentifier = sectionIdentifier;
            this.Title = title;
            this.IconSource = icon;
            this.Action = action;
            this.ArrowVisible = newWindow;
        }

        /// <summary>
        /// Returns the same value as Title and has no setter.
        /// </summary>
        public string CellLabel
        {
            get => Title;
        }
    }
}
