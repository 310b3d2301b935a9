/*
 * Turns incoming push messages into typed C# events by matching the message's event name against
 * five known names, parsing its JSON payload with Newtonsoft.Json and raising the matching event.
 * A payload is parsed only when the event has at least one subscriber. The two achievement events
 * also need the "Achievements" feature to be enabled. Before each event is raised, the caller's
 * two delivery flags are copied onto it. All callers share the one instance that Instance creates,
 * so subscriptions made anywhere receive every handled message. A separate method re-reads the
 * same payload only to get the navigation target for a tapped notification.
 */
using System;

using Newtonsoft.Json;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using de.bravavex.vellania.dd.SharedComponents.Push.Event;

namespace de.bravavex.vellania.dd.SharedComponents.Push
{
    public class SharedCrossPlatformPushManager
    {
        // Define a event
        public event EventHandler<ClientScoreChangedEvent> scoreChanged;
        /// <summary>
        /// Raised for "ClientAchievementAchievedEvent", but only while FeatureManager reports
        /// "Achievements" as enabled; otherwise the message is swallowed.
        /// </summary>
        public event EventHandler<ClientAchievementAchievedEvent> achievementAchieved;
        public event EventHandler<ClientMultiAchievementAchievedEvent> multiAchievementAchieved;
        public event EventHandler<ClientInformationMessageEvent> informationMessageEvent;
        /// <summary>
        /// Unlike the other events, this carries a response type; it is raised for the push name
        /// "ClientPersonChangeHomeAreaResponse".
        /// </summary>
        public event EventHandler<ClientPersonChangeHomeAreaResponse> HomeAreaChangedEvent;

        /// <summary>
        /// Holds the one shared instance; it is created on the first read of Instance and kept for
        /// the life of the process.
        /// </summary>
        private static SharedCrossPlatformPushManager _instance;
        public static SharedCrossPlatformPushManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SharedCrossPlatformPushManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Private so that Instance is the only way to get the manager and every subscription lands
        /// on the same object.
        /// </summary>
        private SharedCrossPlatformPushManager()
        {
        }

