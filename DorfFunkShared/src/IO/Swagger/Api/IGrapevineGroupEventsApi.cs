/*
 * Declares the calls that act on groups: create, change, join, leave, delete and flag. Each action
 * takes its own request type and returns its own confirmation type. Each comes in four forms:
 * plain, ApiResponse-wrapped, and the asynchronous Task versions of both.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// The events on groups: create, change, join, leave, delete.
    /// </summary>
    public interface IGrapevineGroupEventsApi : IApiAccessor
    {
        /// <summary>
        /// Because every request type is distinct, the compiler keeps, for example, a join request
        /// from being passed to the leave call.
        /// </summary>
        ClientGroupCreateConfirmation OnGroupCreateRequestUsingPOST(ClientGroupCreateRequest request);

        ApiResponse<ClientGroupCreateConfirmation> OnGroupCreateRequestUsingPOSTWithHttpInfo(ClientGroupCreateRequest request);

        Task<ClientGroupCreateConfirmation> OnGroupCreateRequestUsingPOSTAsync(ClientGroupCreateRequest request);

        Task<ApiResponse<ClientGroupCreateConfirmation>> OnGroupCreateRequestUsingPOSTAsyncWithHttpInfo(ClientGroupCreateRequest request);

        ClientGroupChangeConfirmation OnGroupChangeRequestUsingPOST(ClientGroupChangeRequest request);

        ApiResponse<ClientGroupChangeConfirmation> OnGroupChangeRequestUsingPOSTWithHttpInfo(ClientGroupChangeRequest request);

        Task<ClientGroupChangeConfirmation> OnGroupChangeRequestUsingPOSTAsync(ClientGroupChangeRequest request);

        Task<ApiResponse<ClientGroupChangeConfirmation>> OnGroupChangeRequestUsingPOSTAsyncWithHttpInfo(ClientGroupChangeRequest request);

        /// <summary>
        /// Join and leave are separate calls with separate confirmations; leaving does not reuse
        /// the join request.
        /// </summary>
        ClientGroupJoinConfirmation OnGroupJoinRequestUsingPOST(ClientGroupJoinRequest request);

        ApiResponse<ClientGroupJoinConfirmation> OnGroupJoinRequestUsingPOSTWithHttpInfo(ClientGroupJoinRequest request);

        Task<ClientGroupJoinConfirmation> OnGroupJoinRequestUsingPOSTAsync(ClientGroupJoinRequest request);

        Task<ApiResponse<ClientGroupJoinConfirmation>> OnGroupJoinRequestUsingPOSTAsyncWithHttpInfo(ClientGroupJoinRequest request);

        ClientGroupLeaveConfirmation OnGroupLeaveRequestUsingPOST(ClientGroupLeaveRequest request);

        ApiResponse<ClientGroupLeaveConfirmation> OnGroupLeaveRequestUsingPOSTWithHttpInfo(ClientGroupLeaveRequest request);

        Task<ClientGroupLeaveConfirmation> OnGroupLeaveRequestUsingPOSTAsync(ClientGroupLeaveRequest request);

        Task<ApiResponse<ClientGroupLeaveConfirmation>> OnGroupLeaveRequestUsingPOSTAsyncWithHttpInfo(ClientGroupLeaveRequest request);

        /// <summary>
        /// Delete is sent as a request object like the other events and is answered with its own
        /// ClientGroupDeleteConfirmation.
        /// </summary>
        ClientGroupDeleteConfirmation OnGroupDeleteRequestUsingPOST(ClientGroupDeleteRequest request);

        ApiResponse<ClientGroupDeleteConfirmation> OnGroupDeleteRequestUsingPOSTWithHttpInfo(ClientGroupDeleteRequest request);

        Task<ClientGroupDeleteConfirmation> OnGroupDeleteRequestUsingPOSTAsync(ClientGroupDeleteRequest request);

        Task<ApiResponse<ClientGroupDeleteConfirmation>> OnGroupDeleteRequestUsingPOSTAsyncWithHttpInfo(ClientGroupDeleteRequest request);

        /// <summary>
        /// Flagging a group returns a ClientGroupFlagConfirmation, unlike the post and comment flag
        /// calls, whose plain forms return nothing.
        /// </summary>
        ClientGroupFlagConfirmation OnGroupFlagRequestUsingPOST(ClientGroupFlagRequest request);

        ApiResponse<ClientGroupFlagConfirmation> OnGroupFlagRequestUsingPOSTWithHttpInfo(ClientGroupFlagRequest request);

        Task<ClientGroupFlagConfirmation> OnGroupFlagRequestUsingPOSTAsync(ClientGroupFlagRequest request);

        Task<ApiResponse<ClientGroupFlagConfirmation>> OnGroupFlagRequestUsingPOSTAsyncWithHttpInfo(ClientGroupFlagRequest request);

    }
}
