using System.Linq;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IGrapevineposteventsApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// When a change request for a gossip item is received from a client, create a new gossip in the database, if the user has enough available gossip
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>ClientPostChangeConfirmation</returns>
        ClientPostChangeConfirmation OnGossipChangeRequestUsingPOST (ClientGossipChangeRequest request, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// When a change request for a gossip item is received from a client, create a new gossip in the database, if the user has enough available gossip
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>ApiResponse of ClientPostChangeConfirmation</returns>
        ApiResponse<ClientPostChangeConfirmation> OnGossipChangeRequestUsingPOSTWithHttpInfo (ClientGossipChangeRequest request, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// When a creation request for a gossip item is received from a client, create a new gossip in the database, if the user has enough available gossip
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>ClientPostCreateConfirmation</returns>
        ClientPostCreateConfirmation OnGossipCreateRequestUsingPOST (ClientGossipCreateRequest request, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// When a creation request for a gossip item is received from a client, create a new gossip in the database, if the user has enough available gossip
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>ApiResponse of ClientPostCreateConfirmation</returns>
        ApiResponse<ClientPostCreateConfirmation> OnGossipCreateRequestUsingPOSTWithHttpInfo (ClientGossipCreateRequest request, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// When a delete request for a news item is received from a client, delete the post, only for manual news import able app variants (rgv) with correct api key
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="apiKey">api key</param>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>ClientPostDeleteConfirmation</returns>
        ClientPostDeleteConfirmation OnNewsItemDeleteRequestUsingPOST (string apiKey, ClientPostDeleteRequest request, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// When a delete request for a news item is received from a client, delete the post, only for manual news import able app variants (rgv) with correct api key
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="apiKey">api key</param>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>ApiResponse of ClientPostDeleteConfirmation</returns>
        ApiResponse<ClientPostDeleteConfirmation> OnNewsItemDeleteRequestUsingPOSTWithHttpInfo (string apiKey, ClientPostDeleteRequest request, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// When a post delete request is received from a client, delete the post, all of its comments and all of its activities
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>ClientPostDeleteConfirmation</returns>
        ClientPostDeleteConfirmation OnPostDeleteRequestUsingPOST (ClientPostDeleteRequest request, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// When a post delete request is received from a client, delete the post, all of its comments and all of its activities
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>ApiResponse of ClientPostDeleteConfirmation</returns>
        ApiResponse<ClientPostDeleteConfirmation> OnPostDeleteRequestUsingPOSTWithHttpInfo (ClientPostDeleteRequest request, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// When a change request for a offer item is received from a client, create a new offer in the database, if the user has enough available offers
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>ClientPostChangeConfirmation</returns>
        ClientPostChangeConfirmation OnOfferChangeRequestUsingPOST (ClientOfferChangeRequest request, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// When a change request for a offer item is received from a client, create a new offer in the database, if the user has enough available offers
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>ApiResponse of ClientPostChangeConfirmation</returns>
        ApiResponse<ClientPostChangeConfirmation> OnOfferChangeRequestUsingPOSTWithHttpInfo (ClientOfferChangeRequest request, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// When a creation request for a offer item is received from a client, create a new offer in the database, if the user has enough available offers
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>ClientPostCreateConfirmation</returns>
        ClientPostCreateConfirmation OnOfferCreateRequestUsingPOST (ClientOfferCreateRequest request, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// When a creation request for a offer item is received from a client, create a new offer in the database, if the user has enough available offers
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>ApiResponse of ClientPostCreateConfirmation</returns>
        ApiResponse<ClientPostCreateConfirmation> OnOfferCreateRequestUsingPOSTWithHttpInfo (ClientOfferCreateRequest request, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// When a change request for a seeking item is received from a client, create a new seeking in the database, if the user has enough an seeking item is free of charge
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>ClientPostChangeConfirmation</returns>
        ClientPostChangeConfirmation OnSeekingChangeRequestUsingPOST (ClientSeekingChangeRequest request, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// When a change request for a seeking item is received from a client, create a new seeking in the database, if the user has enough an seeking item is free of charge
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>ApiResponse of ClientPostChangeConfirmation</returns>
        ApiResponse<ClientPostChangeConfirmation> OnSeekingChangeRequestUsingPOSTWithHttpInfo (ClientSeekingChangeRequest request, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// When a creation request for a seeking item is received from a client, create a new seeking in the database, if the user has enough an seeking item is free of charge
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>ClientPostCreateConfirmation</returns>
        ClientPostCreateConfirmation OnSeekingCreateRequestUsingPOST (ClientSeekingCreateRequest request, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// When a creation request for a seeking item is received from a client, create a new seeking in the database, if the user has enough an seeking item is free of charge
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>ApiResponse of ClientPostCreateConfirmation</returns>
        ApiResponse<ClientPostCreateConfirmation> OnSeekingCreateRequestUsingPOSTWithHttpInfo (ClientSeekingCreateRequest request, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// When a creation request for a gossip item is received from a client, create a new gossip in the database, if the user has enough available gossip
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <returns>ClientPostCreateConfirmation</returns>
        ClientPostCreateConfirmation OnGossipCreateInGroupRequestUsingPOST (ClientGossipCreateInGroupRequest request, string appVariantIdentifier = null);

        /// <summary>
        /// When a creation request for a gossip item is received from a client, create a new gossip in the database, if the user has enough available gossip
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <returns>ApiResponse of ClientPostCreateConfirmation</returns>
        ApiResponse<ClientPostCreateConfirmation> OnGossipCreateInGroupRequestUsingPOSTWithHttpInfo (ClientGossipCreateInGroupRequest request, string appVariantIdentifier = null);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// When a change request for a gossip item is received from a client, create a new gossip in the database, if the user has enough available gossip
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>Task of ClientPostChangeConfirmation</returns>
        System.Threading.Tasks.Task<ClientPostChangeConfirmation> OnGossipChangeRequestUsingPOSTAsync (ClientGossipChangeRequest request, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// When a change request for a gossip item is received from a client, create a new gossip in the database, if the user has enough available gossip
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>Task of ApiResponse (ClientPostChangeConfirmation)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientPostChangeConfirmation>> OnGossipChangeRequestUsingPOSTAsyncWithHttpInfo (ClientGossipChangeRequest request, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// When a creation request for a gossip item is received from a client, create a new gossip in the database, if the user has enough available gossip
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>Task of ClientPostCreateConfirmation</returns>
        System.Threading.Tasks.Task<ClientPostCreateConfirmation> OnGossipCreateRequestUsingPOSTAsync (ClientGossipCreateRequest request, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// When a creation request for a gossip item is received from a client, create a new gossip in the database, if the user has enough available gossip
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>Task of ApiResponse (ClientPostCreateConfirmation)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientPostCreateConfirmation>> OnGossipCreateRequestUsingPOSTAsyncWithHttpInfo (ClientGossipCreateRequest request, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// When a delete request for a news item is received from a client, delete the post, only for manual news import able app variants (rgv) with correct api key
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="apiKey">api key</param>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>Task of ClientPostDeleteConfirmation</returns>
        System.Threading.Tasks.Task<ClientPostDeleteConfirmation> OnNewsItemDeleteRequestUsingPOSTAsync (string apiKey, ClientPostDeleteRequest request, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// When a delete request for a news item is received from a client, delete the post, only for manual news import able app variants (rgv) with correct api key
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="apiKey">api key</param>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>Task of ApiResponse (ClientPostDeleteConfirmation)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientPostDeleteConfirmation>> OnNewsItemDeleteRequestUsingPOSTAsyncWithHttpInfo (string apiKey, ClientPostDeleteRequest request, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// When a post delete request is received from a client, delete the post, all of its comments and all of its activities
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>Task of ClientPostDeleteConfirmation</returns>
        System.Threading.Tasks.Task<ClientPostDeleteConfirmation> OnPostDeleteRequestUsingPOSTAsync (ClientPostDeleteRequest request, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// When a post delete request is received from a client, delete the post, all of its comments and all of its activities
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>Task of ApiResponse (ClientPostDeleteConfirmation)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientPostDeleteConfirmation>> OnPostDeleteRequestUsingPOSTAsyncWithHttpInfo (ClientPostDeleteRequest request, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// When a change request for a offer item is received from a client, create a new offer in the database, if the user has enough available offers
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>Task of ClientPostChangeConfirmation</returns>
        System.Threading.Tasks.Task<ClientPostChangeConfirmation> OnOfferChangeRequestUsingPOSTAsync (ClientOfferChangeRequest request, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// When a change request for a offer item is received from a client, create a new offer in the database, if the user has enough available offers
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>Task of ApiResponse (ClientPostChangeConfirmation)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientPostChangeConfirmation>> OnOfferChangeRequestUsingPOSTAsyncWithHttpInfo (ClientOfferChangeRequest request, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// When a creation request for a offer item is received from a client, create a new offer in the database, if the user has enough available offers
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>Task of ClientPostCreateConfirmation</returns>
        System.Threading.Tasks.Task<ClientPostCreateConfirmation> OnOfferCreateRequestUsingPOSTAsync (ClientOfferCreateRequest request, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// When a creation request for a offer item is received from a client, create a new offer in the database, if the user has enough available offers
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>Task of ApiResponse (ClientPostCreateConfirmation)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientPostCreateConfirmation>> OnOfferCreateRequestUsingPOSTAsyncWithHttpInfo (ClientOfferCreateRequest request, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// When a change request for a seeking item is received from a client, create a new seeking in the database, if the user has enough an seeking item is free of charge
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>Task of ClientPostChangeConfirmation</returns>
        System.Threading.Tasks.Task<ClientPostChangeConfirmation> OnSeekingChangeRequestUsingPOSTAsync (ClientSeekingChangeRequest request, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// When a change request for a seeking item is received from a client, create a new seeking in the database, if the user has enough an seeking item is free of charge
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>Task of ApiResponse (ClientPostChangeConfirmation)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientPostChangeConfirmation>> OnSeekingChangeRequestUsingPOSTAsyncWithHttpInfo (ClientSeekingChangeRequest request, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// When a creation request for a seeking item is received from a client, create a new seeking in the database, if the user has enough an seeking item is free of charge
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>Task of ClientPostCreateConfirmation</returns>
        System.Threading.Tasks.Task<ClientPostCreateConfirmation> OnSeekingCreateRequestUsingPOSTAsync (ClientSeekingCreateRequest request, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// When a creation request for a seeking item is received from a client, create a new seeking in the database, if the user has enough an seeking item is free of charge
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>Task of ApiResponse (ClientPostCreateConfirmation)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientPostCreateConfirmation>> OnSeekingCreateRequestUsingPOSTAsyncWithHttpInfo (ClientSeekingCreateRequest request, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// When a creation request for a gossip item is received from a client, create a new gossip in the database, if the user has enough available gossip
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <returns>Task of ClientPostCreateConfirmation</returns>
        System.Threading.Tasks.Task<ClientPostCreateConfirmation> OnGossipCreateInGroupRequestUsingPOSTAsync (ClientGossipCreateInGroupRequest request, string appVariantIdentifier = null);

        /// <summary>
        /// When a creation request for a gossip item is received from a client, create a new gossip in the database, if the user has enough available gossip
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <returns>Task of ApiResponse (ClientPostCreateConfirmation)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientPostCreateConfirmation>> OnGossipCreateInGroupRequestUsingPOSTAsyncWithHttpInfo (ClientGossipCreateInGroupRequest request, string appVariantIdentifier = null);
        #endregion Asynchronous Operations
    }
}
