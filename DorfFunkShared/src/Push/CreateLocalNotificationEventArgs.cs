/*
 * Carries the text, identifier, event name and navigation target of a local notification to be
 * created.
 */
using System;
using de.bravavex.vellania.dd.SharedComponents.Push;

namespace DorfFunkShared.Push
{
    public class CreateLocalNotificationEventArgs : EventArgs
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string Id { get; set; }
        public string EventName { get; set; }
        public NotificationClickedNavigationInformation NavigationInformation { get; set; }

        public bool IsValid()
        {
            // Whitespace-only values count as missing; EventName and NavigationInformation are not
            // checked.
            return !string.IsNullOrWhiteSpace(Title) && !string.IsNullOrWhiteSpace(Message) && !string.IsNullOrWhiteSpace(Id);
        }
    }
}
