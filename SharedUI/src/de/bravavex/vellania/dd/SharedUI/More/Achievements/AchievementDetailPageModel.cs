/*
 * Plain data holder for one achievement's detail view: title, text, achieved state, icon, achieved
 * date and challenge description.
 */
namespace de.bravavex.vellania.dd.SharedUI.More.Achievements
{
    public class AchievementDetailPageModel
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public bool? Achieved { get; set; }

        public string IconSource { get; set; }

        public string AchievedDate { get; set; }
        public string ChallengeDescription { get; set; }
    }
}
