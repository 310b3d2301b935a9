using IO.Swagger.Model;

namespace de.bravavex.vellania.dd.SharedComponents.Push.Event
{
    /// <summary>
    /// The own score changed. A tap opens the "More" tab, where the account is.
    /// </summary>
    public class ClientScoreChangedEvent : System.EventArgs, IPushEvent
    {
        public NotificationClickedNavigationInformation NotificationClickedNavigationInformation =>
            new NotificationClickedNavigationInformation { MainPageIdentifier = "More" };
        public bool ShouldBeEnergySavingIfSilent { get; set; }
        public bool ShouldSkipInAppNotification { get; set; }
    }

    /// <summary>
    /// A level of an achievement was reached; the "More" tab shows the achievements.
    /// </summary>
    public class ClientAchievementAchievedEvent : System.EventArgs, IPushEvent
    {
        public ClientAchievementLevel achievedAchievementLevel { get; set; }

        public NotificationClickedNavigationInformation NotificationClickedNavigationInformation =>
            new NotificationClickedNavigationInformation { MainPageIdentifier = "More" };
        public bool ShouldBeEnergySavingIfSilent { get; set; }
        public bool ShouldSkipInAppNotification { get; set; }
    }

    /// <summary>
    /// Several achievement levels were reached at once.
    /// </summary>
    public class ClientMultiAchievementAchievedEvent : System.EventArgs, IPushEvent
    {
        public NotificationClickedNavigationInformation NotificationClickedNavigationInformation =>
            new NotificationClickedNavigationInformation { MainPageIdentifier = "More" };
        public bool ShouldBeEnergySavingIfSilent { get; set; }
        public bool ShouldSkipInAppNotification { get; set; }
    }

    /// <summary>
    /// An important message from the operator. A tap opens the "More" tab, which shows the
    /// message ("NotificationPopup" detail with the message as item).
    /// </summary>
    public class ClientInformationMessageEvent : System.EventArgs, IPushEvent
    {
        public string message { get; set; }

        public NotificationClickedNavigationInformation NotificationClickedNavigationInformation =>
            new NotificationClickedNavigationInformation
            {
                MainPageIdentifier = "More",
                DetailPageIdentifier = "NotificationPopup",
                DetailItem = message
            };
        public bool ShouldBeEnergySavingIfSilent { get; set; }
        public bool ShouldSkipInAppNotification { get; set; }
    }

    /// <summary>
    /// The own home area was changed (also from another device). The push carries no tap
    /// target.
    /// </summary>
    public class ClientPersonChangeHomeAreaResponse : System.EventArgs, IPushEvent
    {
        public NotificationClickedNavigationInformation NotificationClickedNavigationInformation => null;
        public bool ShouldBeEnergySavingIfSilent { get; set; }
        public bool ShouldSkipInAppNotification { get; set; }
    }
}
