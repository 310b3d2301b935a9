/*
 * Declares the calls that create and change happenings, in plain, ApiResponse-wrapped and
 * asynchronous forms.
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
    /// Creating and changing happenings.
    /// </summary>
    public interface IGrapevineHappeningPostEventsApi : IApiAccessor
    {
        /// <summary>
        /// Creating a happening returns the general ClientPostCreateConfirmation. Suggestion and
        /// special-post creation return the same type, so one handler can treat all three results
        /// alike.
        /// </summary>
        ClientPostCreateConfirmation OnHappeningCreateRequestUsingPOST(ClientHappeningCreateRequest request);

        ApiResponse<ClientPostCreateConfirmation> OnHappeningCreateRequestUsingPOSTWithHttpInfo(ClientHappeningCreateRequest request);

        Task<ClientPostCreateConfirmation> OnHappeningCreateRequestUsingPOSTAsync(ClientHappeningCreateRequest request);

        Task<ApiResponse<ClientPostCreateConfirmation>> OnHappeningCreateRequestUsingPOSTAsyncWithHttpInfo(ClientHappeningCreateRequest request);

        /// <summary>
        /// Changing a happening likewise returns the shared ClientPostChangeConfirmation, while the
        /// request type stays specific to happenings.
        /// </summary>
        ClientPostChangeConfirmation OnHappeningChangeRequestUsingPOST(ClientHappeningChangeRequest request);

        ApiResponse<ClientPostChangeConfirmation> OnHappeningChangeRequestUsingPOSTWithHttpInfo(ClientHappeningChangeRequest request);

        Task<ClientPostChangeConfirmation> OnHappeningChangeRequestUsingPOSTAsync(ClientHappeningChangeRequest request);

        Task<ApiResponse<ClientPostChangeConfirmation>> OnHappeningChangeRequestUsingPOSTAsyncWithHttpInfo(ClientHappeningChangeRequest request);

    }
}
