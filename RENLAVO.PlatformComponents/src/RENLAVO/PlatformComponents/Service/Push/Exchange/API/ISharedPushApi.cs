using System.Collections.Generic;
using System.Threading.Tasks;
using IO.Swagger.Client;
using RENLAVO.PlatformComponents.Service.Push.Exchange.Model;

namespace RENLAVO.PlatformComponents.Service.Push.Exchange.API
{
    /// <summary>
    /// Push messages: the device's registration and the user's push category settings.
    /// </summary>
    public interface ISharedPushApi : IApiAccessor
    {
        /// <summary>
        /// Registers this device's push token for the signed-in user. Returns the status code and
        /// headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        Task<ApiResponse<object>> RegisterEndpointPersonUsingPOSTAsyncWithHttpInfo(string platform, string token);

        /// <summary>
        /// Removes this device's push token from the person. Returns the status code and headers
        /// with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        Task<ApiResponse<object>> UnregisterEndpointUsingDELETEAsyncWithHttpInfo(string personId, string platform, string token);

        /// <summary>
        /// Gets the signed-in user's settings of the push categories. Returns the status code and
        /// headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        Task<ApiResponse<List<ClientPushCategoryUserSetting>>> GetPushCategoryUserSettingsUsingGETAsyncWithHttpInfo();

        /// <summary>
        /// Turns loud pushes of one category on or off; the answer also names the categories that
        /// changed with it. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        Task<ApiResponse<ClientPushCategoryUserSettingChangeResponse>> ChangePushCategoryUserSettingUsingPOSTAsyncWithHttpInfo(string categoryId, bool? loudPushEnabled);
    }
}
