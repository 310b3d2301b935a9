using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// The own person's address list on the platform.
    /// </summary>
    public class ParticipantspersonaddresslistApi : IParticipantspersonaddresslistApi, IApiAccessor
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public ParticipantspersonaddresslistApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public ParticipantspersonaddresslistApi(SharedConfiguration configuration = null)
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
        /// Adds an entry to the own address list and returns it as stored.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientAddressListEntry AddAddressListEntryUsingPOST(ClientAddressListEntry clientAddressListEntry, string authorization = null)
        {
            return AddAddressListEntryUsingPOSTWithHttpInfo(clientAddressListEntry, authorization).Data;
        }

        /// <summary>
        /// Adds an entry to the own address list and returns it as stored. Returns the status code
        /// and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientAddressListEntry> AddAddressListEntryUsingPOSTWithHttpInfo(ClientAddressListEntry clientAddressListEntry, string authorization = null)
        {
            return AddAddressListEntryUsingPOSTRequest(clientAddressListEntry, authorization).Send<ClientAddressListEntry>();
        }

        /// <summary>
        /// Adds an entry to the own address list and returns it as stored.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientAddressListEntry> AddAddressListEntryUsingPOSTAsync(ClientAddressListEntry clientAddressListEntry, string authorization = null)
        {
            return (await AddAddressListEntryUsingPOSTAsyncWithHttpInfo(clientAddressListEntry, authorization).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Adds an entry to the own address list and returns it as stored. Returns the status code
        /// and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientAddressListEntry>> AddAddressListEntryUsingPOSTAsyncWithHttpInfo(ClientAddressListEntry clientAddressListEntry, string authorization = null)
        {
            return await AddAddressListEntryUsingPOSTRequest(clientAddressListEntry, authorization).SendAsync<ClientAddressListEntry>().ConfigureAwait(false);
        }

        /// <summary>
        /// POST /person/addresslist
        /// </summary>
        private ApiRequest AddAddressListEntryUsingPOSTRequest(ClientAddressListEntry clientAddressListEntry, string authorization)
        {
            return new ApiRequest(this, "AddAddressListEntryUsingPOST", Method.POST, "/person/addresslist")
                .Require(clientAddressListEntry, "clientAddressListEntry")
                .JsonBody(clientAddressListEntry)
                .HeaderParam("Authorization", authorization);
        }

        /// <summary>
        /// Makes the entry the default of the own address list, which is the person's address.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public object AddDefaultAddressListEntryUsingPOST(ClientAddressListEntry clientAddressListEntry, string authorization = null)
        {
            return AddDefaultAddressListEntryUsingPOSTWithHttpInfo(clientAddressListEntry, authorization).Data;
        }

        /// <summary>
        /// Makes the entry the default of the own address list, which is the person's address.
        /// Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<object> AddDefaultAddressListEntryUsingPOSTWithHttpInfo(ClientAddressListEntry clientAddressListEntry, string authorization = null)
        {
            return AddDefaultAddressListEntryUsingPOSTRequest(clientAddressListEntry, authorization).Send<object>();
        }

        /// <summary>
        /// Makes the entry the default of the own address list, which is the person's address.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<object> AddDefaultAddressListEntryUsingPOSTAsync(ClientAddressListEntry clientAddressListEntry, string authorization = null)
        {
            return (await AddDefaultAddressListEntryUsingPOSTAsyncWithHttpInfo(clientAddressListEntry, authorization).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Makes the entry the default of the own address list, which is the person's address.
        /// Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<object>> AddDefaultAddressListEntryUsingPOSTAsyncWithHttpInfo(ClientAddressListEntry clientAddressListEntry, string authorization = null)
        {
            return await AddDefaultAddressListEntryUsingPOSTRequest(clientAddressListEntry, authorization).SendAsync<object>().ConfigureAwait(false);
        }

        /// <summary>
        /// POST /person/addresslist/default
        /// </summary>
        private ApiRequest AddDefaultAddressListEntryUsingPOSTRequest(ClientAddressListEntry clientAddressListEntry, string authorization)
        {
            return new ApiRequest(this, "AddDefaultAddressListEntryUsingPOST", Method.POST, "/person/addresslist/default")
                .Require(clientAddressListEntry, "clientAddressListEntry")
                .JsonBody(clientAddressListEntry)
                .HeaderParam("Authorization", authorization);
        }

        /// <summary>
        /// Changes the entry of the own address list that has this id and returns it.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientAddressListEntry ChangeAddressListEntryUsingPOST(string id, ClientAddressListEntry clientAddressListEntry, string authorization = null)
        {
            return ChangeAddressListEntryUsingPOSTWithHttpInfo(id, clientAddressListEntry, authorization).Data;
        }

        /// <summary>
        /// Changes the entry of the own address list that has this id and returns it. Returns the
        /// status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientAddressListEntry> ChangeAddressListEntryUsingPOSTWithHttpInfo(string id, ClientAddressListEntry clientAddressListEntry, string authorization = null)
        {
            return ChangeAddressListEntryUsingPOSTRequest(id, clientAddressListEntry, authorization).Send<ClientAddressListEntry>();
        }

        /// <summary>
        /// Changes the entry of the own address list that has this id and returns it.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientAddressListEntry> ChangeAddressListEntryUsingPOSTAsync(string id, ClientAddressListEntry clientAddressListEntry, string authorization = null)
        {
            return (await ChangeAddressListEntryUsingPOSTAsyncWithHttpInfo(id, clientAddressListEntry, authorization).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Changes the entry of the own address list that has this id and returns it. Returns the
        /// status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientAddressListEntry>> ChangeAddressListEntryUsingPOSTAsyncWithHttpInfo(string id, ClientAddressListEntry clientAddressListEntry, string authorization = null)
        {
            return await ChangeAddressListEntryUsingPOSTRequest(id, clientAddressListEntry, authorization).SendAsync<ClientAddressListEntry>().ConfigureAwait(false);
        }

        /// <summary>
        /// POST /person/addresslist/{id}
        /// </summary>
        private ApiRequest ChangeAddressListEntryUsingPOSTRequest(string id, ClientAddressListEntry clientAddressListEntry, string authorization)
        {
            return new ApiRequest(this, "ChangeAddressListEntryUsingPOST", Method.POST, "/person/addresslist/{id}")
                .Require(id, "id")
                .Require(clientAddressListEntry, "clientAddressListEntry")
                .PathParam("id", id)
                .JsonBody(clientAddressListEntry)
                .HeaderParam("Authorization", authorization);
        }

        /// <summary>
        /// Deletes the entry of the own address list that has this id.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public object DeleteAddressListEntryUsingDELETE(string id, string authorization = null)
        {
            return DeleteAddressListEntryUsingDELETEWithHttpInfo(id, authorization).Data;
        }

        /// <summary>
        /// Deletes the entry of the own address list that has this id. Returns the status code and
        /// headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<object> DeleteAddressListEntryUsingDELETEWithHttpInfo(string id, string authorization = null)
        {
            return DeleteAddressListEntryUsingDELETERequest(id, authorization).Send<object>();
        }

        /// <summary>
        /// Deletes the entry of the own address list that has this id.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<object> DeleteAddressListEntryUsingDELETEAsync(string id, string authorization = null)
        {
            return (await DeleteAddressListEntryUsingDELETEAsyncWithHttpInfo(id, authorization).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Deletes the entry of the own address list that has this id. Returns the status code and
        /// headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<object>> DeleteAddressListEntryUsingDELETEAsyncWithHttpInfo(string id, string authorization = null)
        {
            return await DeleteAddressListEntryUsingDELETERequest(id, authorization).SendAsync<object>().ConfigureAwait(false);
        }

        /// <summary>
        /// DELETE /person/addresslist/{id}
        /// </summary>
        private ApiRequest DeleteAddressListEntryUsingDELETERequest(string id, string authorization)
        {
            return new ApiRequest(this, "DeleteAddressListEntryUsingDELETE", Method.DELETE, "/person/addresslist/{id}")
                .Require(id, "id")
                .PathParam("id", id)
                .HeaderParam("Authorization", authorization);
        }

        /// <summary>
        /// Deletes the default entry of the own address list, which removes the person's address.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public void DeleteDefaultAddressListEntryUsingDELETE(string authorization = null)
        {
            DeleteDefaultAddressListEntryUsingDELETEWithHttpInfo(authorization);
        }

        /// <summary>
        /// Deletes the default entry of the own address list, which removes the person's address.
        /// Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<object> DeleteDefaultAddressListEntryUsingDELETEWithHttpInfo(string authorization = null)
        {
            return DeleteDefaultAddressListEntryUsingDELETERequest(authorization).Send<object>(false);
        }

        /// <summary>
        /// Deletes the default entry of the own address list, which removes the person's address.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task DeleteDefaultAddressListEntryUsingDELETEAsync(string authorization = null)
        {
            await DeleteDefaultAddressListEntryUsingDELETEAsyncWithHttpInfo(authorization).ConfigureAwait(false);
        }

        /// <summary>
        /// Deletes the default entry of the own address list, which removes the person's address.
        /// Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<object>> DeleteDefaultAddressListEntryUsingDELETEAsyncWithHttpInfo(string authorization = null)
        {
            return await DeleteDefaultAddressListEntryUsingDELETERequest(authorization).SendAsync<object>(false).ConfigureAwait(false);
        }

        /// <summary>
        /// DELETE /person/addresslist/default
        /// </summary>
        private ApiRequest DeleteDefaultAddressListEntryUsingDELETERequest(string authorization)
        {
            return new ApiRequest(this, "DeleteDefaultAddressListEntryUsingDELETE", Method.DELETE, "/person/addresslist/default")
                .HeaderParam("Authorization", authorization);
        }

        /// <summary>
        /// Gets the own address list.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientAddressListEntry GetAddressListEntriesUsingGET(string authorization = null)
        {
            return GetAddressListEntriesUsingGETWithHttpInfo(authorization).Data;
        }

        /// <summary>
        /// Gets the own address list. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientAddressListEntry> GetAddressListEntriesUsingGETWithHttpInfo(string authorization = null)
        {
            return GetAddressListEntriesUsingGETRequest(authorization).Send<ClientAddressListEntry>();
        }

        /// <summary>
        /// Gets the own address list.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientAddressListEntry> GetAddressListEntriesUsingGETAsync(string authorization = null)
        {
            return (await GetAddressListEntriesUsingGETAsyncWithHttpInfo(authorization).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets the own address list. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientAddressListEntry>> GetAddressListEntriesUsingGETAsyncWithHttpInfo(string authorization = null)
        {
            return await GetAddressListEntriesUsingGETRequest(authorization).SendAsync<ClientAddressListEntry>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /person/addresslist
        /// </summary>
        private ApiRequest GetAddressListEntriesUsingGETRequest(string authorization)
        {
            return new ApiRequest(this, "GetAddressListEntriesUsingGET", Method.GET, "/person/addresslist")
                .HeaderParam("Authorization", authorization);
        }

        /// <summary>
        /// Gets the entry of the own address list that has this id.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientAddressListEntry GetAddressListEntryUsingGET(string id, string authorization = null)
        {
            return GetAddressListEntryUsingGETWithHttpInfo(id, authorization).Data;
        }

        /// <summary>
        /// Gets the entry of the own address list that has this id. Returns the status code and
        /// headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientAddressListEntry> GetAddressListEntryUsingGETWithHttpInfo(string id, string authorization = null)
        {
            return GetAddressListEntryUsingGETRequest(id, authorization).Send<ClientAddressListEntry>();
        }

        /// <summary>
        /// Gets the entry of the own address list that has this id.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientAddressListEntry> GetAddressListEntryUsingGETAsync(string id, string authorization = null)
        {
            return (await GetAddressListEntryUsingGETAsyncWithHttpInfo(id, authorization).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets the entry of the own address list that has this id. Returns the status code and
        /// headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientAddressListEntry>> GetAddressListEntryUsingGETAsyncWithHttpInfo(string id, string authorization = null)
        {
            return await GetAddressListEntryUsingGETRequest(id, authorization).SendAsync<ClientAddressListEntry>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /person/addresslist/{id}
        /// </summary>
        private ApiRequest GetAddressListEntryUsingGETRequest(string id, string authorization)
        {
            return new ApiRequest(this, "GetAddressListEntryUsingGET", Method.GET, "/person/addresslist/{id}")
                .Require(id, "id")
                .PathParam("id", id)
                .HeaderParam("Authorization", authorization);
        }

        /// <summary>
        /// Gets the default entry of the own address list.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientAddressListEntry GetDefaultAddressListEntryUsingGET(string authorization = null)
        {
            return GetDefaultAddressListEntryUsingGETWithHttpInfo(authorization).Data;
        }

        /// <summary>
        /// Gets the default entry of the own address list. Returns the status code and headers with
        /// the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientAddressListEntry> GetDefaultAddressListEntryUsingGETWithHttpInfo(string authorization = null)
        {
            return GetDefaultAddressListEntryUsingGETRequest(authorization).Send<ClientAddressListEntry>();
        }

        /// <summary>
        /// Gets the default entry of the own address list.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientAddressListEntry> GetDefaultAddressListEntryUsingGETAsync(string authorization = null)
        {
            return (await GetDefaultAddressListEntryUsingGETAsyncWithHttpInfo(authorization).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets the default entry of the own address list. Returns the status code and headers with
        /// the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientAddressListEntry>> GetDefaultAddressListEntryUsingGETAsyncWithHttpInfo(string authorization = null)
        {
            return await GetDefaultAddressListEntryUsingGETRequest(authorization).SendAsync<ClientAddressListEntry>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /person/addresslist/default
        /// </summary>
        private ApiRequest GetDefaultAddressListEntryUsingGETRequest(string authorization)
        {
            return new ApiRequest(this, "GetDefaultAddressListEntryUsingGET", Method.GET, "/person/addresslist/default")
                .HeaderParam("Authorization", authorization);
        }
    }
}
