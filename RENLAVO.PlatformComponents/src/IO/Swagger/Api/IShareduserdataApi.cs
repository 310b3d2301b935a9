using System;
using IO.Swagger.Client;
using IO.Swagger.Model;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IShareduserdataApi : IApiAccessor
    {
	
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="categoryName">Category name</param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Object</returns>
		object AddCategoryUsingPOST (string categoryName, string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="categoryName">Category name</param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>ApiResponse of Object</returns>
		ApiResponse<object> AddCategoryUsingPOSTWithHttpInfo (string categoryName, string authorization = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="since">Since timestamp in milliseconds (optional)</param>
		/// <returns>List&lt;string&gt;</returns>
		List<string> GetAllCategoriesUsingGET (string authorization = null, long? since = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="since">Since timestamp in milliseconds (optional)</param>
		/// <returns>ApiResponse of List&lt;string&gt;</returns>
		ApiResponse<List<string>> GetAllCategoriesUsingGETWithHttpInfo (string authorization = null, long? since = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="categoryName">Category name</param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="since">Since timestamp in milliseconds (optional)</param>
		/// <returns>List&lt;ClientUserDataKeyValueEntry&gt;</returns>
		List<ClientUserDataKeyValueEntry> GetKeyValueEntriesUsingGET (string categoryName, string authorization = null, long? since = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="categoryName">Category name</param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="since">Since timestamp in milliseconds (optional)</param>
		/// <returns>ApiResponse of List&lt;ClientUserDataKeyValueEntry&gt;</returns>
		ApiResponse<List<ClientUserDataKeyValueEntry>> GetKeyValueEntriesUsingGETWithHttpInfo (string categoryName, string authorization = null, long? since = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="categoryName">Category name</param>
		/// <param name="keyName">Key name</param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>ClientUserDataKeyValueEntry</returns>
		ClientUserDataKeyValueEntry GetValueUsingGET (string categoryName, string keyName, string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="categoryName">Category name</param>
		/// <param name="keyName">Key name</param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>ApiResponse of ClientUserDataKeyValueEntry</returns>
		ApiResponse<ClientUserDataKeyValueEntry> GetValueUsingGETWithHttpInfo (string categoryName, string keyName, string authorization = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="categoryName">Category name</param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Object</returns>
		object RemoveCategoryUsingDELETE (string categoryName, string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="categoryName">Category name</param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>ApiResponse of Object</returns>
		ApiResponse<object> RemoveCategoryUsingDELETEWithHttpInfo (string categoryName, string authorization = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="categoryName">Category name</param>
		/// <param name="keyName">Key name</param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Object</returns>
		object RemoveKeyValueUsingDELETE (string categoryName, string keyName, string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="categoryName">Category name</param>
		/// <param name="keyName">Key name</param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>ApiResponse of Object</returns>
		ApiResponse<object> RemoveKeyValueUsingDELETEWithHttpInfo (string categoryName, string keyName, string authorization = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="categoryName">Category name</param>
		/// <param name="keyName">Name of the key</param>
		/// <param name="value">Value of key</param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Object</returns>
		object SetValueOfKeyUsingPOST (string categoryName, string keyName, string value, string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="categoryName">Category name</param>
		/// <param name="keyName">Name of the key</param>
		/// <param name="value">Value of key</param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>ApiResponse of Object</returns>
		ApiResponse<object> SetValueOfKeyUsingPOSTWithHttpInfo (string categoryName, string keyName, string value, string authorization = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="categoryName">Category name</param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of Object</returns>
		System.Threading.Tasks.Task<object> AddCategoryUsingPOSTAsync (string categoryName, string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="categoryName">Category name</param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of ApiResponse (Object)</returns>
		System.Threading.Tasks.Task<ApiResponse<object>> AddCategoryUsingPOSTAsyncWithHttpInfo (string categoryName, string authorization = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="since">Since timestamp in milliseconds (optional)</param>
		/// <returns>Task of List&lt;string&gt;</returns>
		System.Threading.Tasks.Task<List<string>> GetAllCategoriesUsingGETAsync (string authorization = null, long? since = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="since">Since timestamp in milliseconds (optional)</param>
		/// <returns>Task of ApiResponse (List&lt;string&gt;)</returns>
		System.Threading.Tasks.Task<ApiResponse<List<string>>> GetAllCategoriesUsingGETAsyncWithHttpInfo (string authorization = null, long? since = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="categoryName">Category name</param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="since">Since timestamp in milliseconds (optional)</param>
		/// <returns>Task of List&lt;ClientUserDataKeyValueEntry&gt;</returns>
		System.Threading.Tasks.Task<List<ClientUserDataKeyValueEntry>> GetKeyValueEntriesUsingGETAsync (string categoryName, string authorization = null, long? since = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="categoryName">Category name</param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <param name="since">Since timestamp in milliseconds (optional)</param>
		/// <returns>Task of ApiResponse (List&lt;ClientUserDataKeyValueEntry&gt;)</returns>
		System.Threading.Tasks.Task<ApiResponse<List<ClientUserDataKeyValueEntry>>> GetKeyValueEntriesUsingGETAsyncWithHttpInfo (string categoryName, string authorization = null, long? since = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="categoryName">Category name</param>
		/// <param name="keyName">Key name</param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of ClientUserDataKeyValueEntry</returns>
		System.Threading.Tasks.Task<ClientUserDataKeyValueEntry> GetValueUsingGETAsync (string categoryName, string keyName, string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="categoryName">Category name</param>
		/// <param name="keyName">Key name</param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of ApiResponse (ClientUserDataKeyValueEntry)</returns>
		System.Threading.Tasks.Task<ApiResponse<ClientUserDataKeyValueEntry>> GetValueUsingGETAsyncWithHttpInfo (string categoryName, string keyName, string authorization = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="categoryName">Category name</param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of Object</returns>
		System.Threading.Tasks.Task<object> RemoveCategoryUsingDELETEAsync (string categoryName, string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="categoryName">Category name</param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of ApiResponse (Object)</returns>
		System.Threading.Tasks.Task<ApiResponse<object>> RemoveCategoryUsingDELETEAsyncWithHttpInfo (string categoryName, string authorization = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="categoryName">Category name</param>
		/// <param name="keyName">Key name</param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of Object</returns>
		System.Threading.Tasks.Task<object> RemoveKeyValueUsingDELETEAsync (string categoryName, string keyName, string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="categoryName">Category name</param>
		/// <param name="keyName">Key name</param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of ApiResponse (Object)</returns>
		System.Threading.Tasks.Task<ApiResponse<object>> RemoveKeyValueUsingDELETEAsyncWithHttpInfo (string categoryName, string keyName, string authorization = null);
	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="categoryName">Category name</param>
		/// <param name="keyName">Name of the key</param>
		/// <param name="value">Value of key</param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of Object</returns>
		System.Threading.Tasks.Task<object> SetValueOfKeyUsingPOSTAsync (string categoryName, string keyName, string value, string authorization = null);

	    /// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="categoryName">Category name</param>
		/// <param name="keyName">Name of the key</param>
		/// <param name="value">Value of key</param>
		/// <param name="authorization">JWT Token (optional)</param>
		/// <returns>Task of ApiResponse (Object)</returns>
		System.Threading.Tasks.Task<ApiResponse<object>> SetValueOfKeyUsingPOSTAsyncWithHttpInfo (string categoryName, string keyName, string value, string authorization = null);
    }
}
