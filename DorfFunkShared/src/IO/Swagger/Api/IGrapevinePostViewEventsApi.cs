/*
 * Declares the call that reports a ClientPostsViewEvent. The plain form returns nothing, and the
 * wrapped forms return ApiResponse<object>.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Reporting which posts the person has seen.
    /// </summary>
    public interface IGrapevinePostViewEventsApi : IApiAccessor
    {
        void OnPostsViewEventUsingPOST(ClientPostsViewEvent request);

        ApiResponse<object> OnPostsViewEventUsingPOSTWithHttpInfo(ClientPostsViewEvent request);

        /// <summary>
        /// System.Threading.Tasks.Task is written out in full here, but it is the same Task type
        /// used in the other interfaces.
        /// </summary>
        System.Threading.Tasks.Task OnPostsViewEventUsingPOSTAsync(ClientPostsViewEvent request);

        System.Threading.Tasks.Task<ApiResponse<Object>> OnPostsViewEventUsingPOSTAsyncWithHttpInfo(ClientPostsViewEvent request);

    }
}
