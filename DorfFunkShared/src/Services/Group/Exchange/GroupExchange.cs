/*
 * Routes group operations to the group REST API in two ways. Reads (the group list, a single
 * group, member pages and admins) are wrapped in the base class's RunAuthorizedAsync and return
 * their data directly. Join, leave, create, change, flag and delete are built into request objects
 * and passed to the base class's SendRequestAsync. The constructor registers queue status
 * listeners for the join, leave, create, change and delete request types, and the finalizer
 * removes them. When the queue reports an outcome, DequeueSuccessful or DequeueFailed matches the
 * request by its runtime type and raises the matching success or failure event, so queued results
 * reach subscribers through these events.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.Service.Base.Exchange;
using RENLAVO.PlatformComponents.Service.Base.Util;
using DorfFunkShared.Services.Group.Model;
using IO.Swagger.Api;
using IO.Swagger.Model;

namespace DorfFunkShared.Services.Group.Exchange
{
    public sealed class GroupExchange : OfflineCapableRestExchangeBase, IGroupExchange
    {
        private readonly IGrapevineGroupApi _api;

        public event EventHandler<SendJoinGroupSuccessfulEventArgs> OnJoinGroupSuccessful;
        public event EventHandler<ExchangeFailedEventArgs<ClientGroupJoinRequest>> OnSendJoinGroupFailed;

        public event EventHandler<ExchangeSuccessfulEventArgs<ClientGroupLeaveRequest, ClientGroupLeaveConfirmation>> OnLeaveGroupSuccessful;
        public event EventHandler<ExchangeFailedEventArgs<ClientGroupLeaveRequest>> OnSendLeaveGroupFailed;

        public event EventHandler<ExchangeSuccessfulEventArgs<ClientGroupCreateRequest, ClientGroupCreateConfirmation>> OnCreateGroupSuccessful;
        public event EventHandler<ExchangeFailedEventArgs<ClientGroupCreateRequest>> OnSendCreateGroupFailed;

        public event EventHandler<ExchangeSuccessfulEventArgs<ClientGroupChangeRequest, ClientGroupChangeConfirmation>> OnChangeGroupSuccessful;
        public event EventHandler<ExchangeFailedEventArgs<ClientGroupChangeRequest>> OnSendChangeGroupFailed;

        public event EventHandler<ExchangeSuccessfulEventArgs<ClientGroupDeleteRequest, ClientGroupDeleteConfirmation>> OnDeleteGroupSuccessful;
        public event EventHandler<ExchangeFailedEventArgs<ClientGroupDeleteRequest>> OnSendDeleteGroupFailed;

        #region Constructors

        /// <summary>
        /// Each registration here has a matching unregister in the finalizer. A new queued request
        /// type needs a line in both places and a case in both Dequeue overrides, or its outcome is
        /// never turned into one of this class's events.
        /// </summary>
        public GroupExchange(IRestExchangeContext context, IEventQueue eventQueue, IGrapevineGroupApi api)
            : base(context, eventQueue)
        {
            Check.ArgumentIsNotNull(api, nameof(api));

            _api = api;

            RegisterQueueStatusListener(typeof(ClientGroupJoinRequest));
            RegisterQueueStatusListener(typeof(ClientGroupLeaveRequest));
            RegisterQueueStatusListener(typeof(ClientGroupCreateRequest));
            RegisterQueueStatusListener(typeof(ClientGroupChangeRequest));
            RegisterQueueStatusListener(typeof(ClientGroupDeleteRequest));
        }

        /// <summary>
        /// This runs only when the garbage collector finalizes the instance, so the listeners stay
        /// registered until then, not merely until callers stop using the object.
        /// </summary>
        ~GroupExchange()
        {
            UnregisterQueueStatusListener(typeof(ClientGroupJoinRequest));
            UnregisterQueueStatusListener(typeof(ClientGroupLeaveRequest));
            UnregisterQueueStatusListener(typeof(ClientGroupCreateRequest));
            UnregisterQueueStatusListener(typeof(ClientGroupChangeRequest));
            UnregisterQueueStatusListener(typeof(ClientGroupDeleteRequest));
        }

        #endregion

        #region Notifications

        /// <summary>
        /// Each Notify method raises its event only when it has subscribers; with none, the outcome
        /// is dropped. The join variant wraps the pair in SendJoinGroupSuccessfulEventArgs, whose
        /// NewStatus reads the membership status of the confirmed group.
        /// </summary>
        private void NotifySendJoinGroupSuccessful(ClientGroupJoinRequest requestObject, ClientGroupJoinConfirmation confirmationObject)
        {
            OnJoinGroupSuccessful?.Invoke(this, new SendJoinGroupSuccessfulEventArgs(requestObject, confirmationObject));
        }

        private void NotifySendJoinGroupFailed(ClientGroupJoinRequest requestObject, Exception exception)
        {
            OnSendJoinGroupFailed?.Invoke(this, new ExchangeFailedEventArgs<ClientGroupJoinRequest>(requestObject, exception));
        }

        private void NotifySendLeaveGroupSuccessful(ClientGroupLeaveRequest requestObject, ClientGroupLeaveConfirmation confirmationObject)
        {
            OnLeaveGroupSuccessful?.Invoke(this, new ExchangeSuccessfulEventArgs<ClientGroupLeaveRequest, ClientGroupLeaveConfirmation>(requestObject, confirmationObject));
        }

        private void NotifySendLeaveGroupFailed(ClientGroupLeaveRequest requestObject, Exception exception)
        {
            OnSendLeaveGroupFailed?.Invoke(this, new ExchangeFailedEventArgs<ClientGroupLeaveRequest>(requestObject, exception));
        }

        private void NotifySendCreateGroupSuccessful(ClientGroupCreateRequest requestObject, ClientGroupCreateConfirmation confirmationObject)
        {
            OnCreateGroupSuccessful?.Invoke(this, new ExchangeSuccessfulEventArgs<ClientGroupCreateRequest, ClientGroupCreateConfirmation>(requestObject, confirmationObject));
        }

        private void NotifySendCreateGroupFailed(ClientGroupCreateRequest requestObject, Exception exception)
        {
            OnSendCreateGroupFailed?.Invoke(this, new ExchangeFailedEventArgs<ClientGroupCreateRequest>(requestObject, exception));
        }

        private void NotifySendChangeGroupSuccessful(ClientGroupChangeRequest requestObject, ClientGroupChangeConfirmation confirmationObject)
        {
            OnChangeGroupSuccessful?.Invoke(this, new ExchangeSuccessfulEventArgs<ClientGroupChangeRequest, ClientGroupChangeConfirmation>(requestObject, confirmationObject));
        }

        private void NotifySendChangeGroupFailed(ClientGroupChangeRequest requestObject, Exception exception)
        {
            OnSendChangeGroupFailed?.Invoke(this, new ExchangeFailedEventArgs<ClientGroupChangeRequest>(requestObject, exception));
        }

        private void NotifySendDeleteGroupSuccessful(ClientGroupDeleteRequest requestObject, ClientGroupDeleteConfirmation confirmationObject)
        {
            OnDeleteGroupSuccessful?.Invoke(this, new ExchangeSuccessfulEventArgs<ClientGroupDeleteRequest, ClientGroupDeleteConfirmation>(requestObject, confirmationObject));
        }

        private void NotifySendDeleteGroupFailed(ClientGroupDeleteRequest requestObject, Exception exception)
        {
            OnSendDeleteGroupFailed?.Invoke(this, new ExchangeFailedEventArgs<ClientGroupDeleteRequest>(requestObject, exception));
        }

        #endregion

        #region Queue status handling

        /// <summary>
        /// This is called with a dequeued request and the server's confirmation. The pattern match
        /// on the request's runtime type picks the confirmation type to cast to and the event to
        /// raise.
        /// </summary>
        public override void DequeueSuccessful(IQueueableEvent requestObject, object confirmationObject)
        {
            switch (requestObject)
            {
                case ClientGroupJoinRequest joinRequest:
                    // A direct cast: a confirmation of another type throws InvalidCastException
                    // here and no event is raised.
                    var joinConfirmation = (ClientGroupJoinConfirmation) confirmationObject;

                    // Fehler im Backend: Membershepstatus wird bei Requester nicht richtig gesetzt.
                    var joinedGroup = joinConfirmation.Group;
                    // PENDING is filled in only when no status came back, so a status sent by the
                    // server is kept. Subscribers that read Group directly then see the same value
                    // that NewStatus reports.
                    if (!joinedGroup.MembershipStatusEnumValue.HasValue)
                    {
                        joinedGroup.MembershipStatusEnumValue = ClientGroup.MembershipStatusEnum.PENDING;
                    }

                    NotifySendJoinGroupSuccessful(joinRequest, joinConfirmation);
                    break;

                case ClientGroupLeaveRequest leaveRequest:
                    // A direct cast, as with join, so a confirmation of another type throws here.
                    var leaveConfirmation = (ClientGroupLeaveConfirmation) confirmationObject;
                    NotifySendLeaveGroupSuccessful(leaveRequest, leaveConfirmation);
                    break;

                case ClientGroupCreateRequest createRequest:
                    // With the as-cast, a confirmation of another type becomes null, and the event
                    // is still raised with that null. The change and delete cases below behave the
                    // same way.
                    var createConfirmation = confirmationObject as ClientGroupCreateConfirmation;
                    NotifySendCreateGroupSuccessful(createRequest, createConfirmation);
                    break;

                case ClientGroupChangeRequest changeRequest:
                    var changeConfirmation = confirmationObject as ClientGroupChangeConfirmation;
                    NotifySendChangeGroupSuccessful(changeRequest, changeConfirmation);
                    break;

                case ClientGroupDeleteRequest deleteRequest:
                    var deletConfirmation = confirmationObject as ClientGroupDeleteConfirmation;
                    NotifySendDeleteGroupSuccessful(deleteRequest, deletConfirmation);
                    break;

                // Request types without a case here, such as ClientGroupFlagRequest, get the base
                // class's handling instead of an event from this class.
                default:
                    base.DequeueSuccessful(requestObject, confirmationObject);
                    break;
            }
        }

        /// <summary>
        /// This mirrors DequeueSuccessful: the exception from the failed send goes to the failure
        /// event of the matching request type, and other types fall through to the base class.
        /// </summary>
        public override void DequeueFailed(IQueueableEvent requestObject, Exception exception)
        {
            switch (requestObject)
            {
                case ClientGroupJoinRequest joinRequest:
                    NotifySendJoinGroupFailed(joinRequest, exception);
                    break;

                case ClientGroupLeaveRequest leaveRequest:
                    NotifySendLeaveGroupFailed(leaveRequest, exception);
                    break;

                case ClientGroupCreateRequest createRequest:
                    NotifySendCreateGroupFailed(createRequest, exception);
                    break;

                case ClientGroupChangeRequest changeRequest:
                    NotifySendChangeGroupFailed(changeRequest, exception);
                    break;

                case ClientGroupDeleteRequest deleteRequest:
                    NotifySendDeleteGroupFailed(deleteRequest, exception);
                    break;

                default:
                    base.DequeueFailed(requestObject, exception);
                    break;
            }
        }

        #endregion

        #region Implementation of IGroupExchange

        #region Api Requests

        public Task<IEnumerable<ClientGroup>> GetGroupsAsync()
        {
            // The async lambda awaits with ConfigureAwait(false), so the continuation does not
            // resume on the caller's synchronization context.
            return RunAuthorizedAsync(async () => await _api.GetAllAvailableGroupsUsingGETAsync().ConfigureAwait(false));
        }

        public Task<ClientGroup> GetGroupAsync(string groupId)
        {
            // The method is not async, so if this check throws, the exception reaches the caller
            // directly rather than through the returned Task.
            Check.ArgumentIsValidId(groupId, nameof(groupId));

            return RunAuthorizedAsync(() => _api.GetGroupByIdUsingGETAsync(groupId));
        }

        public Task<ClientGroupMembersPage> GetGroupMembersPageAsync(string groupId, int pageNumber, int pageSize)
        {
            return RunAuthorizedAsync(async () =>
                                      {
                                          // Named arguments map pageSize to size and pageNumber to
                                          // page, so the API's parameter order does not have to
                                          // match this method's.
                                          var memberPage = await _api.GetAllMembersByGroupIdUsingGETAsync(groupId, size: pageSize, page: pageNumber).ConfigureAwait(false);
                                          // The requested id is stamped onto the returned page so
                                          // that a caller holding pages of several groups can tell
                                          // which group each page belongs to.
                                          memberPage.GroupId = groupId;

                                          return memberPage;
                                      });
        }

        public Task<List<ClientPersonReference>> GetGroupAdminsAsync(string groupId)
        {
            // The explicit type argument fixes the result type of the wrapped call as
            // List<ClientPersonReference>.
            return RunAuthorizedAsync<List<ClientPersonReference>>(async () => await _api.GetAllGroupAdminsByGroupIdUsingGETAsync(groupId).ConfigureAwait(false));
        }

        #endregion

        #region Queueables

        public Task SendJoinGroupAsync(string groupId, string memberIntroductionText)
        {
            Check.ArgumentIsValidId(groupId, nameof(groupId));
            // Only the id is checked; the introduction text is passed on as given.
            var joinRequest = new ClientGroupJoinRequest(groupId, memberIntroductionText);
            return SendRequestAsync(joinRequest);
        }

        public Task SendLeaveGroupAsync(string groupId)
        {
            Check.ArgumentIsValidId(groupId, nameof(groupId));

            var leaveRequest = new ClientGroupLeaveRequest(groupId);

            return SendRequestAsync(leaveRequest);
        }

        public Task SendCreateGroupAsync(string description = null, List<string> excludedGeoAreaIds = null, Accessibility accessibility = default,
                                         ContentVisibility contentVisibility = default, Visibility visibility = default, List<string> includedGeoAreaIds = null,
                                         string logoTemporaryMediaItemId = null, string mainGeoAreaId = null, string name = null, string shortName = null)
        {
            // Only name, includedGeoAreaIds and mainGeoAreaId are checked; every other argument
            // may stay at its default. The checks run before the request is built.
            Check.ArgumentIsNotNullAndNotEmpty(name, nameof(name));
            Check.ArgumentIsNotEmpty(includedGeoAreaIds, nameof(includedGeoAreaIds));
            Check.ArgumentIsNotNullAndNotEmpty(mainGeoAreaId, nameof(mainGeoAreaId));

            // The enum casts convert by numeric value, so Accessibility, ContentVisibility and
            // Visibility must line up value for value with the generated request enums. For
            // example, an Accessibility member with value 1 becomes whichever
            // GroupAccessibilityEnum member has value 1, and default maps to value 0.
            var request = new ClientGroupCreateRequest(
                                                       description,
                                                       excludedGeoAreaIds,
                                                       (ClientGroupCreateRequest.GroupAccessibilityEnum) accessibility,
                                                       (ClientGroupCreateRequest.GroupContentVisibilityEnum) contentVisibility,
                                                       (ClientGroupCreateRequest.GroupVisibilityEnum) visibility,
                                                       includedGeoAreaIds,
                                                       logoTemporaryMediaItemId,
                                                       mainGeoAreaId,
                                                       name,
                                                       shortName);

            return SendRequestAsync(request);
        }

        public Task SendChangeGroupAsync(string description = null, List<string> excludedGeoAreaIds = null, Accessibility accessibility = default,
                                         ContentVisibility contentVisibility = default, string groupId = null, Visibility visibility = default,
                                         List<string> includedGeoAreaIds = null, ClientMediaItemPlaceHolder logo = null, string mainGeoAreaId = null, string name = null,
                                         string shortName = null)
        {
            // The same checks as for create, plus the id of the group to change.
            Check.ArgumentIsValidId(groupId, nameof(groupId));
            Check.ArgumentIsNotNullAndNotEmpty(name, nameof(name));
            Check.ArgumentIsNotEmpty(includedGeoAreaIds, nameof(includedGeoAreaIds));
            Check.ArgumentIsNotNullAndNotEmpty(mainGeoAreaId, nameof(mainGeoAreaId));

            // The arguments are positional: groupId sits between contentVisibility and visibility.
            // Several neighbouring parameters are strings, so moving one of them still compiles
            // but fills the wrong field. The logo is passed as a ClientMediaItemPlaceHolder, not
            // as a temporary media item id as in create.
            var request = new ClientGroupChangeRequest(
                                                       description,
                                                       excludedGeoAreaIds,
                                                       (ClientGroupChangeRequest.GroupAccessibilityEnum) accessibility,
                                                       (ClientGroupChangeRequest.GroupContentVisibilityEnum) contentVisibility,
                                                       groupId,
                                                       (ClientGroupChangeRequest.GroupVisibilityEnum) visibility,
                                                       includedGeoAreaIds,
                                                       logo,
                                                       mainGeoAreaId,
                                                       name,
                                                       shortName);

            return SendRequestAsync(request);
        }

        /// <summary>
        /// Flag requests are sent like the others, but their type is not registered in the
        /// constructor and has no case in the Dequeue overrides, so no event of this class reports
        /// their outcome.
        /// </summary>
        public Task SendFlagGroupAsync(string groupId, string comment = null)
        {
            Check.ArgumentIsValidId(groupId, nameof(groupId));

            // The constructor takes the comment first and groupId second, the reverse of this
            // method's parameters.
            var request = new ClientGroupFlagRequest(comment, groupId);

            return SendRequestAsync(request);
        }

        public Task SendDeleteGroupAsync(string groupId)
        {
            // Only the id is validated; the request carries nothing else, and its outcome arrives
            // through the delete events.
            Check.ArgumentIsValidId(groupId, nameof(groupId));

            var request = new ClientGroupDeleteRequest(groupId);

            return SendRequestAsync(request);
        }

        #endregion

        #endregion
    }
}
