/*
 * Builds and sends four comment events as JSON POSTs: change, create, delete, and delete of all
 * comments on a post. Each public operation hands its arguments to one private builder, which
 * passes this instance, an operation name, the method and a fixed path to ApiRequest, then
 * attaches the body and header values. The public overloads differ only in calling Send or
 * SendAsync and in returning the whole ApiResponse or just its Data. A constructor sets
 * Configuration and ExceptionFactory before any builder can run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;
using System.Linq;

namespace IO.Swagger.Api
{
    /// <summary>
    /// The events on comments: create, change, delete, delete all of a post.
    /// </summary>
    public class GrapevinecommenteventsApi : IGrapevinecommenteventsApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public GrapevinecommenteventsApi(string basePath)
        {
            // Builds a new ApiClient on basePath and wraps it in a new SharedConfiguration, so
            // this instance does not hold the SharedConfiguration.Default object.
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            // The field starts as a delegate that returns null for every response; this replaces
            // it with the shared default through the setter, which does no multicast check.
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public GrapevinecommenteventsApi(SharedConfiguration configuration = null)
        {
            // With no argument, every instance made this way holds the same
            // SharedConfiguration.Default object, so a change made to it through one instance is
            // seen by all of them.
            this.Configuration = configuration ?? SharedConfiguration.Default;
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
            // The back-link from the client to its configuration is filled in only when empty, so
            // a client already tied to some configuration keeps that link even when wrapped in a
            // different one here.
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
                // The check runs on read, not on write: a delegate combined from two handlers can
                // be assigned without error, and every later read throws
                // InvalidOperationException. A null field skips the check through the
                // short-circuit and is returned as null.
                if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                {
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                }
                return _exceptionFactory;
            }
            // Accepts any value, null and combined delegates included; only the getter rejects the
            // latter.
            set { _exceptionFactory = value; }
        }

        /// <summary>
        /// The base URL the requests go to.
        /// </summary>
        public string GetBasePath()
        {
            // Reads the URL from the RestClient inside the current ApiClient on each call, so it
            // follows any later change to Configuration or to that client's BaseUrl.
            return this.Configuration.ApiClient.RestClient.BaseUrl.ToString();
        }

        /// <summary>
        /// POST /grapevine/event/commentChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientCommentChangeConfirmation OnCommentChangeRequestUsingPOST(ClientCommentChangeRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Returns only the Data of the response; it shares its builder with the WithHttpInfo
            // form, so both send the same request for the same arguments.
            return OnCommentChangeRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).Send<ClientCommentChangeConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/commentChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientCommentChangeConfirmation> OnCommentChangeRequestUsingPOSTWithHttpInfo(ClientCommentChangeRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Returns the ApiResponse that Send gives back, not just its Data property.
            return OnCommentChangeRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).Send<ClientCommentChangeConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/commentCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientCommentCreateConfirmation OnCommentCreateRequestUsingPOST(ClientCommentCreateRequest clientRequest, string authorization = null, string appVariantIdentifier = null)
        {
            // Create is the only builder whose body parameter is named clientRequest; the name
            // string passed to Require in its builder matches that parameter name.
            return OnCommentCreateRequestUsingPOSTRequest(clientRequest, authorization, appVariantIdentifier).Send<ClientCommentCreateConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/commentCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientCommentCreateConfirmation> OnCommentCreateRequestUsingPOSTWithHttpInfo(ClientCommentCreateRequest clientRequest, string authorization = null, string appVariantIdentifier = null)
        {
            // Same request as the Data-only create form, with the whole ApiResponse returned.
            return OnCommentCreateRequestUsingPOSTRequest(clientRequest, authorization, appVariantIdentifier).Send<ClientCommentCreateConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/commentDeleteRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientCommentDeleteConfirmation OnCommentDeleteRequestUsingPOST(ClientCommentDeleteRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Delete sends a ClientCommentDeleteRequest body with the same two optional headers as
            // change and create.
            return OnCommentDeleteRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).Send<ClientCommentDeleteConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/commentDeleteRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientCommentDeleteConfirmation> OnCommentDeleteRequestUsingPOSTWithHttpInfo(ClientCommentDeleteRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Returns the ApiResponse of the delete request instead of its Data.
            return OnCommentDeleteRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).Send<ClientCommentDeleteConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/commentDeleteAllForPostRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public void OnCommentDeleteAllForPostRequestUsingPOST(ClientCommentDeleteAllForPostRequest request, string appVariantIdentifier = null)
        {
            // Returns nothing, since the response from Send is dropped; a caller that needs the
            // response must use the WithHttpInfo form. Delete-all takes no authorization argument,
            // and unlike the other three operations it passes false to Send and asks for object.
            OnCommentDeleteAllForPostRequestUsingPOSTRequest(request, appVariantIdentifier).Send<object>(false);
        }

        /// <summary>
        /// POST /grapevine/event/commentDeleteAllForPostRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<Object> OnCommentDeleteAllForPostRequestUsingPOSTWithHttpInfo(ClientCommentDeleteAllForPostRequest request, string appVariantIdentifier = null)
        {
            // Same request as the void form; the response is typed as Object, so Data carries no
            // model type.
            return OnCommentDeleteAllForPostRequestUsingPOSTRequest(request, appVariantIdentifier).Send<Object>(false);
        }

        /// <summary>
        /// POST /grapevine/event/commentChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ClientCommentChangeConfirmation> OnCommentChangeRequestUsingPOSTAsync(ClientCommentChangeRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // ConfigureAwait(false) lets the continuation that reads Data run without returning to
            // the caller's synchronization context.
            return (await OnCommentChangeRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).SendAsync<ClientCommentChangeConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/commentChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<ClientCommentChangeConfirmation>> OnCommentChangeRequestUsingPOSTAsyncWithHttpInfo(ClientCommentChangeRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Awaits SendAsync and returns the whole response, with the same context handling as
            // the Data-only async form.
            return await OnCommentChangeRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).SendAsync<ClientCommentChangeConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/commentCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ClientCommentCreateConfirmation> OnCommentCreateRequestUsingPOSTAsync(ClientCommentCreateRequest clientRequest, string authorization = null, string appVariantIdentifier = null)
        {
            // Async create reading Data after the await; same builder, so same body and headers as
            // the sync create.
            return (await OnCommentCreateRequestUsingPOSTRequest(clientRequest, authorization, appVariantIdentifier).SendAsync<ClientCommentCreateConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/commentCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<ClientCommentCreateConfirmation>> OnCommentCreateRequestUsingPOSTAsyncWithHttpInfo(ClientCommentCreateRequest clientRequest, string authorization = null, string appVariantIdentifier = null)
        {
            // Async create returning the awaited ApiResponse itself.
            return await OnCommentCreateRequestUsingPOSTRequest(clientRequest, authorization, appVariantIdentifier).SendAsync<ClientCommentCreateConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/commentDeleteRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ClientCommentDeleteConfirmation> OnCommentDeleteRequestUsingPOSTAsync(ClientCommentDeleteRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Async delete reading Data after the await, without returning to the caller's
            // context.
            return (await OnCommentDeleteRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).SendAsync<ClientCommentDeleteConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/commentDeleteRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<ClientCommentDeleteConfirmation>> OnCommentDeleteRequestUsingPOSTAsyncWithHttpInfo(ClientCommentDeleteRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Async delete returning the awaited ApiResponse itself.
            return await OnCommentDeleteRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).SendAsync<ClientCommentDeleteConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/commentDeleteAllForPostRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task OnCommentDeleteAllForPostRequestUsingPOSTAsync(ClientCommentDeleteAllForPostRequest request, string appVariantIdentifier = null)
        {
            // Awaits the send only for its completion and any exception; the response is dropped
            // as in the sync void form.
            await OnCommentDeleteAllForPostRequestUsingPOSTRequest(request, appVariantIdentifier).SendAsync<object>(false).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/commentDeleteAllForPostRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<Object>> OnCommentDeleteAllForPostRequestUsingPOSTAsyncWithHttpInfo(ClientCommentDeleteAllForPostRequest request, string appVariantIdentifier = null)
        {
            // Async delete-all returning the awaited ApiResponse typed as Object, with false
            // passed to SendAsync as in the other delete-all forms.
            return await OnCommentDeleteAllForPostRequestUsingPOSTRequest(request, appVariantIdentifier).SendAsync<Object>(false).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/commentChangeRequest
        /// </summary>
        private ApiRequest OnCommentChangeRequestUsingPOSTRequest(ClientCommentChangeRequest request, string authorization, string appVariantIdentifier)
        {
            // The operation name string is the public method name without suffix; the path is
            // fixed, with no path parameters.
            var apiRequest = new ApiRequest(this, "OnCommentChangeRequestUsingPOST", Method.POST, "/grapevine/event/commentChangeRequest");
            // JsonBody is called on what Require returns, so the check of request comes before it
            // is set as the body.
            apiRequest.Require(request, "request").JsonBody(request);
            // Both headers are added on every call, even when the caller passed null; what is sent
            // for a null value is up to HeaderParam.
            apiRequest.HeaderParam("Authorization", authorization);
            apiRequest.HeaderParam("appVariantIdentifier", appVariantIdentifier);
            return apiRequest;
        }

        /// <summary>
        /// POST /grapevine/event/commentCreateRequest
        /// </summary>
        private ApiRequest OnCommentCreateRequestUsingPOSTRequest(ClientCommentCreateRequest clientRequest, string authorization, string appVariantIdentifier)
        {
            // Create builder, same pattern as change: name, POST, fixed path.
            var apiRequest = new ApiRequest(this, "OnCommentCreateRequestUsingPOST", Method.POST, "/grapevine/event/commentCreateRequest");
            // The name given to Require is clientRequest, matching this builder's parameter.
            apiRequest.Require(clientRequest, "clientRequest").JsonBody(clientRequest);
            apiRequest.HeaderParam("Authorization", authorization);
            apiRequest.HeaderParam("appVariantIdentifier", appVariantIdentifier);
            return apiRequest;
        }

        /// <summary>
        /// POST /grapevine/event/commentDeleteRequest
        /// </summary>
        private ApiRequest OnCommentDeleteRequestUsingPOSTRequest(ClientCommentDeleteRequest request, string authorization, string appVariantIdentifier)
        {
            // Delete builder, same pattern with its own name and path.
            var apiRequest = new ApiRequest(this, "OnCommentDeleteRequestUsingPOST", Method.POST, "/grapevine/event/commentDeleteRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            apiRequest.HeaderParam("Authorization", authorization);
            apiRequest.HeaderParam("appVariantIdentifier", appVariantIdentifier);
            return apiRequest;
        }

        /// <summary>
        /// POST /grapevine/event/commentDeleteAllForPostRequest
        /// </summary>
        private ApiRequest OnCommentDeleteAllForPostRequestUsingPOSTRequest(ClientCommentDeleteAllForPostRequest request, string appVariantIdentifier)
        {
            // Delete-all builder; its name and path follow the same pattern as the other three.
            var apiRequest = new ApiRequest(this, "OnCommentDeleteAllForPostRequestUsingPOST", Method.POST, "/grapevine/event/commentDeleteAllForPostRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            // Unlike the other three builders, this one adds no Authorization header; only
            // appVariantIdentifier goes into the headers.
            apiRequest.HeaderParam("appVariantIdentifier", appVariantIdentifier);
            return apiRequest;
        }

    }
}
