using IO.Swagger.Client;
using IO.Swagger.Model;
using System.Threading.Tasks;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IParticipantspersoneventApi : IApiAccessor
    {
		/// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="request"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>ClientPersonCreateResponse</returns>
		ClientPersonCreateResponse OnPersonCreateRequestUsingPOST (ClientPersonCreateRequest request, string authorization = null);

		/// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="request"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>ApiResponse of ClientPersonCreateResponse</returns>
		ApiResponse<ClientPersonCreateResponse> OnPersonCreateRequestUsingPOSTWithHttpInfo (ClientPersonCreateRequest request, string authorization = null);
		/// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="request"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>ClientPersonUpdateResponse</returns>
		ClientPersonUpdateResponse OnPersonUpdateRequestUsingPOST (ClientPersonUpdateRequest request, string authorization = null);

		/// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="request"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>ApiResponse of ClientPersonUpdateResponse</returns>
		ApiResponse<ClientPersonUpdateResponse> OnPersonUpdateRequestUsingPOSTWithHttpInfo (ClientPersonUpdateRequest request, string authorization = null);
		/// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="request"></param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <returns>ClientPersonChangeHomeAreaResponse</returns>
		ClientPersonChangeHomeAreaResponse OnPersonPersonChangeHomeAreaRequestUsingPOST (ClientPersonChangeHomeAreaRequest request, string appVariantIdentifier = null);

		/// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="request"></param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <returns>ApiResponse of ClientPersonChangeHomeAreaResponse</returns>
		ApiResponse<ClientPersonChangeHomeAreaResponse> OnPersonPersonChangeHomeAreaRequestUsingPOSTWithHttpInfo (ClientPersonChangeHomeAreaRequest request, string appVariantIdentifier = null);
		/// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="request"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of ClientPersonCreateResponse</returns>
		System.Threading.Tasks.Task<ClientPersonCreateResponse> OnPersonCreateRequestUsingPOSTAsync (ClientPersonCreateRequest request, string authorization = null);

		/// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="request"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of ApiResponse (ClientPersonCreateResponse)</returns>
		System.Threading.Tasks.Task<ApiResponse<ClientPersonCreateResponse>> OnPersonCreateRequestUsingPOSTAsyncWithHttpInfo (ClientPersonCreateRequest request, string authorization = null);
		/// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="request"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of ClientPersonUpdateResponse</returns>
		System.Threading.Tasks.Task<ClientPersonUpdateResponse> OnPersonUpdateRequestUsingPOSTAsync (ClientPersonUpdateRequest request, string authorization = null);

		/// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="request"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of ApiResponse (ClientPersonUpdateResponse)</returns>
		System.Threading.Tasks.Task<ApiResponse<ClientPersonUpdateResponse>> OnPersonUpdateRequestUsingPOSTAsyncWithHttpInfo (ClientPersonUpdateRequest request, string authorization = null);
		/// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="request"></param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <returns>Task of ClientPersonChangeHomeAreaResponse</returns>
		System.Threading.Tasks.Task<ClientPersonChangeHomeAreaResponse> OnPersonPersonChangeHomeAreaRequestUsingPOSTAsync (ClientPersonChangeHomeAreaRequest request, string appVariantIdentifier = null);

		/// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="request"></param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <returns>Task of ApiResponse (ClientPersonChangeHomeAreaResponse)</returns>
		System.Threading.Tasks.Task<ApiResponse<ClientPersonChangeHomeAreaResponse>> OnPersonPersonChangeHomeAreaRequestUsingPOSTAsyncWithHttpInfo (ClientPersonChangeHomeAreaRequest request, string appVariantIdentifier = null);
    }
}
