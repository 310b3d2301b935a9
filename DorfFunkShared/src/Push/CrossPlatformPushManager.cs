/*
 * Turns incoming push messages into typed events that other app code can subscribe to, and works
 * out where a tapped notification should navigate. One lazily created instance is reached through
 * Instance. HandlePushMessage switches on the message's event name, deserializes the JSON Event
 * string into the matching argument type, copies the two caller flags onto it and raises the
 * matching event. The group membership status event instead updates state directly through the
 * group service. Event names not matched here go to SharedCrossPlatformPushManager, whose answer
 * decides the return value, and GetNotificationClickedNavigationInformation uses the same
 * name-to-type mapping without raising any event.
 */
using System;
using de.bravavex.vellania.dd.SharedComponents.Push;
using DorfFunkShared.Push;
using DorfFunkShared.Push.Event;
using DorfFunkShared.Services.Group;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Shared;
using DorfFunkShared.Shared.Push.Event;
using Newtonsoft.Json;
using IO.Swagger.Model;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Services.Group.Mapper;

namespace DorfFunkShared.Push
{
    /// <summary>
    /// Holds one event per handled push type, so subscribers register here and the push entry point
    /// only has to call HandlePushMessage.
    /// </summary>
    public class CrossPlatformPushManager
    {
        /// <summary>
        /// Stays null until the first read of Instance and then holds the only instance for the
        /// rest of the process.
        /// </summary>
        private static CrossPlatformPushManager _instance;
        public static CrossPlatformPushManager Instance
        {
            get
            {
                // The first read creates the instance and every later read returns that same
                // object, so all subscribers and all callers of HandlePushMessage share one set of
                // events.
                if (_instance == null)
                {
                    _instance = new CrossPlatformPushManager();
                }

                return _instance;
            }
        }

        #region constructor

        /// <summary>
        /// Private so that Instance is the only way to get an object; a second instance would have
        /// its own events that no publisher raises.
        /// </summary>
        private CrossPlatformPushManager() { }

        #endregion

        #region methods

