/*
 * Shows one tag as an icon and a label taken from a Tag, and opens a location popup when a
 * clickable tag is tapped.
 */
using DorfFunkShared.Shared;
using DorfFunkShared.Shared.UI;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorfFunkShared.UI.Gossip
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TagViewCell : ContentView
    {
        public TagViewCell(Tag tag)
        {
            InitializeComponent();

            TagIcon.Source = tag.Icon;
            TagLabel.Text = tag.Text;
            TagLabel.TextDecorations = tag.TagTextDecorations;

            // Tags that are not clickable get no tap recognizer, so tapping them does nothing; the
            // popup gets the tag's text and location.
            if (tag.IsClickable)
            {
                GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(() =>
                    {
                        Navigation.PushPopupAsync(new LocationPopUp(tag.Text, tag.Location));
                    })
                });
            }
        }
    }
}
