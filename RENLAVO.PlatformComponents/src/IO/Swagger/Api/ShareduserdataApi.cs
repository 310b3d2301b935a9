using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Values the own user keeps on the platform, by category and key.
    /// </summary>
    public class ShareduserdataApi : IShareduserdataApi, IApiAccessor
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public ShareduserdataApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public ShareduserdataApi(SharedConfiguration configuration = null)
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
        /// Adds a category to the own user data.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public object AddCategoryUsingPOST(string categoryName, string authorization = null)
        {
            return AddCategoryUsingPOSTWithHttpInfo(categoryName, authorization).Data;
        }

        /// <summary>
        /// Adds a category to the own user data. Returns the status code and headers with the
        /// result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<object> AddCategoryUsingPOSTWithHttpInfo(string categoryName, string authorization = null)
        {
            return AddCategoryUsingPOSTRequest(categoryName, authorization).Send<object>();
        }

        /// <summary>
        /// Adds a category to the own user data.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<object> AddCategoryUsingPOSTAsync(string categoryName, string authorization = null)
        {
            return (await AddCategoryUsingPOSTAsyncWithHttpInfo(categoryName, authorization).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Adds a category to the own user data. Returns the status code and headers with the
        /// result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<object>> AddCategoryUsingPOSTAsyncWithHttpInfo(string categoryName, string authorization = null)
        {
            return await AddCategoryUsingPOSTRequest(categoryName, authorization).SendAsync<object>().ConfigureAwait(false);
        }

        /// <summary>
        /// POST /userdata/{categoryName}
        /// </summary>
        private ApiRequest AddCategoryUsingPOSTRequest(string categoryName, string authorization)
        {
            return new ApiRequest(this, "AddCategoryUsingPOST", Method.POST, "/userdata/{categoryName}")
                .Require(categoryName, "categoryName")
                .PathParam("categoryName", categoryName)
                .HeaderParam("Authorization", authorization);
        }

        /// <summary>
        /// Gets the names of the own user data categories.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public List<string> GetAllCategoriesUsingGET(string authorization = null, long? since = null)
        {
            return GetAllCategoriesUsingGETWithHttpInfo(authorization, since).Data;
        }

        /// <summary>
        /// Gets the names of the own user data categories. Returns the status code and headers with
        /// the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<List<string>> GetAllCategoriesUsingGETWithHttpInfo(string authorization = null, long? since = null)
        {
            return GetAllCategoriesUsingGETRequest(authorization, since).Send<List<string>>();
        }

        /// <summary>
        /// Gets the names of the own user data categories.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<List<string>> GetAllCategoriesUsingGETAsync(string authorization = null, long? since = null)
        {
            return (await GetAllCategoriesUsingGETAsyncWithHttpInfo(authorization, since).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets the names of the own user data categories. Returns the status code and headers with
        /// the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<string>>> GetAllCategoriesUsingGETAsyncWithHttpInfo(string authorization = null, long? since = null)
        {
            return await GetAllCategoriesUsingGETRequest(authorization, since).SendAsync<List<string>>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /userdata
        /// </summary>
        private ApiRequest GetAllCategoriesUsingGETRequest(string authorization, long? since)
        {
            return new ApiRequest(this, "GetAllCategoriesUsingGET", Method.GET, "/userdata")
                .HeaderParam("Authorization", authorization)
                .QueryParam("since", since);
        }

        /// <summary>
        /// Gets the entries of one category of the own user data.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public List<ClientUserDataKeyValueEntry> GetKeyValueEntriesUsingGET(string categoryName, string authorization = null, long? since = null)
        {
            return GetKeyValueEntriesUsingGETWithHttpInfo(categoryName, authorization, since).Data;
        }

        /// <summary>
        /// Gets the entries of one category of the own user data. Returns the status code and
        /// headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<List<ClientUserDataKeyValueEntry>> GetKeyValueEntriesUsingGETWithHttpInfo(string categoryName, string authorization = null, long? since = null)
        {
            return GetKeyValueEntriesUsingGETRequest(categoryName, authorization, since).Send<List<ClientUserDataKeyValueEntry>>();
        }

        /// <summary>
        /// Gets the entries of one category of the own user data.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<List<ClientUserDataKeyValueEntry>> GetKeyValueEntriesUsingGETAsync(string categoryName, string authorization = null, long? since = null)
        {
            return (await GetKeyValueEntriesUsingGETAsyncWithHttpInfo(categoryName, authorization, since).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets the entries of one category of the own user data. Returns the status code and
        /// headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<ClientUserDataKeyValueEntry>>> GetKeyValueEntriesUsingGETAsyncWithHttpInfo(string categoryName, string authorization = null, long? since = null)
        {
            return await GetKeyValueEntriesUsingGETRequest(categoryName, authorization, since).SendAsync<List<ClientUserDataKeyValueEntry>>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /userdata/{categoryName}
        /// </summary>
        private ApiRequest GetKeyValueEntriesUsingGETRequest(string categoryName, string authorization, long? since)
        {
            return new ApiRequest(this, "GetKeyValueEntriesUsingGET", Method.GET, "/userdata/{categoryName}")
                .Require(categoryName, "categoryName")
                .PathParam("categoryName", categoryName)
                .HeaderParam("Authorization", authorization)
                .QueryParam("since", since);
        }

        /// <summary>
        /// Gets one entry of the own user data.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientUserDataKeyValueEntry GetValueUsingGET(string categoryName, string keyName, string authorization = null)
        {
            return GetValueUsingGETWithHttpInfo(categoryName, keyName, authorization).Data;
        }

        /// <summary>
        /// Gets one entry of the own user data. Returns the status code and headers with the
        /// result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientUserDataKeyValueEntry> GetValueUsingGETWithHttpInfo(string categoryName, string keyName, string authorization = null)
        {
            return GetValueUsingGETRequest(categoryName, keyName, authorization).Send<ClientUserDataKeyValueEntry>();
        }

        /// <summary>
        /// Gets one entry of the own user data.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientUserDataKeyValueEntry> GetValueUsingGETAsync(string categoryName, string keyName, string authorization = null)
        {
            return (await GetValueUsingGETAsyncWithHttpInfo(categoryName, keyName, authorization).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets one entry of the own user data. Returns the status code and headers with the
        /// result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientUserDataKeyValueEntry>> GetValueUsingGETAsyncWithHttpInfo(string categoryName, string keyName, string authorization = null)
        {
            return await GetValueUsingGETRequest(categoryName, keyName, authorization).SendAsync<ClientUserDataKeyValueEntry>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /userdata/{categoryName}/{keyName}
        /// </summary>
        private ApiRequest GetValueUsingGETRequest(string categoryName, string keyName, string authorization)
        {
            return new ApiRequest(this, "GetValueUsingGET", Method.GET, "/userdata/{categoryName}/{keyName}")
                .Require(categoryName, "categoryName")
                .Require(keyName, "keyName")
                .PathParam("categoryName", categoryName)
                .PathParam("keyName", keyName)
                .HeaderParam("Authorization", authorization);
        }

        /// <summary>
        /// Deletes a category of the own user data with all its entries.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public object RemoveCategoryUsingDELETE(string categoryName, string authorization = null)
        {
            return RemoveCategoryUsingDELETEWithHttpInfo(categoryName, authorization).Data;
        }

        /// <summary>
        /// Deletes a category of the own user data with all its entries. Returns the status code
        /// and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<object> RemoveCategoryUsingDELETEWithHttpInfo(string categoryName, string authorization = null)
        {
            return RemoveCategoryUsingDELETERequest(categoryName, authorization).Send<object>();
        }

        /// <summary>
        /// Deletes a category of the own user data with all its entries.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<object> RemoveCategoryUsingDELETEAsync(string categoryName, string authorization = null)
        {
            return (await RemoveCategoryUsingDELETEAsyncWithHttpInfo(categoryName, authorization).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Deletes a category of the own user data with all its entries. Returns the status code
        /// and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<object>> RemoveCategoryUsingDELETEAsyncWithHttpInfo(string categoryName, string authorization = null)
        {
            return await RemoveCategoryUsingDELETERequest(categoryName, authorization).SendAsync<object>().ConfigureAwait(false);
        }

        /// <summary>
        /// DELETE /userdata/{categoryName}
        /// </summary>
        private ApiRequest RemoveCategoryUsingDELETERequest(string categoryName, string authorization)
        {
            return new ApiRequest(this, "RemoveCategoryUsingDELETE", Method.DELETE, "/userdata/{categoryName}")
                .Require(categoryName, "categoryName")
                .PathParam("categoryName", categoryName)
                .HeaderParam("Authorization", authorization);
        }

        /// <summary>
        /// Deletes one entry of the own user data.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public object RemoveKeyValueUsingDELETE(string categoryName, string keyName, string authorization = null)
        {
            return RemoveKeyValueUsingDELETEWithHttpInfo(categoryName, keyName, authorization).Data;
        }

        /// <summary>
        /// Deletes one entry of the own user data. Returns the status code and headers with the
        /// result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<object> RemoveKeyValueUsingDELETEWithHttpInfo(string categoryName, string keyName, string authorization = null)
        {
            return RemoveKeyValueUsingDELETERequest(categoryName, keyName, authorization).Send<object>();
        }

        /// <summary>
        /// Deletes one entry of the own user data.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<object> RemoveKeyValueUsingDELETEAsync(string categoryName, string keyName, string authorization = null)
        {
            return (await RemoveKeyValueUsingDELETEAsyncWithHttpInfo(categoryName, keyName, authorization).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Deletes one entry of the own user data. Returns the status code and headers with the
        /// result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<object>> RemoveKeyValueUsingDELETEAsyncWithHttpInfo(string categoryName, string keyName, string authorization = null)
        {
            return await RemoveKeyValueUsingDELETERequest(categoryName, keyName, authorization).SendAsync<object>().ConfigureAwait(false);
        }

        /// <summary>
        /// DELETE /userdata/{categoryName}/{keyName}
        /// </summary>
        private ApiRequest RemoveKeyValueUsingDELETERequest(string categoryName, string keyName, string authorization)
        {
            return new ApiRequest(this, "RemoveKeyValueUsingDELETE", Method.DELETE, "/userdata/{categoryName}/{keyName}")
                .Require(categoryName, "categoryName")
                .Require(keyName, "keyName")
                .PathParam("categoryName", categoryName)
                .PathParam("keyName", keyName)
                .HeaderParam("Authorization", authorization);
        }

        /// <summary>
        /// Sets the value of one entry of the own user data; the value is the plain-text body.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public object SetValueOfKeyUsingPOST(string categoryName, string keyName, string value, string authorization = null)
        {
            return SetValueOfKeyUsingPOSTWithHttpInfo(categoryName, keyName, value, authorization).Data;
        }

        /// <summary>
        /// Sets the value of one entry of the own user data; the value is the plain-text body.
        /// Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<object> SetValueOfKeyUsingPOSTWithHttpInfo(string categoryName, string keyName, string value, string authorization = null)
        {
            return SetValueOfKeyUsingPOSTRequest(categoryName, keyName, value, authorization).Send<object>();
        }

        /// <summary>
        /// Sets the value of one entry of the own user data; the value is the plain-text body.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<object> SetValueOfKeyUsingPOSTAsync(string categoryName, string keyName, string value, string authorization = null)
        {
            return (await SetValueOfKeyUsingPOSTAsyncWithHttpInfo(categoryName, keyName, value, authorization).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Sets the value of one entry of the own user data; the value is the plain-text body.
        /// Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<object>> SetValueOfKeyUsingPOSTAsyncWithHttpInfo(string categoryName, string keyName, string value, string authorization = null)
        {
            return await SetValueOfKeyUsingPOSTRequest(categoryName, keyName, value, authorization).SendAsync<object>().ConfigureAwait(false);
        }

        /// <summary>
        /// POST /userdata/{categoryName}/{keyName}
        /// </summary>
        private ApiRequest SetValueOfKeyUsingPOSTRequest(string categoryName, string keyName, string value, string authorization)
        {
            return new ApiRequest(this, "SetValueOfKeyUsingPOST", Method.POST, "/userdata/{categoryName}/{keyName}")
                .Require(categoryName, "categoryName")
                .Require(keyName, "keyName")
                .Require(value, "value")
                .PathParam("categoryName", categoryName)
                .PathParam("keyName", keyName)
                .TextBody(value)
                .HeaderParam("Authorization", authorization);
        }
    }
}