        /// <summary>
        /// Used only by the group membership case; every other case repeats the same deserialize,
        /// null-check and log steps inline.
        /// </summary>
        private static bool TryDeserializePushEvent<T>(PushMessage pushMessage, out T pushEvent) where T : class
        {
            // Newtonsoft throws on malformed JSON, and that exception is not caught here, so it
            // ends up in the catch of HandlePushMessage, which returns false. A payload that is
            // the JSON literal null deserializes to null and takes the branch below instead.
            pushEvent = JsonConvert.DeserializeObject<T>(pushMessage.Event);
            if (pushEvent == null)
            {
                // The log includes the raw event string so a payload that parsed to nothing can be
                // inspected afterwards.
                Logger.Error($"[CrossPlatformPushManager.handlePushMessage] Push event could not be deserialized! Event: {pushMessage.EventName}, Event string: {pushMessage.Event}");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true whenever the event name is recognized here or by the shared manager, even
        /// when nothing was dispatched because no one subscribed, the chat feature is off or the
        /// payload parsed to null. It returns false only when no manager knows the name or an
        /// exception was thrown. The two flags are not read here; they are only copied onto the
        /// event arguments for subscribers.
        /// </summary>
        public bool HandlePushMessage(PushMessage pushMessage, bool shouldSkipInAppNotification = false, bool shouldBeEnergySavingIfSilent = false)
        {
            try
            {
                string eventName = pushMessage.EventName;

                // Matching is exact and case-sensitive on the event name string, so a name
                // differing only in case falls to the default branch.
                switch (eventName)
                {
                    case "ClientGroupMembershipStatusChanged":
                        // Unlike the other cases, this runs whether or not anyone subscribed,
                        // because it writes the new status into the group service rather than
                        // raising an event.
                        if (TryDeserializePushEvent<ClientGroupMembershipStatusChangedEvent>(pushMessage, out ClientGroupMembershipStatusChangedEvent clientGroupMembershipStatusChangedEvent))
                        {
                            // Converts the status from the push payload into the app's
                            // MembershipStatus model before storing it.
                            MembershipStatus membershipStatus = MembershipStatusMapper.Default.MapFrom(clientGroupMembershipStatusChangedEvent.groupMembershipStatus);
                            //Resolve when needed to avoid unnecessary memory objects
                            IoC.Resolve<IGroupService>(true).SetGroupMembershipStatusAsync(clientGroupMembershipStatusChangedEvent.groupId, membershipStatus);
                        }
                        // A payload that failed to deserialize also ends here and is reported as
                        // handled with a true return.
                        break;
                    case "ClientPostCreateConfirmation":
                        // Checking for subscribers first means the payload is not parsed at all
                        // when nobody listens, and the message still counts as handled.
                        if(PostCreated != null)
                        {
                            ClientPostCreateConfirmationEventArgs clientPostCreationEvent =
                                JsonConvert.DeserializeObject<ClientPostCreateConfirmationEventArgs>(pushMessage.Event);

                            // A null result is logged and still returns true, so the caller treats
                            // the message as consumed rather than passing it on.
                            if (clientPostCreationEvent == null)
                            {
                                Logger.Error($"[CrossPlatformPushManager.handlePushMessage] Push event could not be deserialized! Event: {pushMessage.EventName}, Event string: {pushMessage.Event}");
                                return true;
                            }
                            // The flags are set after deserialization, so the caller's values
                            // replace anything the payload may have put in these properties.
                            clientPostCreationEvent.ShouldSkipInAppNotification = shouldSkipInAppNotification;
                            clientPostCreationEvent.ShouldBeEnergySavingIfSilent = shouldBeEnergySavingIfSilent;

                            // Raised on this singleton as sender, so handlers can tell which
                            // manager fired the event.
                            PostCreated.InvokeSafely(this, clientPostCreationEvent);
                        }
                        break;
                    case "ClientPostChangeConfirmation":
                        // Same subscriber-first pattern as the post-created case, with the push
                        // text carried along.
                        if (PostChanged != null)
                        {
                            ClientPostChangeConfirmationEventArgs clientPostChangeEvent =
                                JsonConvert.DeserializeObject<ClientPostChangeConfirmationEventArgs>(pushMessage.Event);

                            if (clientPostChangeEvent == null)
                            {
                                Logger.Error($"[CrossPlatformPushManager.handlePushMessage] Push event could not be deserialized! Event: {pushMessage.EventName}, Event string: {pushMessage.Event}");
                                return true;
                            }
                            clientPostChangeEvent.ShouldSkipInAppNotification = shouldSkipInAppNotification;
                            clientPostChangeEvent.ShouldBeEnergySavingIfSilent = shouldBeEnergySavingIfSilent;
                            // Only this case and the chat-received case copy the push's display
                            // text onto the arguments; the other events pass on only what the
                            // payload holds.
                            clientPostChangeEvent.Message = pushMessage.Message;

                            PostChanged.InvokeSafely(this, clientPostChangeEvent);
                        }
                        break;
                    case "ClientPostDeleteConfirmation":
                        // Parsed and raised only when someone subscribed to PostDeleted.
                        if (PostDeleted != null)
                        {
                            ClientPostDeleteConfirmationEventArgs clientPostDeleteEvent =
                                JsonConvert.DeserializeObject<ClientPostDeleteConfirmationEventArgs>(pushMessage.Event);

                            if (clientPostDeleteEvent == null)
                            {
                                Logger.Error($"[CrossPlatformPushManager.handlePushMessage] Push event could not be deserialized! Event: {pushMessage.EventName}, Event string: {pushMessage.Event}");
                                return true;
                            }
                            clientPostDeleteEvent.ShouldSkipInAppNotification = shouldSkipInAppNotification;
                            clientPostDeleteEvent.ShouldBeEnergySavingIfSilent = shouldBeEnergySavingIfSilent;

                            PostDeleted.InvokeSafely(this, clientPostDeleteEvent);
                        }
                        break;
                    case "ClientCommentCreateConfirmation":
                        // Comment events follow the same subscribe, parse, flag and raise sequence
                        // as the post events.
                        if (CommentCreated != null)
                        {
                            ClientCommentCreateConfirmationEventArgs clientCommentCreationEvent =
                                JsonConvert.DeserializeObject<ClientCommentCreateConfirmationEventArgs>(pushMessage.Event);

                            if (clientCommentCreationEvent == null)
                            {
                                Logger.Error($"[CrossPlatformPushManager.handlePushMessage] Push event could not be deserialized! Event: {pushMessage.EventName}, Event string: {pushMessage.Event}");
                                return true;
                            }
                            clientCommentCreationEvent.ShouldSkipInAppNotification = shouldSkipInAppNotification;
                            clientCommentCreationEvent.ShouldBeEnergySavingIfSilent = shouldBeEnergySavingIfSilent;

                            CommentCreated.InvokeSafely(this, clientCommentCreationEvent);
                        }
                        break;
                    case "ClientCommentChangeConfirmation":
                        // Parsed only when CommentChanged has a subscriber, otherwise the message
                        // is reported as handled untouched.
                        if (CommentChanged != null)
                        {
                            ClientCommentChangeConfirmationEventArgs clientCommentChangeEvent =
                                JsonConvert.DeserializeObject<ClientCommentChangeConfirmationEventArgs>(pushMessage.Event);

                            if (clientCommentChangeEvent == null)
                            {
                                Logger.Error($"[CrossPlatformPushManager.handlePushMessage] Push event could not be deserialized! Event: {pushMessage.EventName}, Event string: {pushMessage.Event}");
                                return true;
                            }
                            clientCommentChangeEvent.ShouldSkipInAppNotification = shouldSkipInAppNotification;
                            clientCommentChangeEvent.ShouldBeEnergySavingIfSilent = shouldBeEnergySavingIfSilent;

                            CommentChanged.InvokeSafely(this, clientCommentChangeEvent);
                        }
                        break;
                    case "ClientCommentDeleteConfirmation":
                        // Parsed only when CommentDeleted has a subscriber.
                        if (CommentDeleted != null)
                        {
                            ClientCommentDeleteConfirmationEventArgs clientCommentDeleteEvent =
                                JsonConvert.DeserializeObject<ClientCommentDeleteConfirmationEventArgs>(pushMessage.Event);

                            if (clientCommentDeleteEvent == null)
                            {
                                Logger.Error($"[CrossPlatformPushManager.handlePushMessage] Push event could not be deserialized! Event: {pushMessage.EventName}, Event string: {pushMessage.Event}");
                                return true;
                            }
                            clientCommentDeleteEvent.ShouldSkipInAppNotification = shouldSkipInAppNotification;
                            clientCommentDeleteEvent.ShouldBeEnergySavingIfSilent = shouldBeEnergySavingIfSilent;

                            CommentDeleted.InvokeSafely(this, clientCommentDeleteEvent);
                        }
                        break;
                    case "ClientReplyToCommentEvent":
                        // Reply notifications get their own event rather than reusing
                        // CommentCreated.
                        if (ReplyToComment != null)
                        {
                            ClientReplyToCommentEventArgs clientReplyToCommentEvent =
                                JsonConvert.DeserializeObject<ClientReplyToCommentEventArgs>(pushMessage.Event);

                            if (clientReplyToCommentEvent == null)
                            {
                                Logger.Error($"[CrossPlatformPushManager.handlePushMessage] Push event could not be deserialized! Event: {pushMessage.EventName}, Event string: {pushMessage.Event}");
                                return true;
                            }
                            clientReplyToCommentEvent.ShouldSkipInAppNotification = shouldSkipInAppNotification;
                            clientReplyToCommentEvent.ShouldBeEnergySavingIfSilent = shouldBeEnergySavingIfSilent;

                            ReplyToComment.InvokeSafely(this, clientReplyToCommentEvent);
                        }
                        break;
                    case "ClientCommentOnPostEvent":
                        // Raised only through CommentOnPost, separately from CommentCreated.
                        if (CommentOnPost != null)
                        {
                            ClientCommentOnPostEventArgs clientCommentOnPostEvent =
                                JsonConvert.DeserializeObject<ClientCommentOnPostEventArgs>(pushMessage.Event);

                            if (clientCommentOnPostEvent == null)
                            {
                                Logger.Error($"[CrossPlatformPushManager.handlePushMessage] Push event could not be deserialized! Event: {pushMessage.EventName}, Event string: {pushMessage.Event}");
                                return true;
                            }
                            clientCommentOnPostEvent.ShouldSkipInAppNotification = shouldSkipInAppNotification;
                            clientCommentOnPostEvent.ShouldBeEnergySavingIfSilent = shouldBeEnergySavingIfSilent;

                            CommentOnPost.InvokeSafely(this, clientCommentOnPostEvent);
                        }
                        break;
                    case "ClientChatMessageReceivedEvent":
                        // The feature check comes before the subscriber check, so with chat
                        // disabled the message returns true at once without parsing, even if
                        // handlers are attached.
                        if(!FeatureManager.IsFeatureEnabled("DorfFunkFeatures.Chat"))
                        {
                            //Chat not enabled, skip
                            return true;
                        }
                        // Reached only with the chat feature enabled; without subscribers the
                        // message is still reported as handled.
                        if (ChatMessageReceived != null)
                        {
                            ClientChatMessageReceivedEventArgs clientChatMessageReceivedEvent =
                                JsonConvert.DeserializeObject<ClientChatMessageReceivedEventArgs>(pushMessage.Event);

                            if (clientChatMessageReceivedEvent == null)
                            {
                                Logger.Error($"[CrossPlatformPushManager.handlePushMessage] Push event could not be deserialized! Event: {pushMessage.EventName}, Event string: {pushMessage.Event}");
                                return true;
                            }
                            clientChatMessageReceivedEvent.ShouldSkipInAppNotification = shouldSkipInAppNotification;
                            clientChatMessageReceivedEvent.ShouldBeEnergySavingIfSilent = shouldBeEnergySavingIfSilent;
                            // Message from Push is better because it might already be translated
                            clientChatMessageReceivedEvent.NotificationMessage = pushMessage.Message;

                            // Subscribers get the text from the push itself in
                            // NotificationMessage, not any text that came in the JSON payload.
                            ChatMessageReceived.InvokeSafely(this, clientChatMessageReceivedEvent);
                        }
                        break;
                    case "ClientChatReadEvent":
                        // The read receipt uses the same feature gate as incoming chat messages,
                        // so turning chat off silences both.
                        if (!FeatureManager.IsFeatureEnabled("DorfFunkFeatures.Chat"))
                        {
                            //Chat not enabled, skip
                            return true;
                        }
                        // Parsed only with chat enabled and a ChatMessageRead subscriber present.
                        if (ChatMessageRead != null)
                        {
                            ClientChatReadEventArgs clientChatReadEvent =
                                JsonConvert.DeserializeObject<ClientChatReadEventArgs>(pushMessage.Event);

                            if (clientChatReadEvent == null)
                            {
                                Logger.Error($"[CrossPlatformPushManager.handlePushMessage] Push event could not be deserialized! Event: {pushMessage.EventName}, Event string: {pushMessage.Event}");
                                return true;
                            }
                            clientChatReadEvent.ShouldSkipInAppNotification = shouldSkipInAppNotification;
                            clientChatReadEvent.ShouldBeEnergySavingIfSilent = shouldBeEnergySavingIfSilent;

                            ChatMessageRead.InvokeSafely(this, clientChatReadEvent);
                        }
                        break;
                    case "ClientPersonVerifyEmailAddressResponse":
                        if(EmailVerified != null)
                        {
                            // This payload type is used directly as the event argument, and it
                            // carries the same two flag properties as the EventArgs types above.
                            ClientPersonVerifyEmailAddressResponse clientEmailVerifiedResponse =
                                JsonConvert.DeserializeObject<ClientPersonVerifyEmailAddressResponse>(pushMessage.Event);
                            // Same null handling as the other cases: log and report the message as
                            // handled.
                            if(clientEmailVerifiedResponse == null)
                            {
                                Logger.Error($"[CrossPlatformPushManager.handlePushMessage] Push event could not be deserialized! Event: {pushMessage.EventName}, Event string: {pushMessage.Event}");
                                return true;
                            }
                            clientEmailVerifiedResponse.ShouldSkipInAppNotification = shouldSkipInAppNotification;
                            clientEmailVerifiedResponse.ShouldBeEnergySavingIfSilent = shouldBeEnergySavingIfSilent;

                            EmailVerified.InvokeSafely(this, clientEmailVerifiedResponse);
                        }
                        break;
                    case "ClientGroupPendingJoinAcceptConfirmation":
                        // Accept and deny confirmations for pending group joins are raised on two
                        // separate events.
                        if(PendingGroupAccessGranted != null)
                        {
                            ClientGroupPendingJoinAcceptConfirmation clientGroupPendingJoinConfirmation =
                                JsonConvert.DeserializeObject<ClientGroupPendingJoinAcceptConfirmation>(pushMessage.Event);
                            if(clientGroupPendingJoinConfirmation == null)
                            {
                                Logger.Error($"[CrossPlatformPushManager.handlePushMessage] Push event could not be deserialized! Event: {pushMessage.EventName}, Event string: {pushMessage.Event}");
                                return true;
                            }

                            clientGroupPendingJoinConfirmation.ShouldSkipInAppNotification = shouldSkipInAppNotification;
                            clientGroupPendingJoinConfirmation.ShouldBeEnergySavingIfSilent = shouldBeEnergySavingIfSilent;
                            // Flags are set just before raising, as in the other cases.
                            PendingGroupAccessGranted.InvokeSafely(this, clientGroupPendingJoinConfirmation);
                        }
                        break;
                    case "ClientGroupPendingJoinDenyConfirmation":
                        // Parsed only when PendingGroupAccessDenied has a subscriber.
                        if(PendingGroupAccessDenied != null)
                        {
                            ClientGroupPendingJoinDenyConfirmation clientGroupDenialConfirmation =
                                JsonConvert.DeserializeObject<ClientGroupPendingJoinDenyConfirmation>(pushMessage.Event);
                            if(clientGroupDenialConfirmation == null)
                            {
                                Logger.Error($"[CrossPlatformPushManager.handlePushMessage] Push event could not be deserialized! Event: {pushMessage.EventName}, Event string: {pushMessage.Event}");
                                return true;
                            }
                            clientGroupDenialConfirmation.ShouldSkipInAppNotification = shouldSkipInAppNotification;
                            clientGroupDenialConfirmation.ShouldBeEnergySavingIfSilent = shouldBeEnergySavingIfSilent;
                            PendingGroupAccessDenied.InvokeSafely(this, clientGroupDenialConfirmation);
                        }
                        break;
                    // This includes the group membership status event's siblings and any other
                    // name not listed above.
                    default:
                        // For example, an event name not listed above is passed on unchanged with
                        // both flags; if the shared manager returns true this method returns true,
                        // otherwise it logs a warning and returns false.
                        if(SharedCrossPlatformPushManager.Instance.handlePushMessage(pushMessage, shouldSkipInAppNotification, shouldBeEnergySavingIfSilent) == true)
                        {
                            return true;
                        }
                        else
                        {
                            // Logged only after the shared manager also declined, so this warning
                            // means no manager knows the name.
                            Logger.Warn($"[CrossPlatformPushManager.handlePushMessage] unknown push event: {pushMessage.EventName}, {pushMessage.Event}");
                            return false;
                        }
                }
            }
            catch (Exception exc)
            {
                // Covers any exception thrown inside the switch, such as malformed JSON or a
                // failure while mapping or resolving the group service, and reports the message as
                // not handled.
                Logger.Error($"[CrossPlatformPushManager.handlePushMessage] Exception: {exc.Message}", exc);
                return false;
            }

            // Reached by every case that ends in break, whether or not an event was actually
            // raised.
            return true;
        }

        /// <summary>
        /// Has no try/catch, so malformed JSON for a listed event name throws out of this method to
        /// the caller. It parses the payload regardless of subscribers or the chat feature flag, so
        /// it works even when HandlePushMessage would have skipped the message.
        /// </summary>
        public NotificationClickedNavigationInformation GetNotificationClickedNavigationInformation(PushMessage pushMessage)
        {
            // The null-conditional makes a null message fall to the default branch instead of
            // throwing here, and that null is then passed to the shared manager.
            switch (pushMessage?.EventName)
            {
                // Each listed case parses the payload only to read its navigation target and
                // returns straight away, never reaching the shared manager.
                case "ClientPostCreateConfirmation":
                    ClientPostCreateConfirmationEventArgs clientPostCreationEvent =
                        JsonConvert.DeserializeObject<ClientPostCreateConfirmationEventArgs>(pushMessage.Event);
                    // If the payload parses to null this returns null without asking the shared
                    // manager, unlike names that are not listed here.
                    return clientPostCreationEvent?.NotificationClickedNavigationInformation;
                case "ClientPostChangeConfirmation":
                    ClientPostChangeConfirmationEventArgs clientPostChangeEvent =
                        JsonConvert.DeserializeObject<ClientPostChangeConfirmationEventArgs>(pushMessage.Event);
                    return clientPostChangeEvent?.NotificationClickedNavigationInformation;
                case "ClientPostDeleteConfirmation":
                    ClientPostDeleteConfirmationEventArgs clientPostDeleteEvent =
                        JsonConvert.DeserializeObject<ClientPostDeleteConfirmationEventArgs>(pushMessage.Event);
                    return clientPostDeleteEvent?.NotificationClickedNavigationInformation;
                // Comment payloads carry their own navigation target, read the same way as for
                // posts.
                case "ClientCommentCreateConfirmation":
                    ClientCommentCreateConfirmationEventArgs clientCommentCreationEvent =
                        JsonConvert.DeserializeObject<ClientCommentCreateConfirmationEventArgs>(pushMessage.Event);
                    return clientCommentCreationEvent?.NotificationClickedNavigationInformation;
                case "ClientCommentChangeConfirmation":
                    ClientCommentChangeConfirmationEventArgs clientCommentChangeEvent =
                        JsonConvert.DeserializeObject<ClientCommentChangeConfirmationEventArgs>(pushMessage.Event);
                    return clientCommentChangeEvent?.NotificationClickedNavigationInformation;
                case "ClientCommentDeleteConfirmation":
                    ClientCommentDeleteConfirmationEventArgs clientCommentDeleteEvent =
                        JsonConvert.DeserializeObject<ClientCommentDeleteConfirmationEventArgs>(pushMessage.Event);
                    return clientCommentDeleteEvent?.NotificationClickedNavigationInformation;
                // Reply and comment-on-post payloads are read the same way as the confirmations
                // above.
                case "ClientReplyToCommentEvent":
                    ClientReplyToCommentEventArgs clientReplyToCommentEvent =
                        JsonConvert.DeserializeObject<ClientReplyToCommentEventArgs>(pushMessage.Event);
                    return clientReplyToCommentEvent?.NotificationClickedNavigationInformation;
                case "ClientCommentOnPostEvent":
                    ClientCommentOnPostEventArgs clientCommentOnPostEvent =
                        JsonConvert.DeserializeObject<ClientCommentOnPostEventArgs>(pushMessage.Event);
                    return clientCommentOnPostEvent?.NotificationClickedNavigationInformation;
                // Chat payloads are read even when the chat feature is disabled, since this method
                // does not check the feature flag.
                case "ClientChatMessageReceivedEvent":
                    ClientChatMessageReceivedEventArgs clientChatMessageReceivedEvent =
                        JsonConvert.DeserializeObject<ClientChatMessageReceivedEventArgs>(pushMessage.Event);
                    return clientChatMessageReceivedEvent?.NotificationClickedNavigationInformation;
                case "ClientChatReadEvent":
                    ClientChatReadEventArgs clientChatReadEvent =
                        JsonConvert.DeserializeObject<ClientChatReadEventArgs>(pushMessage.Event);
                    return clientChatReadEvent?.NotificationClickedNavigationInformation;
                // The email verification payload type also exposes the navigation property, so it
                // is handled like the event argument types.
                case "ClientPersonVerifyEmailAddressResponse":
                    ClientPersonVerifyEmailAddressResponse clientEmailVerifiedResponse =
                        JsonConvert.DeserializeObject<ClientPersonVerifyEmailAddressResponse>(pushMessage.Event);
                    return clientEmailVerifiedResponse?.NotificationClickedNavigationInformation;
                // Both pending-join outcomes are read the same way as the other payloads.
                case "ClientGroupPendingJoinAcceptConfirmation":
                    ClientGroupPendingJoinAcceptConfirmation clientGroupPendingJoinConfirmation =
                        JsonConvert.DeserializeObject<ClientGroupPendingJoinAcceptConfirmation>(pushMessage.Event);
                    return clientGroupPendingJoinConfirmation?.NotificationClickedNavigationInformation;
                case "ClientGroupPendingJoinDenyConfirmation":
                    ClientGroupPendingJoinDenyConfirmation clientGroupDenialConfirmation =
                        JsonConvert.DeserializeObject<ClientGroupPendingJoinDenyConfirmation>(pushMessage.Event);
                    return clientGroupDenialConfirmation?.NotificationClickedNavigationInformation;
                // The group membership status event is not listed here, so it lands in this branch
                // together with truly unknown names.
                default:
                    // Logged for every name not matched above, even when the shared manager then
                    // supplies an answer.
                    Logger.Warn($"[CrossPlatformPushManager.GetNotificationClickedNavigationInformation] unknown push event: {pushMessage?.EventName}, {pushMessage?.Event}");
                    break;
            }

            // Reached only from the default branch; whatever the shared manager returns, including
            // null, is passed back unchanged.
            return SharedCrossPlatformPushManager.Instance.GetNotificationClickedNavigationInformation(pushMessage);
        }

        #endregion

        #region events

        /// <summary>
        /// Attaching a handler to any of these events is what makes HandlePushMessage parse and
        /// forward the matching push type; with no handler that type is acknowledged but dropped.
        /// </summary>
        public event EventHandler<ClientPostCreateConfirmationEventArgs> PostCreated;
        public event EventHandler<ClientPostChangeConfirmationEventArgs> PostChanged;
        public event EventHandler<ClientPostDeleteConfirmationEventArgs> PostDeleted;
        public event EventHandler<ClientCommentCreateConfirmationEventArgs> CommentCreated;
        public event EventHandler<ClientCommentChangeConfirmationEventArgs> CommentChanged;
        public event EventHandler<ClientCommentDeleteConfirmationEventArgs> CommentDeleted;
        public event EventHandler<ClientReplyToCommentEventArgs> ReplyToComment;
        public event EventHandler<ClientCommentOnPostEventArgs> CommentOnPost;
        /// <summary>
        /// Raised only while the chat feature flag is enabled.
        /// </summary>
        public event EventHandler<ClientChatMessageReceivedEventArgs> ChatMessageReceived;
        public event EventHandler<ClientChatReadEventArgs> ChatMessageRead;
        /// <summary>
        /// Uses the payload type directly as the argument type, matching the case that raises it.
        /// </summary>
        public event EventHandler<ClientPersonVerifyEmailAddressResponse> EmailVerified;
        public event EventHandler<ClientGroupPendingJoinAcceptConfirmation> PendingGroupAccessGranted;
        public event EventHandler<ClientGroupPendingJoinDenyConfirmation> PendingGroupAccessDenied;
        #endregion events

        /// <summary>
        /// Not raised by HandlePushMessage; only CreateLocalNotification below raises it.
        /// </summary>
        public event EventHandler<CreateLocalNotificationEventArgs> CreateLocalNotificationEventHandler;
        /// <summary>
        /// Lets other code ask whoever subscribed to CreateLocalNotificationEventHandler to show a
        /// local notification; with no subscriber the call does nothing.
        /// </summary>
        public void CreateLocalNotification(CreateLocalNotificationEventArgs createLocalNotificationEvent)
        {
            CreateLocalNotificationEventHandler?.InvokeSafely(this, createLocalNotificationEvent);
        }

    }
}
