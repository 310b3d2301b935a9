using System;
using IO.Swagger.Client;
using IO.Swagger.Model;
using System.Threading.Tasks;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IParticipantspersonaddresslistApi : IApiAccessor
    {
	
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="clientAddressListEntry"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>ClientAddressListEntry</returns>
		ClientAddressListEntry AddAddressListEntryUsingPOST (ClientAddressListEntry clientAddressListEntry, string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="clientAddressListEntry"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>ApiResponse of ClientAddressListEntry</returns>
		ApiResponse<ClientAddressListEntry> AddAddressListEntryUsingPOSTWithHttpInfo (ClientAddressListEntry clientAddressListEntry, string authorization = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="clientAddressListEntry"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Object</returns>
		object AddDefaultAddressListEntryUsingPOST (ClientAddressListEntry clientAddressListEntry, string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="clientAddressListEntry"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>ApiResponse of Object</returns>
		ApiResponse<object> AddDefaultAddressListEntryUsingPOSTWithHttpInfo (ClientAddressListEntry clientAddressListEntry, string authorization = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="id"></param>
		/// <param name="clientAddressListEntry"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>ClientAddressListEntry</returns>
		ClientAddressListEntry ChangeAddressListEntryUsingPOST (string id, ClientAddressListEntry clientAddressListEntry, string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="id"></param>
		/// <param name="clientAddressListEntry"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>ApiResponse of ClientAddressListEntry</returns>
		ApiResponse<ClientAddressListEntry> ChangeAddressListEntryUsingPOSTWithHttpInfo (string id, ClientAddressListEntry clientAddressListEntry, string authorization = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="id"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Object</returns>
		object DeleteAddressListEntryUsingDELETE (string id, string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="id"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>ApiResponse of Object</returns>
		ApiResponse<object> DeleteAddressListEntryUsingDELETEWithHttpInfo (string id, string authorization = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns></returns>
		void DeleteDefaultAddressListEntryUsingDELETE (string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>ApiResponse of Object(void)</returns>
		ApiResponse<object> DeleteDefaultAddressListEntryUsingDELETEWithHttpInfo (string authorization = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>ClientAddressListEntry</returns>
		ClientAddressListEntry GetAddressListEntriesUsingGET (string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>ApiResponse of ClientAddressListEntry</returns>
		ApiResponse<ClientAddressListEntry> GetAddressListEntriesUsingGETWithHttpInfo (string authorization = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="id"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>ClientAddressListEntry</returns>
		ClientAddressListEntry GetAddressListEntryUsingGET (string id, string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="id"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>ApiResponse of ClientAddressListEntry</returns>
		ApiResponse<ClientAddressListEntry> GetAddressListEntryUsingGETWithHttpInfo (string id, string authorization = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>ClientAddressListEntry</returns>
		ClientAddressListEntry GetDefaultAddressListEntryUsingGET (string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>ApiResponse of ClientAddressListEntry</returns>
		ApiResponse<ClientAddressListEntry> GetDefaultAddressListEntryUsingGETWithHttpInfo (string authorization = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="clientAddressListEntry"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of ClientAddressListEntry</returns>
		System.Threading.Tasks.Task<ClientAddressListEntry> AddAddressListEntryUsingPOSTAsync (ClientAddressListEntry clientAddressListEntry, string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="clientAddressListEntry"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of ApiResponse (ClientAddressListEntry)</returns>
		System.Threading.Tasks.Task<ApiResponse<ClientAddressListEntry>> AddAddressListEntryUsingPOSTAsyncWithHttpInfo (ClientAddressListEntry clientAddressListEntry, string authorization = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="clientAddressListEntry"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of Object</returns>
		System.Threading.Tasks.Task<object> AddDefaultAddressListEntryUsingPOSTAsync (ClientAddressListEntry clientAddressListEntry, string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="clientAddressListEntry"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of ApiResponse (Object)</returns>
		System.Threading.Tasks.Task<ApiResponse<object>> AddDefaultAddressListEntryUsingPOSTAsyncWithHttpInfo (ClientAddressListEntry clientAddressListEntry, string authorization = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="id"></param>
		/// <param name="clientAddressListEntry"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of ClientAddressListEntry</returns>
		System.Threading.Tasks.Task<ClientAddressListEntry> ChangeAddressListEntryUsingPOSTAsync (string id, ClientAddressListEntry clientAddressListEntry, string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="id"></param>
		/// <param name="clientAddressListEntry"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of ApiResponse (ClientAddressListEntry)</returns>
		System.Threading.Tasks.Task<ApiResponse<ClientAddressListEntry>> ChangeAddressListEntryUsingPOSTAsyncWithHttpInfo (string id, ClientAddressListEntry clientAddressListEntry, string authorization = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="id"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of Object</returns>
		System.Threading.Tasks.Task<object> DeleteAddressListEntryUsingDELETEAsync (string id, string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="id"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of ApiResponse (Object)</returns>
		System.Threading.Tasks.Task<ApiResponse<object>> DeleteAddressListEntryUsingDELETEAsyncWithHttpInfo (string id, string authorization = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of void</returns>
		System.Threading.Tasks.Task DeleteDefaultAddressListEntryUsingDELETEAsync (string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of ApiResponse</returns>
		System.Threading.Tasks.Task<ApiResponse<object>> DeleteDefaultAddressListEntryUsingDELETEAsyncWithHttpInfo (string authorization = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of ClientAddressListEntry</returns>
		System.Threading.Tasks.Task<ClientAddressListEntry> GetAddressListEntriesUsingGETAsync (string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of ApiResponse (ClientAddressListEntry)</returns>
		System.Threading.Tasks.Task<ApiResponse<ClientAddressListEntry>> GetAddressListEntriesUsingGETAsyncWithHttpInfo (string authorization = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="id"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of ClientAddressListEntry</returns>
		System.Threading.Tasks.Task<ClientAddressListEntry> GetAddressListEntryUsingGETAsync (string id, string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="id"></param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of ApiResponse (ClientAddressListEntry)</returns>
		System.Threading.Tasks.Task<ApiResponse<ClientAddressListEntry>> GetAddressListEntryUsingGETAsyncWithHttpInfo (string id, string authorization = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of ClientAddressListEntry</returns>
		System.Threading.Tasks.Task<ClientAddressListEntry> GetDefaultAddressListEntryUsingGETAsync (string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of ApiResponse (ClientAddressListEntry)</returns>
		System.Threading.Tasks.Task<ApiResponse<ClientAddressListEntry>> GetDefaultAddressListEntryUsingGETAsyncWithHttpInfo (string authorization = null);
    }
}
