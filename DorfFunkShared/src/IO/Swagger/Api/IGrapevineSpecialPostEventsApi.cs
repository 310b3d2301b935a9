/*
 * Declares the calls that create and change special posts, in plain, ApiResponse-wrapped and
 * asynchronous forms. Unlike the other interfaces, each call here also takes an optional apiKey
 * and appVariantIdentifier, both defaulting to null. The results are the shared
 * ClientPostChangeConfirmation and ClientPostCreateConfirmation types.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Creating and changing special posts (the DorfHelfer "Hilf mit" posts).
    /// </summary>
    public interface IGrapevineSpecialPostEventsApi : IApiAccessor
    {
        /// <summary>
        /// Both optional strings come after the request. A caller that needs only
        /// appVariantIdentifier must therefore name it, or pass null for apiKey first.
        /// </summary>
        ClientPostChangeConfirmation OnSpecialPostChangeRequestUsingPOST(ClientSpecialPostChangeRequest request, string apiKey = null, string appVariantIdentifier = null);

        ApiResponse<ClientPostChangeConfirmation> OnSpecialPostChangeRequestUsingPOSTWithHttpInfo(ClientSpecialPostChangeRequest request, string apiKey = null, string appVariantIdentifier = null);

        System.Threading.Tasks.Task<ClientPostChangeConfirmation> OnSpecialPostChangeRequestUsingPOSTAsync(ClientSpecialPostChangeRequest request, string apiKey = null, string appVariantIdentifier = null);

        System.Threading.Tasks.Task<ApiResponse<ClientPostChangeConfirmation>> OnSpecialPostChangeRequestUsingPOSTAsyncWithHttpInfo(ClientSpecialPostChangeRequest request, string apiKey = null, string appVariantIdentifier = null);

        /// <summary>
        /// Create returns ClientPostCreateConfirmation, the same type that the happening and
        /// suggestion creation calls return.
        /// </summary>
        ClientPostCreateConfirmation OnSpecialPostCreateRequestUsingPOST(ClientSpecialPostCreateRequest request, string apiKey = null, string appVariantIdentifier = null);

        ApiResponse<ClientPostCreateConfirmation> OnSpecialPostCreateRequestUsingPOSTWithHttpInfo(ClientSpecialPostCreateRequest request, string apiKey = null, string appVariantIdentifier = null);

        System.Threading.Tasks.Task<ClientPostCreateConfirmation> OnSpecialPostCreateRequestUsingPOSTAsync(ClientSpecialPostCreateRequest request, string apiKey = null, string appVariantIdentifier = null);

        System.Threading.Tasks.Task<ApiResponse<ClientPostCreateConfirmation>> OnSpecialPostCreateRequestUsingPOSTAsyncWithHttpInfo(ClientSpecialPostCreateRequest request, string apiKey = null, string appVariantIdentifier = null);

    }
}
