/*
 * Holds a tag's icon, text and optional location; a tag counts as clickable, and its text is drawn
 * underlined, only when a Location is set.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DorfFunkShared.UI.Gossip
{
    public class Tag
    {
        public string Icon { get; set; }
        public string Text { get; set; }
        public Location Location { get; set; }
        public bool IsClickable { get { return Location != null; } }
        public TextDecorations TagTextDecorations
        {
            get
            {
                if (Location == null)
                    return TextDecorations.None;

                return TextDecorations.Underline;
            }
        }
    }
}
