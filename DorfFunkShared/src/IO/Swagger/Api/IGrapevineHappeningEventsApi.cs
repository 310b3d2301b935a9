/*
 * Declares the calls that confirm and revoke participation in a happening. Each takes its own
 * request type and returns its own confirmation, in plain, ApiResponse-wrapped and asynchronous
 * forms.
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
    /// Taking part in happenings: confirm and revoke.
    /// </summary>
    public interface IGrapevineHappeningEventsApi : IApiAccessor
    {
        /// <summary>
        /// The confirm and revoke results are different types, so code that handles both must treat
        /// ClientHappeningParticipationConfirmConfirmation and
        /// ClientHappeningParticipationRevokeConfirmation separately.
        /// </summary>
        ClientHappeningParticipationConfirmConfirmation OnHappeningParticipationConfirmRequestUsingPOST(ClientHappeningParticipationConfirmRequest request);

        ApiResponse<ClientHappeningParticipationConfirmConfirmation> OnHappeningParticipationConfirmRequestUsingPOSTWithHttpInfo(ClientHappeningParticipationConfirmRequest request);

        Task<ClientHappeningParticipationConfirmConfirmation> OnHappeningParticipationConfirmRequestUsingPOSTAsync(ClientHappeningParticipationConfirmRequest request);

        Task<ApiResponse<ClientHappeningParticipationConfirmConfirmation>> OnHappeningParticipationConfirmRequestUsingPOSTAsyncWithHttpInfo(ClientHappeningParticipationConfirmRequest request);

        /// <summary>
        /// Revoking is its own call with a ClientHappeningParticipationRevokeRequest, not the
        /// confirm call with a switch set.
        /// </summary>
        ClientHappeningParticipationRevokeConfirmation OnHappeningParticipationRevokeRequestUsingPOST(ClientHappeningParticipationRevokeRequest request);

        ApiResponse<ClientHappeningParticipationRevokeConfirmation> OnHappeningParticipationRevokeRequestUsingPOSTWithHttpInfo(ClientHappeningParticipationRevokeRequest request);

        Task<ClientHappeningParticipationRevokeConfirmation> OnHappeningParticipationRevokeRequestUsingPOSTAsync(ClientHappeningParticipationRevokeRequest request);

        Task<ApiResponse<ClientHappeningParticipationRevokeConfirmation>> OnHappeningParticipationRevokeRequestUsingPOSTAsyncWithHttpInfo(ClientHappeningParticipationRevokeRequest request);

    }
}
