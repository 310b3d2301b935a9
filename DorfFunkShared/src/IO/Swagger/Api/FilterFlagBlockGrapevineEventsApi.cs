using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Flagging (reporting) posts and comments.
    /// </summary>
    public class FilterFlagBlockGrapevineEventsApi : IFilterFlagBlockGrapevineEventsApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public FilterFlagBlockGrapevineEventsApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public FilterFlagBlockGrapevineEventsApi(SharedConfiguration configuration = null)
        {
            this.Configuration = configuration ?? SharedConfiguration.Default;
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
            if (this.Configuration.ApiClient.Configuration == null)
            {
                this.Configuration.ApiClient.Configuration = this.Configuration;
            }
        }

        /// <summary>
        /// The configuration the requests are built and sent with.
        /// </summary>
        public SharedConfiguration Configuration { get; set; }

        /// <summary>
        /// Decides from each response whether the call failed. Only a single delegate is
        /// accepted, since only one exception can be thrown; null turns the check off.
        /// </summary>
        public ExceptionFactory ExceptionFactory
        {
            get
            {
                if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                {
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                }
                return _exceptionFactory;
            }
            set { _exceptionFactory = value; }
        }

        /// <summary>
        /// The base URL the requests go to.
        /// </summary>
        public string GetBasePath()
        {
            return this.Configuration.ApiClient.RestClient.BaseUrl.ToString();
        }

        /// <summary>
        /// POST /filter/event/postFlagRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public void PostFlagRequestUsingPOST(ClientPostFlagRequest request)
        {
            PostFlagRequestUsingPOSTRequest(request).Send<object>(false);
        }

        /// <summary>
        /// POST /filter/event/postFlagRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<Object> PostFlagRequestUsingPOSTWithHttpInfo(ClientPostFlagRequest request)
        {
            return PostFlagRequestUsingPOSTRequest(request).Send<Object>(false);
        }

        /// <summary>
        /// POST /filter/event/postFlagRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task PostFlagRequestUsingPOSTAsync(ClientPostFlagRequest request)
        {
            await PostFlagRequestUsingPOSTRequest(request).SendAsync<object>(false).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /filter/event/postFlagRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<Object>> PostFlagRequestUsingPOSTAsyncWithHttpInfo(ClientPostFlagRequest request)
        {
            return await PostFlagRequestUsingPOSTRequest(request).SendAsync<Object>(false).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /filter/event/postFlagRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<Object>> PostFlagRequestUsingPOSTWithHttpInfoAsync(ClientPostFlagRequest request)
        {
            return await PostFlagRequestUsingPOSTRequest(request).SendAsync<Object>(false).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /filter/event/commentFlagRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public void CommentFlagRequestUsingPOST(ClientCommentFlagRequest request)
        {
            CommentFlagRequestUsingPOSTRequest(request).Send<object>(false);
        }

        /// <summary>
        /// POST /filter/event/commentFlagRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<Object> CommentFlagRequestUsingPOSTWithHttpInfo(ClientCommentFlagRequest request)
        {
            return CommentFlagRequestUsingPOSTRequest(request).Send<Object>(false);
        }

        /// <summary>
        /// POST /filter/event/commentFlagRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task CommentFlagRequestUsingPOSTAsync(ClientCommentFlagRequest request)
        {
            await CommentFlagRequestUsingPOSTRequest(request).SendAsync<object>(false).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /filter/event/commentFlagRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<Object>> CommentFlagRequestUsingPOSTAsyncWithHttpInfo(ClientCommentFlagRequest request)
        {
            return await CommentFlagRequestUsingPOSTRequest(request).SendAsync<Object>(false).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /filter/event/commentFlagRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<Object>> CommentFlagRequestUsingPOSTWithHttpInfoAsync(ClientCommentFlagRequest request)
        {
            return await CommentFlagRequestUsingPOSTRequest(request).SendAsync<Object>(false).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /filter/event/postFlagRequest
        /// </summary>
        private ApiRequest PostFlagRequestUsingPOSTRequest(ClientPostFlagRequest request)
        {
            var apiRequest = new ApiRequest(this, "PostFlagRequestUsingPOST", Method.POST, "/filter/event/postFlagRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            return apiRequest;
        }

        /// <summary>
        /// POST /filter/event/commentFlagRequest
        /// </summary>
        private ApiRequest CommentFlagRequestUsingPOSTRequest(ClientCommentFlagRequest request)
        {
            var apiRequest = new ApiRequest(this, "CommentFlagRequestUsingPOST", Method.POST, "/filter/event/commentFlagRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            return apiRequest;
        }

    }
}
