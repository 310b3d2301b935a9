/*
 * Plain data holder for an achievement notification, with title, detail text, icon source and
 * achieved date.
 */
namespace de.bravavex.vellania.dd.SharedUI.More.Achievements
{
    public class AchievementNotificationModelView
    {
        public string Title { get; set; }
        public string Detail { get; set; }
        public string IconSource { get; set; }

        public string AchievedDate { get; set; }
    }
}
