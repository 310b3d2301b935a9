/*
 * Pairs a Community with a selection flag so a list view can mark which communities are chosen.
 */
using de.bravavex.vellania.dd.SharedComponents.LieferBar;

namespace de.bravavex.vellania.dd.SharedUI.More.Profile
{
    public class CommunityPageModelView
    {
        public Community Community { get; set; }
        public bool IsSelected { get; set; }
    }
}
