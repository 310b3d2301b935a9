/*
 * Declares what a push event exposes: read-only navigation information for a clicked notification,
 * plus two settable boolean flags.
 */
namespace de.bravavex.vellania.dd.SharedComponents.Push.Event
{
    public interface IPushEvent
    {
        NotificationClickedNavigationInformation NotificationClickedNavigationInformation { get; }

        bool ShouldBeEnergySavingIfSilent { get; set; }

        bool ShouldSkipInAppNotification { get; set; }
    }
}
