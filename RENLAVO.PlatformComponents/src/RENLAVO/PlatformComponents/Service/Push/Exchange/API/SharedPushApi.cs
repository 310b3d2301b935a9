using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using RENLAVO.PlatformComponents.Service.Push.Exchange.Model;

namespace RENLAVO.PlatformComponents.Service.Push.Exchange.API
{
    /// <summary>
    /// Push messages: the device's registration and the user's push category settings.
    /// </summary>
    public class SharedPushApi : ISharedPushApi, IApiAccessor
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public SharedPushApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public SharedPushApi(SharedConfiguration configuration = null)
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
        /// Registers this device's push token for the signed-in user. Returns the status code and
        /// headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<object>> RegisterEndpointPersonUsingPOSTAsyncWithHttpInfo(string platform, string token)
        {
            return await RegisterEndpointPersonUsingPOSTRequest(platform, token).SendAsync<object>(false).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /push/endpoint
        /// </summary>
        private ApiRequest RegisterEndpointPersonUsingPOSTRequest(string platform, string token)
        {
            return new ApiRequest(this, "RegisterEndpointPersonUsingPOST", Method.POST, "/push/endpoint")
                .Require(platform, "platform")
                .Require(token, "token")
                .QueryParam("platform", platform)
                .QueryParam("token", token);
        }

        /// <summary>
        /// Removes this device's push token from the person. Returns the status code and headers
        /// with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<object>> UnregisterEndpointUsingDELETEAsyncWithHttpInfo(string personId, string platform, string token)
        {
            return await UnregisterEndpointUsingDELETERequest(personId, platform, token).SendAsync<object>(false).ConfigureAwait(false);
        }

        /// <summary>
        /// DELETE /push/endpoint
        /// </summary>
        private ApiRequest UnregisterEndpointUsingDELETERequest(string personId, string platform, string token)
        {
            return new ApiRequest(this, "UnregisterEndpointUsingDELETE", Method.DELETE, "/push/endpoint")
                .Require(personId, "personId")
                .Require(platform, "platform")
                .Require(token, "token")
                .QueryParam("personId", personId)
                .QueryParam("platform", platform)
                .QueryParam("token", token);
        }

        /// <summary>
        /// Gets the signed-in user's settings of the push categories. Returns the status code and
        /// headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<ClientPushCategoryUserSetting>>> GetPushCategoryUserSettingsUsingGETAsyncWithHttpInfo()
        {
            return await GetPushCategoryUserSettingsUsingGETRequest().SendAsync<List<ClientPushCategoryUserSetting>>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /push/categorySettings
        /// </summary>
        private ApiRequest GetPushCategoryUserSettingsUsingGETRequest()
        {
            return new ApiRequest(this, "GetPushCategoryUserSettingsUsingGET", Method.GET, "/push/categorySettings");
        }

        /// <summary>
        /// Turns loud pushes of one category on or off; the answer also names the categories that
        /// changed with it. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientPushCategoryUserSettingChangeResponse>> ChangePushCategoryUserSettingUsingPOSTAsyncWithHttpInfo(string categoryId, bool? loudPushEnabled)
        {
            return await ChangePushCategoryUserSettingUsingPOSTRequest(categoryId, loudPushEnabled).SendAsync<ClientPushCategoryUserSettingChangeResponse>().ConfigureAwait(false);
        }

        /// <summary>
        /// POST /push/categorySettings/{categoryId}
        /// </summary>
        private ApiRequest ChangePushCategoryUserSettingUsingPOSTRequest(string categoryId, bool? loudPushEnabled)
        {
            return new ApiRequest(this, "ChangePushCategoryUserSettingUsingPOST", Method.POST, "/push/categorySettings/{categoryId}")
                .Require(categoryId, "categoryId")
                .Require(loudPushEnabled, "loudPushEnabled")
                .PathParam("categoryId", categoryId)
                .QueryParam("loudPushEnabled", loudPushEnabled);
        }
    }
}
