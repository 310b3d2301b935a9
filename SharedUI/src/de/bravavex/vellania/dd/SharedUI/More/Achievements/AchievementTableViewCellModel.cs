/*
 * Binding model for an achievement table cell: title, text and icon source.
 */
namespace de.bravavex.vellania.dd.SharedUI.More.Achievements
{
    public class AchievementTableViewCellModel
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string IconSource { get; set; }
    }
}
