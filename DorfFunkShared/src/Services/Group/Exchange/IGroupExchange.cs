/*
 * Client-side group calls against the backend. Reads return the fetched data directly and are
 * marked as not supporting offline use. The Send methods are marked as supporting it and return a
 * bare Task, so their outcome is reported through the paired success and failure events. Each
 * successful event carries the request type and its confirmation type, and each failed event
 * carries the request type.
 */
using RENLAVO.PlatformComponents.Service.Base.Exchange;
using DorfFunkShared.Services.Group.Model;
using IO.Swagger.Model;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DorfFunkShared.Services.Group.Exchange
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints from client.
    /// </summary>
    public interface IGroupExchange
    {
        /// <summary>
        /// Unlike the other success events, join uses its own event-args type rather than
        /// ExchangeSuccessfulEventArgs.
        /// </summary>
        [PublicAPI]
        event EventHandler<SendJoinGroupSuccessfulEventArgs> OnJoinGroupSuccessful;

        [PublicAPI]
        event EventHandler<ExchangeFailedEventArgs<ClientGroupJoinRequest>> OnSendJoinGroupFailed;

        [PublicAPI]
        event EventHandler<ExchangeSuccessfulEventArgs<ClientGroupLeaveRequest, ClientGroupLeaveConfirmation>> OnLeaveGroupSuccessful;

        [PublicAPI]
        event EventHandler<ExchangeFailedEventArgs<ClientGroupLeaveRequest>> OnSendLeaveGroupFailed;

        [PublicAPI]
        event EventHandler<ExchangeSuccessfulEventArgs<ClientGroupCreateRequest, ClientGroupCreateConfirmation>> OnCreateGroupSuccessful;

        [PublicAPI]
        event EventHandler<ExchangeFailedEventArgs<ClientGroupCreateRequest>> OnSendCreateGroupFailed;

        [PublicAPI]
        event EventHandler<ExchangeSuccessfulEventArgs<ClientGroupChangeRequest, ClientGroupChangeConfirmation>> OnChangeGroupSuccessful;

        [PublicAPI]
        event EventHandler<ExchangeFailedEventArgs<ClientGroupChangeRequest>> OnSendChangeGroupFailed;

        [PublicAPI]
        event EventHandler<ExchangeSuccessfulEventArgs<ClientGroupDeleteRequest, ClientGroupDeleteConfirmation>> OnDeleteGroupSuccessful;

        [PublicAPI]
        event EventHandler<ExchangeFailedEventArgs<ClientGroupDeleteRequest>> OnSendDeleteGroupFailed;

        [SupportsOffline(false)]
        Task<IEnumerable<ClientGroup>> GetGroupsAsync();

        [SupportsOffline(false)]
        Task<ClientGroup> GetGroupAsync(string groupId);

        /// <summary>
        /// Members are fetched one page at a time, selected by pageNumber and pageSize.
        /// </summary>
        [SupportsOffline(false)]
        Task<ClientGroupMembersPage> GetGroupMembersPageAsync(string groupId, int pageNumber, int pageSize);

        [SupportsOffline(false)]
        Task<List<ClientPersonReference>> GetGroupAdminsAsync(string groupId);

        [SupportsOffline(true)]
        Task SendJoinGroupAsync(string groupId, string memberIntroductionText);

        [SupportsOffline(true)]
        Task SendLeaveGroupAsync(string groupId);

        /// <summary>
        /// Every parameter is optional, and the logo is given as a temporary media item id, whereas
        /// SendChangeGroupAsync takes a ClientMediaItemPlaceHolder instead.
        /// </summary>
        [SupportsOffline(true)]
        Task SendCreateGroupAsync(string description = default, List<string> excludedGeoAreaIds = default, Accessibility accessibility = default, ContentVisibility contentVisibility = default, Visibility visibility = default, List<string> includedGeoAreaIds = default, string logoTemporaryMediaItemId = default, string mainGeoAreaId = default, string name = default, string shortName = default);

        /// <summary>
        /// groupId is itself optional here and sits between other defaulted parameters, so passing
        /// it by name keeps the call unambiguous.
        /// </summary>
        [SupportsOffline(true)]
        Task SendChangeGroupAsync(string description = default, List<string> excludedGeoAreaIds = default, Accessibility accessibility = default, ContentVisibility contentVisibility = default, string groupId = default, Visibility visibility = default, List<string> includedGeoAreaIds = default, ClientMediaItemPlaceHolder logo = default, string mainGeoAreaId = default, string name = default, string shortName = default);

        /// <summary>
        /// Flagging has no success or failure event in this interface.
        /// </summary>
        [SupportsOffline(true)]
        Task SendFlagGroupAsync(string groupId, string comment = default);

        [SupportsOffline(true)]
        Task SendDeleteGroupAsync(string groupId);
    }

}
