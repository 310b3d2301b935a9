using IO.Swagger.Client;
using IO.Swagger.Model;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ISharedLegalApi : IApiAccessor
    {
	
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <param name="legalTextAcceptRequest">Enhanced request for adding accepted legal text (optional)</param>
		/// <returns>ClientLegalTextAcceptResponse</returns>
		ClientLegalTextAcceptResponse AcceptLegalTextsUsingPOST (string authorization = null, string appVariantIdentifier = null, ClientLegalTextAcceptRequest legalTextAcceptRequest = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <param name="legalTextAcceptRequest">Enhanced request for adding accepted legal text (optional)</param>
		/// <returns>ApiResponse of ClientLegalTextAcceptResponse</returns>
		ApiResponse<ClientLegalTextAcceptResponse> AcceptLegalTextsUsingPOSTWithHttpInfo (string authorization = null, string appVariantIdentifier = null, ClientLegalTextAcceptRequest legalTextAcceptRequest = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <returns>ClientLegalTextStatus</returns>
		ClientLegalTextStatus GetCurrentLegalTextStatusUsingGET (string authorization = null, string appVariantIdentifier = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <returns>ApiResponse of ClientLegalTextStatus</returns>
		ApiResponse<ClientLegalTextStatus> GetCurrentLegalTextStatusUsingGETWithHttpInfo (string authorization = null, string appVariantIdentifier = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <returns>List&lt;ClientLegalText&gt;</returns>
		List<ClientLegalText> GetCurrentLegalTextsUsingGET (string authorization = null, string appVariantIdentifier = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <returns>ApiResponse of List&lt;ClientLegalText&gt;</returns>
		ApiResponse<List<ClientLegalText>> GetCurrentLegalTextsUsingGETWithHttpInfo (string authorization = null, string appVariantIdentifier = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <param name="legalTextAcceptRequest">Enhanced request for adding accepted legal text (optional)</param>
		/// <returns>Task of ClientLegalTextAcceptResponse</returns>
		System.Threading.Tasks.Task<ClientLegalTextAcceptResponse> AcceptLegalTextsUsingPOSTAsync (string authorization = null, string appVariantIdentifier = null, ClientLegalTextAcceptRequest legalTextAcceptRequest = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <param name="legalTextAcceptRequest">Enhanced request for adding accepted legal text (optional)</param>
		/// <returns>Task of ApiResponse (ClientLegalTextAcceptResponse)</returns>
		System.Threading.Tasks.Task<ApiResponse<ClientLegalTextAcceptResponse>> AcceptLegalTextsUsingPOSTAsyncWithHttpInfo (string authorization = null, string appVariantIdentifier = null, ClientLegalTextAcceptRequest legalTextAcceptRequest = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <returns>Task of ClientLegalTextStatus</returns>
		System.Threading.Tasks.Task<ClientLegalTextStatus> GetCurrentLegalTextStatusUsingGETAsync (string authorization = null, string appVariantIdentifier = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <returns>Task of ApiResponse (ClientLegalTextStatus)</returns>
		System.Threading.Tasks.Task<ApiResponse<ClientLegalTextStatus>> GetCurrentLegalTextStatusUsingGETAsyncWithHttpInfo (string authorization = null, string appVariantIdentifier = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <returns>Task of List&lt;ClientLegalText&gt;</returns>
		System.Threading.Tasks.Task<List<ClientLegalText>> GetCurrentLegalTextsUsingGETAsync (string authorization = null, string appVariantIdentifier = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <returns>Task of ApiResponse (List&lt;ClientLegalText&gt;)</returns>
		System.Threading.Tasks.Task<ApiResponse<List<ClientLegalText>>> GetCurrentLegalTextsUsingGETAsyncWithHttpInfo (string authorization = null, string appVariantIdentifier = null);
    }
}