        /// <summary>
        /// Returns true for each of the five known event names, even when nothing is raised because
        /// there is no subscriber, the feature is off or the payload parsed to null. It returns
        /// false only for an unknown name. A malformed JSON payload makes Newtonsoft throw, and
        /// that exception is not caught here, so it reaches the caller.
        /// </summary>
        public bool handlePushMessage(PushMessage pushMessage, bool shouldSkipInAppNotification = false, bool shouldBeEnergySavingIfSilent = false)
        {
            switch (pushMessage.EventName)
            {
                case "ClientScoreChangedEvent":
                    // Checking for subscribers first skips parsing when no one listens and avoids
                    // invoking a null delegate.
                    if (scoreChanged != null)
                    {
                        var clientScoreChangedEvent = JsonConvert.DeserializeObject<ClientScoreChangedEvent>(pushMessage.Event);
                        // DeserializeObject yields null for input such as the JSON literal null or
                        // an empty string, rather than throwing.
                        if (clientScoreChangedEvent == null)
                        {
                            Logger.Error("[SharedCrossPlatformPushManager.handlePushMessage] Push event could not be deserialized! Event: " + pushMessage.EventName + ", Event string: " + pushMessage.Event);
                            // Reports the message as handled, even though parsing failed, because
                            // the event name itself was recognized.
                            return true;
                        }
                        // Lets subscribers know how the push arrived, for example whether to
                        // suppress the in-app banner, without having to change their handler
                        // signature.
                        clientScoreChangedEvent.ShouldSkipInAppNotification = shouldSkipInAppNotification;
                        clientScoreChangedEvent.ShouldBeEnergySavingIfSilent = shouldBeEnergySavingIfSilent;
                        scoreChanged(this, clientScoreChangedEvent);
                    }

                    return true;
                case "ClientAchievementAchievedEvent":
                    // Both conditions must hold: with the "Achievements" feature off, the payload
                    // is ignored even if handlers are attached.
                    if (achievementAchieved != null && FeatureManager.IsFeatureEnabled("Achievements"))
                    {
                        var achievementAchievedEvent = JsonConvert.DeserializeObject<ClientAchievementAchievedEvent>(pushMessage.Event);
                        if (achievementAchievedEvent == null)
                        {
                            Logger.Error("[SharedCrossPlatformPushManager.handlePushMessage] Push event could not be deserialized! Event: " + pushMessage.EventName + ", Event string: " + pushMessage.Event);
                            return true;
                        }
                        achievementAchievedEvent.ShouldSkipInAppNotification = shouldSkipInAppNotification;
                        achievementAchievedEvent.ShouldBeEnergySavingIfSilent = shouldBeEnergySavingIfSilent;
                        achievementAchieved(this, achievementAchievedEvent);
                    }

                    return true;
                case "ClientMultiAchievementAchievedEvent":
                    // Gated by the same "Achievements" feature flag as the single-achievement
                    // case.
                    if (multiAchievementAchieved != null && FeatureManager.IsFeatureEnabled("Achievements"))
                    {
                        var multiAchievementAchievedEvent = JsonConvert.DeserializeObject<ClientMultiAchievementAchievedEvent>(pushMessage.Event);
                        if (multiAchievementAchievedEvent == null)
                        {
                            Logger.Error("[SharedCrossPlatformPushManager.handlePushMessage] Push event could not be deserialized! Event: " + pushMessage.EventName + ", Event string: " + pushMessage.Event);
                            return true;
                        }
                        multiAchievementAchievedEvent.ShouldSkipInAppNotification = shouldSkipInAppNotification;
                        multiAchievementAchievedEvent.ShouldBeEnergySavingIfSilent = shouldBeEnergySavingIfSilent;
                        multiAchievementAchieved(this, multiAchievementAchievedEvent);
                    }

                    return true;
                case "ClientInformationMessageEvent":
                    if (informationMessageEvent != null)
                    {
                        var clientInformationMessageEvent = JsonConvert.DeserializeObject<ClientInformationMessageEvent>(pushMessage.Event);
                        if (clientInformationMessageEvent == null)
                        {
                            Logger.Error("[SharedCrossPlatformPushManager.handlePushMessage] Push event could not be deserialized! Event: " + pushMessage.EventName + ", Event string: " + pushMessage.Event);
                            return true;
                        }
                        clientInformationMessageEvent.ShouldSkipInAppNotification = shouldSkipInAppNotification;
                        clientInformationMessageEvent.ShouldBeEnergySavingIfSilent = shouldBeEnergySavingIfSilent;
                        informationMessageEvent(this, clientInformationMessageEvent);
                    }

                    return true;
                case "ClientPersonChangeHomeAreaResponse":
                    if (HomeAreaChangedEvent != null)
                    {
                        var clientHomeAreaResponse = JsonConvert.DeserializeObject<ClientPersonChangeHomeAreaResponse>(pushMessage.Event);
                        if (clientHomeAreaResponse == null)
                        {
                            Logger.Error("[SharedCrossPlatformPushManager.handlePushMessage] Push event could not be deserialized! Event: " + pushMessage.EventName + ", Event string: " + pushMessage.Event);
                            return true;
                        }
                        clientHomeAreaResponse.ShouldSkipInAppNotification = shouldSkipInAppNotification;
                        clientHomeAreaResponse.ShouldBeEnergySavingIfSilent = shouldBeEnergySavingIfSilent;
                        HomeAreaChangedEvent(this, clientHomeAreaResponse);
                    }

                    return true;
                // Logs the raw payload for unknown names; the false return tells the caller that
                // nothing here recognized the message.
                default:
                    Logger.Warn("[SharedCrossPlatformPushManager.handlePushMessage] unknown push event: " + pushMessage.EventName + ", " + pushMessage.Event);
                    return false;
            }
        }

        /// <summary>
        /// Parses the payload no matter whether there are subscribers or feature flags. It returns
        /// null for an unknown name or for a payload that parses to null, thanks to the ?.
        /// operator. As in the handler, malformed JSON throws.
        /// </summary>
        public NotificationClickedNavigationInformation GetNotificationClickedNavigationInformation(PushMessage pushMessage)
        {
            switch (pushMessage.EventName)
            {
                case "ClientScoreChangedEvent":
                    return JsonConvert.DeserializeObject<ClientScoreChangedEvent>(pushMessage.Event)?.NotificationClickedNavigationInformation;
                case "ClientAchievementAchievedEvent":
                    return JsonConvert.DeserializeObject<ClientAchievementAchievedEvent>(pushMessage.Event)?.NotificationClickedNavigationInformation;
                case "ClientMultiAchievementAchievedEvent":
                    return JsonConvert.DeserializeObject<ClientMultiAchievementAchievedEvent>(pushMessage.Event)?.NotificationClickedNavigationInformation;
                case "ClientInformationMessageEvent":
                    return JsonConvert.DeserializeObject<ClientInformationMessageEvent>(pushMessage.Event)?.NotificationClickedNavigationInformation;
                case "ClientPersonChangeHomeAreaResponse":
                    return JsonConvert.DeserializeObject<ClientPersonChangeHomeAreaResponse>(pushMessage.Event)?.NotificationClickedNavigationInformation;
                default:
                    Logger.Warn("[SharedCrossPlatformPushManager.GetNotificationClickedNavigationInformation] unknown push event: " + pushMessage.EventName + ", " + pushMessage.Event);
                    return null;
            }
        }
    }
}
