using IO.Swagger.Client;
using IO.Swagger.Model;
using System.Threading.Tasks;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ISharedDataprivacyApi : IApiAccessor
    {
	
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <returns>string</returns>
		string CollectUserDataAndSendMailUsingPOST (string authorization = null, string appVariantIdentifier = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <returns>ApiResponse of string</returns>
		ApiResponse<string> CollectUserDataAndSendMailUsingPOSTWithHttpInfo (string authorization = null, string appVariantIdentifier = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <param name="format">Format of JSON data (optional, default to plain)</param>
		/// <returns>string</returns>
		string CollectUserDataUsingGET (string authorization = null, string appVariantIdentifier = null, string format = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <param name="format">Format of JSON data (optional, default to plain)</param>
		/// <returns>ApiResponse of string</returns>
		ApiResponse<string> CollectUserDataUsingGETWithHttpInfo (string authorization = null, string appVariantIdentifier = null, string format = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <returns>string</returns>
		string DeletePersonUsingDELETE1 (string authorization = null, string appVariantIdentifier = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <returns>ApiResponse of string</returns>
		ApiResponse<string> DeletePersonUsingDELETE1WithHttpInfo (string authorization = null, string appVariantIdentifier = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <returns>Task of string</returns>
		System.Threading.Tasks.Task<string> CollectUserDataAndSendMailUsingPOSTAsync (string authorization = null, string appVariantIdentifier = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <returns>Task of ApiResponse (string)</returns>
		System.Threading.Tasks.Task<ApiResponse<string>> CollectUserDataAndSendMailUsingPOSTAsyncWithHttpInfo (string authorization = null, string appVariantIdentifier = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <param name="format">Format of JSON data (optional, default to plain)</param>
		/// <returns>Task of string</returns>
		System.Threading.Tasks.Task<string> CollectUserDataUsingGETAsync (string authorization = null, string appVariantIdentifier = null, string format = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <param name="format">Format of JSON data (optional, default to plain)</param>
		/// <returns>Task of ApiResponse (string)</returns>
		System.Threading.Tasks.Task<ApiResponse<string>> CollectUserDataUsingGETAsyncWithHttpInfo (string authorization = null, string appVariantIdentifier = null, string format = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <returns>Task of string</returns>
		System.Threading.Tasks.Task<string> DeletePersonUsingDELETE1Async (string authorization = null, string appVariantIdentifier = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <returns>Task of ApiResponse (string)</returns>
		System.Threading.Tasks.Task<ApiResponse<string>> DeletePersonUsingDELETE1AsyncWithHttpInfo (string authorization = null, string appVariantIdentifier = null);
    }
}
