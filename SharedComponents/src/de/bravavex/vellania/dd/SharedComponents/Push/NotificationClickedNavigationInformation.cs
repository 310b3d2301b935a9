namespace de.bravavex.vellania.dd.SharedComponents.Push
{
    /// <summary>
    /// Where a tap on a notification leads: the tab (MainPageIdentifier, e.g. "Feed", "My",
    /// "More"), the detail page within it and the item on that page (e.g. a post and a comment).
    /// </summary>
    public class NotificationClickedNavigationInformation
    {
        public string MainPageIdentifier { get; set; }
        public string DetailPageIdentifier { get; set; }
        public string DetailItem { get; set; }
    }
}
