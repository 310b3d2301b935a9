/*
 * Wraps nine POST endpoints under /grapevine/event as typed calls. Each endpoint is offered four
 * ways: blocking with the body only, blocking with the full ApiResponse, and awaitable forms of
 * both. Every public call goes through one private builder per endpoint, which makes an
 * ApiRequest, attaches the JSON body and header values and returns it. The caller then sends it
 * with Send or SendAsync and either returns the response or takes its Data. Configuration and
 * ExceptionFactory are instance state that the constructors set first, and every builder passes
 * this instance to ApiRequest along with the operation name, the method and the path.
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
    /// The events on posts: gossip, offer and seeking create and change, post and news item delete.
    /// </summary>
    public class GrapevineposteventsApi : IGrapevineposteventsApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public GrapevineposteventsApi(string basePath)
        {
            // Builds a new ApiClient on basePath and wraps it in a new SharedConfiguration.
            // Requests from this instance therefore go to basePath whatever
            // SharedConfiguration.Default points at.
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            // The factory comes from a static on SharedConfiguration, so instances from either
            // constructor start with the same delegate. The setter only replaces this instance's
            // field, so giving one instance another factory leaves the others on the default.
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public GrapevineposteventsApi(SharedConfiguration configuration = null)
        {
            // When configuration is null, including when the argument is omitted,
            // SharedConfiguration.Default is used instead. The fallback is assigned before
            // anything else, so the lines below never dereference a null Configuration.
            this.Configuration = configuration ?? SharedConfiguration.Default;
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
            // The client gets a back-reference to this configuration only when it has none yet. A
            // client already linked to some other configuration keeps that link and is not
            // overwritten here.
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
            // The multicast check runs on every read rather than in the setter. A delegate
            // combined with += is therefore stored without complaint, and the failure shows up at
            // the first read after that as an InvalidOperationException.
            get
            {
                // The null test comes first because calling GetInvocationList on a null delegate
                // would throw a NullReferenceException; a null factory is returned as it is. For
                // example, assigning factoryA + factoryB gives an invocation list of length 2,
                // which fails here, while a single delegate has length 1 and passes.
                if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                {
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                }
                return _exceptionFactory;
            }
            // Nothing is checked on assignment, so null and combined delegates are both accepted
            // here; only the getter above rejects the combined kind.
            set { _exceptionFactory = value; }
        }

        /// <summary>
        /// The base URL the requests go to.
        /// </summary>
        public string GetBasePath()
        {
            // Reads the address from the RestSharp client held by the configuration's ApiClient,
            // not from a field of this class. It reflects whatever client the Configuration
            // property holds at the time of the call, and if that client's BaseUrl is null,
            // ToString is called on null and a NullReferenceException results.
            return this.Configuration.ApiClient.RestClient.BaseUrl.ToString();
        }

        /// <summary>
        /// POST /grapevine/event/gossipChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientPostChangeConfirmation OnGossipChangeRequestUsingPOST(ClientGossipChangeRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Sends the same request as the WithHttpInfo variant and keeps only Data, dropping the
            // rest of the ApiResponse. Both go through OnGossipChangeRequestUsingPOSTRequest, so a
            // change to the body or headers there applies to both.
            return OnGossipChangeRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).Send<ClientPostChangeConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/gossipChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientPostChangeConfirmation> OnGossipChangeRequestUsingPOSTWithHttpInfo(ClientGossipChangeRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Returns the ApiResponse from Send unchanged, for callers that need more than the
            // deserialized ClientPostChangeConfirmation.
            return OnGossipChangeRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).Send<ClientPostChangeConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/gossipCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientPostCreateConfirmation OnGossipCreateRequestUsingPOST(ClientGossipCreateRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Follows the same pattern as the gossip change call, with a create request and a
            // ClientPostCreateConfirmation result. Every Send and SendAsync call in this class
            // passes the same true argument.
            return OnGossipCreateRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).Send<ClientPostCreateConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/gossipCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientPostCreateConfirmation> OnGossipCreateRequestUsingPOSTWithHttpInfo(ClientGossipCreateRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Returns the whole response for the gossip create endpoint; the request comes from
            // the same builder as the call above.
            return OnGossipCreateRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).Send<ClientPostCreateConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/newsItemDeleteRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientPostDeleteConfirmation OnNewsItemDeleteRequestUsingPOST(string apiKey, ClientPostDeleteRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // apiKey is the only argument here without a default, and it comes before request. The
            // builder sends it as a header named apiKey, alongside Authorization and
            // appVariantIdentifier.
            return OnNewsItemDeleteRequestUsingPOSTRequest(apiKey, request, authorization, appVariantIdentifier).Send<ClientPostDeleteConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/newsItemDeleteRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientPostDeleteConfirmation> OnNewsItemDeleteRequestUsingPOSTWithHttpInfo(string apiKey, ClientPostDeleteRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Passes apiKey through in the same position as the Data-only variant, so both send
            // identical requests.
            return OnNewsItemDeleteRequestUsingPOSTRequest(apiKey, request, authorization, appVariantIdentifier).Send<ClientPostDeleteConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/postDeleteRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientPostDeleteConfirmation OnPostDeleteRequestUsingPOST(ClientPostDeleteRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Takes the same ClientPostDeleteRequest type as the news item delete but sends no
            // apiKey header and posts to postDeleteRequest. The two delete calls differ only in
            // path and in that header.
            return OnPostDeleteRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).Send<ClientPostDeleteConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/postDeleteRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientPostDeleteConfirmation> OnPostDeleteRequestUsingPOSTWithHttpInfo(ClientPostDeleteRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Returns the full response for the post delete; like the news item delete, its Data
            // is a ClientPostDeleteConfirmation.
            return OnPostDeleteRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).Send<ClientPostDeleteConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/offerChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientPostChangeConfirmation OnOfferChangeRequestUsingPOST(ClientOfferChangeRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // The offer change call mirrors the gossip change call with a ClientOfferChangeRequest
            // body and the same ClientPostChangeConfirmation result type.
            return OnOfferChangeRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).Send<ClientPostChangeConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/offerChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientPostChangeConfirmation> OnOfferChangeRequestUsingPOSTWithHttpInfo(ClientOfferChangeRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Full-response form of the offer change call, built by
            // OnOfferChangeRequestUsingPOSTRequest.
            return OnOfferChangeRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).Send<ClientPostChangeConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/offerCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientPostCreateConfirmation OnOfferCreateRequestUsingPOST(ClientOfferCreateRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Offer create returns ClientPostCreateConfirmation, the same result type as the
            // gossip and seeking create calls, so callers can handle all three alike.
            return OnOfferCreateRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).Send<ClientPostCreateConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/offerCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientPostCreateConfirmation> OnOfferCreateRequestUsingPOSTWithHttpInfo(ClientOfferCreateRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Full-response form of the offer create call.
            return OnOfferCreateRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).Send<ClientPostCreateConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/seekingChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientPostChangeConfirmation OnSeekingChangeRequestUsingPOST(ClientSeekingChangeRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Seeking change shares its result type with the gossip and offer change calls; only
            // the request type and the path differ.
            return OnSeekingChangeRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).Send<ClientPostChangeConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/seekingChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientPostChangeConfirmation> OnSeekingChangeRequestUsingPOSTWithHttpInfo(ClientSeekingChangeRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Full-response form of the seeking change call.
            return OnSeekingChangeRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).Send<ClientPostChangeConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/seekingCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientPostCreateConfirmation OnSeekingCreateRequestUsingPOST(ClientSeekingCreateRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Seeking create sends a ClientSeekingCreateRequest and keeps only the deserialized
            // Data.
            return OnSeekingCreateRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).Send<ClientPostCreateConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/seekingCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientPostCreateConfirmation> OnSeekingCreateRequestUsingPOSTWithHttpInfo(ClientSeekingCreateRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Full-response form of the seeking create call.
            return OnSeekingCreateRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).Send<ClientPostCreateConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/gossipCreateInGroupRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientPostCreateConfirmation OnGossipCreateInGroupRequestUsingPOST(ClientGossipCreateInGroupRequest request, string appVariantIdentifier = null)
        {
            // This endpoint takes no authorization argument, and only appVariantIdentifier is
            // passed on, so the builder adds no Authorization header to this request.
            return OnGossipCreateInGroupRequestUsingPOSTRequest(request, appVariantIdentifier).Send<ClientPostCreateConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/gossipCreateInGroupRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientPostCreateConfirmation> OnGossipCreateInGroupRequestUsingPOSTWithHttpInfo(ClientGossipCreateInGroupRequest request, string appVariantIdentifier = null)
        {
            // Full-response form of the in-group gossip create; its argument list matches the
            // Data-only variant, without authorization.
            return OnGossipCreateInGroupRequestUsingPOSTRequest(request, appVariantIdentifier).Send<ClientPostCreateConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/gossipChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ClientPostChangeConfirmation> OnGossipChangeRequestUsingPOSTAsync(ClientGossipChangeRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // ConfigureAwait(false) lets the continuation that reads Data run without returning to
            // the caller's synchronization context. A caller that blocks on this task from a UI
            // thread therefore does not deadlock waiting for that context.
            return (await OnGossipChangeRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).SendAsync<ClientPostChangeConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/gossipChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<ClientPostChangeConfirmation>> OnGossipChangeRequestUsingPOSTAsyncWithHttpInfo(ClientGossipChangeRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Awaits and returns the ApiResponse itself. The request is built synchronously before
            // the first await, so the builder runs on the calling thread.
            return await OnGossipChangeRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).SendAsync<ClientPostChangeConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/gossipCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ClientPostCreateConfirmation> OnGossipCreateRequestUsingPOSTAsync(ClientGossipCreateRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Same as the blocking gossip create, except the response is awaited before Data is
            // read; the parentheses make Data apply to the awaited ApiResponse, not to the task.
            return (await OnGossipCreateRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).SendAsync<ClientPostCreateConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/gossipCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<ClientPostCreateConfirmation>> OnGossipCreateRequestUsingPOSTAsyncWithHttpInfo(ClientGossipCreateRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Full-response async form of the gossip create; no context capture, as in the other
            // async calls.
            return await OnGossipCreateRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).SendAsync<ClientPostCreateConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/newsItemDeleteRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ClientPostDeleteConfirmation> OnNewsItemDeleteRequestUsingPOSTAsync(string apiKey, ClientPostDeleteRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // apiKey is forwarded first, as in the blocking news item delete, so both forms
            // produce the same headers.
            return (await OnNewsItemDeleteRequestUsingPOSTRequest(apiKey, request, authorization, appVariantIdentifier).SendAsync<ClientPostDeleteConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/newsItemDeleteRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<ClientPostDeleteConfirmation>> OnNewsItemDeleteRequestUsingPOSTAsyncWithHttpInfo(string apiKey, ClientPostDeleteRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Full-response async form of the news item delete.
            return await OnNewsItemDeleteRequestUsingPOSTRequest(apiKey, request, authorization, appVariantIdentifier).SendAsync<ClientPostDeleteConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/postDeleteRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ClientPostDeleteConfirmation> OnPostDeleteRequestUsingPOSTAsync(ClientPostDeleteRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Async post delete; it sends the same body as the news item delete but without an
            // apiKey header.
            return (await OnPostDeleteRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).SendAsync<ClientPostDeleteConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/postDeleteRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<ClientPostDeleteConfirmation>> OnPostDeleteRequestUsingPOSTAsyncWithHttpInfo(ClientPostDeleteRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Full-response async form of the post delete.
            return await OnPostDeleteRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).SendAsync<ClientPostDeleteConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/offerChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ClientPostChangeConfirmation> OnOfferChangeRequestUsingPOSTAsync(ClientOfferChangeRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Async offer change; Data is read only after the awaited response arrives.
            return (await OnOfferChangeRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).SendAsync<ClientPostChangeConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/offerChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<ClientPostChangeConfirmation>> OnOfferChangeRequestUsingPOSTAsyncWithHttpInfo(ClientOfferChangeRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Full-response async form of the offer change.
            return await OnOfferChangeRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).SendAsync<ClientPostChangeConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/offerCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ClientPostCreateConfirmation> OnOfferCreateRequestUsingPOSTAsync(ClientOfferCreateRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Async offer create, returning ClientPostCreateConfirmation.
            return (await OnOfferCreateRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).SendAsync<ClientPostCreateConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/offerCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<ClientPostCreateConfirmation>> OnOfferCreateRequestUsingPOSTAsyncWithHttpInfo(ClientOfferCreateRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Full-response async form of the offer create.
            return await OnOfferCreateRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).SendAsync<ClientPostCreateConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/seekingChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ClientPostChangeConfirmation> OnSeekingChangeRequestUsingPOSTAsync(ClientSeekingChangeRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Async seeking change, returning ClientPostChangeConfirmation.
            return (await OnSeekingChangeRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).SendAsync<ClientPostChangeConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/seekingChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<ClientPostChangeConfirmation>> OnSeekingChangeRequestUsingPOSTAsyncWithHttpInfo(ClientSeekingChangeRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Full-response async form of the seeking change.
            return await OnSeekingChangeRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).SendAsync<ClientPostChangeConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/seekingCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ClientPostCreateConfirmation> OnSeekingCreateRequestUsingPOSTAsync(ClientSeekingCreateRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Async seeking create; as in every async method here, the builder call and SendAsync
            // share one expression, so each call builds a fresh ApiRequest.
            return (await OnSeekingCreateRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).SendAsync<ClientPostCreateConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/seekingCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<ClientPostCreateConfirmation>> OnSeekingCreateRequestUsingPOSTAsyncWithHttpInfo(ClientSeekingCreateRequest request, string authorization = null, string appVariantIdentifier = null)
        {
            // Full-response async form of the seeking create.
            return await OnSeekingCreateRequestUsingPOSTRequest(request, authorization, appVariantIdentifier).SendAsync<ClientPostCreateConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/gossipCreateInGroupRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ClientPostCreateConfirmation> OnGossipCreateInGroupRequestUsingPOSTAsync(ClientGossipCreateInGroupRequest request, string appVariantIdentifier = null)
        {
            // Async in-group gossip create, again without an Authorization header.
            return (await OnGossipCreateInGroupRequestUsingPOSTRequest(request, appVariantIdentifier).SendAsync<ClientPostCreateConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/gossipCreateInGroupRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<ClientPostCreateConfirmation>> OnGossipCreateInGroupRequestUsingPOSTAsyncWithHttpInfo(ClientGossipCreateInGroupRequest request, string appVariantIdentifier = null)
        {
            // Full-response async form of the in-group gossip create.
            return await OnGossipCreateInGroupRequestUsingPOSTRequest(request, appVariantIdentifier).SendAsync<ClientPostCreateConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/gossipChangeRequest
        /// </summary>
        private ApiRequest OnGossipChangeRequestUsingPOSTRequest(ClientGossipChangeRequest request, string authorization, string appVariantIdentifier)
        {
            // The operation name is a plain string, so renaming the public method leaves it
            // unchanged. This instance is passed in as the first argument, together with the
            // method and the path.
            var apiRequest = new ApiRequest(this, "OnGossipChangeRequestUsingPOST", Method.POST, "/grapevine/event/gossipChangeRequest");
            // Require and JsonBody are chained, so JsonBody runs on what Require returns, and the
            // body is attached only after Require has received the request and its parameter name.
            apiRequest.Require(request, "request").JsonBody(request);
            // Headers are added after the body, in the same order in every builder except the news
            // item delete, which adds apiKey before the body.
            apiRequest.HeaderParam("Authorization", authorization);
            apiRequest.HeaderParam("appVariantIdentifier", appVariantIdentifier);
            return apiRequest;
        }

        /// <summary>
        /// POST /grapevine/event/gossipCreateRequest
        /// </summary>
        private ApiRequest OnGossipCreateRequestUsingPOSTRequest(ClientGossipCreateRequest request, string authorization, string appVariantIdentifier)
        {
            // The gossip create builder differs from the gossip change builder only in the
            // operation name, the path and the request type.
            var apiRequest = new ApiRequest(this, "OnGossipCreateRequestUsingPOST", Method.POST, "/grapevine/event/gossipCreateRequest");
            // Body handling is the same as in every other builder: Require first, then JsonBody on
            // the same request object.
            apiRequest.Require(request, "request").JsonBody(request);
            apiRequest.HeaderParam("Authorization", authorization);
            apiRequest.HeaderParam("appVariantIdentifier", appVariantIdentifier);
            return apiRequest;
        }

        /// <summary>
        /// POST /grapevine/event/newsItemDeleteRequest
        /// </summary>
        private ApiRequest OnNewsItemDeleteRequestUsingPOSTRequest(string apiKey, ClientPostDeleteRequest request, string authorization, string appVariantIdentifier)
        {
            // This is the only builder with a fourth argument, which it receives ahead of the
            // body.
            var apiRequest = new ApiRequest(this, "OnNewsItemDeleteRequestUsingPOST", Method.POST, "/grapevine/event/newsItemDeleteRequest");
            // apiKey becomes a header named apiKey before the body is attached; the other builders
            // send no such header.
            apiRequest.HeaderParam("apiKey", apiKey);
            // The body type matches the post delete builder, so a ClientPostDeleteRequest can be
            // sent to either endpoint.
            apiRequest.Require(request, "request").JsonBody(request);
            apiRequest.HeaderParam("Authorization", authorization);
            apiRequest.HeaderParam("appVariantIdentifier", appVariantIdentifier);
            return apiRequest;
        }

        /// <summary>
        /// POST /grapevine/event/postDeleteRequest
        /// </summary>
        private ApiRequest OnPostDeleteRequestUsingPOSTRequest(ClientPostDeleteRequest request, string authorization, string appVariantIdentifier)
        {
            // The post delete builder has the same steps as the news item delete minus the apiKey
            // header.
            var apiRequest = new ApiRequest(this, "OnPostDeleteRequestUsingPOST", Method.POST, "/grapevine/event/postDeleteRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            apiRequest.HeaderParam("Authorization", authorization);
            apiRequest.HeaderParam("appVariantIdentifier", appVariantIdentifier);
            return apiRequest;
        }

        /// <summary>
        /// POST /grapevine/event/offerChangeRequest
        /// </summary>
        private ApiRequest OnOfferChangeRequestUsingPOSTRequest(ClientOfferChangeRequest request, string authorization, string appVariantIdentifier)
        {
            // The offer change builder attaches a ClientOfferChangeRequest under the parameter
            // name "request", the same name every builder passes to Require.
            var apiRequest = new ApiRequest(this, "OnOfferChangeRequestUsingPOST", Method.POST, "/grapevine/event/offerChangeRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            apiRequest.HeaderParam("Authorization", authorization);
            apiRequest.HeaderParam("appVariantIdentifier", appVariantIdentifier);
            return apiRequest;
        }

        /// <summary>
        /// POST /grapevine/event/offerCreateRequest
        /// </summary>
        private ApiRequest OnOfferCreateRequestUsingPOSTRequest(ClientOfferCreateRequest request, string authorization, string appVariantIdentifier)
        {
            // The offer create builder has the same steps as the offer change builder, for the
            // offerCreateRequest path.
            var apiRequest = new ApiRequest(this, "OnOfferCreateRequestUsingPOST", Method.POST, "/grapevine/event/offerCreateRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            apiRequest.HeaderParam("Authorization", authorization);
            apiRequest.HeaderParam("appVariantIdentifier", appVariantIdentifier);
            return apiRequest;
        }

        /// <summary>
        /// POST /grapevine/event/seekingChangeRequest
        /// </summary>
        private ApiRequest OnSeekingChangeRequestUsingPOSTRequest(ClientSeekingChangeRequest request, string authorization, string appVariantIdentifier)
        {
            // The seeking change builder follows the same Require, JsonBody and two-header
            // sequence.
            var apiRequest = new ApiRequest(this, "OnSeekingChangeRequestUsingPOST", Method.POST, "/grapevine/event/seekingChangeRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            apiRequest.HeaderParam("Authorization", authorization);
            apiRequest.HeaderParam("appVariantIdentifier", appVariantIdentifier);
            return apiRequest;
        }

        /// <summary>
        /// POST /grapevine/event/seekingCreateRequest
        /// </summary>
        private ApiRequest OnSeekingCreateRequestUsingPOSTRequest(ClientSeekingCreateRequest request, string authorization, string appVariantIdentifier)
        {
            // The seeking create builder follows the same sequence for the seekingCreateRequest
            // path.
            var apiRequest = new ApiRequest(this, "OnSeekingCreateRequestUsingPOST", Method.POST, "/grapevine/event/seekingCreateRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            apiRequest.HeaderParam("Authorization", authorization);
            apiRequest.HeaderParam("appVariantIdentifier", appVariantIdentifier);
            return apiRequest;
        }

        /// <summary>
        /// POST /grapevine/event/gossipCreateInGroupRequest
        /// </summary>
        private ApiRequest OnGossipCreateInGroupRequestUsingPOSTRequest(ClientGossipCreateInGroupRequest request, string appVariantIdentifier)
        {
            // The in-group gossip builder takes only two arguments, since there is no
            // authorization value to pass.
            var apiRequest = new ApiRequest(this, "OnGossipCreateInGroupRequestUsingPOST", Method.POST, "/grapevine/event/gossipCreateInGroupRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            // appVariantIdentifier is the only header set here; unlike every other builder, no
            // Authorization header is added.
            apiRequest.HeaderParam("appVariantIdentifier", appVariantIdentifier);
            return apiRequest;
        }

    }
}
