using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using Newtonsoft.Json;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace de.bravavex.vellania.dd.SharedComponents.LieferBar
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ISharedappApi : IApiAccessor
    {
        /// <summary>
        /// Returns a list of all Communities allowed in this App Variant.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier">app variant identifier</param>
        /// <param name="authorization"> (optional)</param>
        /// <returns>List&lt;Community&gt;</returns>
        List<Community> GetAllCommunitiesForAppVariantUsingGET(string appVariantIdentifier, string authorization = null);

        /// <summary>
        /// Returns a list of all Communities allowed in this App Variant.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier">app variant identifier</param>
        /// <param name="authorization"> (optional)</param>
        /// <returns>ApiResponse of List&lt;Community&gt;</returns>
        ApiResponse<List<Community>> GetAllCommunitiesForAppVariantUsingGETWithHttpInfo(string appVariantIdentifier, string authorization = null);
        /// <summary>
        /// Returns a list of all Communities that a shared ad is available in.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier">app variant identifier</param>
        /// <param name="authorization"> (optional)</param>
        /// <returns>List&lt;Community&gt;</returns>
        List<Community> GetAllSelectedForAppVariantUsingGET(string appVariantIdentifier, string authorization = null);

        /// <summary>
        /// Returns a list of all Communities that a shared ad is available in.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier">app variant identifier</param>
        /// <param name="authorization"> (optional)</param>
        /// <returns>ApiResponse of List&lt;Community&gt;</returns>
        ApiResponse<List<Community>> GetAllSelectedForAppVariantUsingGETWithHttpInfo(string appVariantIdentifier, string authorization = null);
        /// <summary>
        /// Returns a list of all Communities allowed in this App Variant.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier">app variant identifier</param>
        /// <param name="authorization"> (optional)</param>
        /// <returns>Task of List&lt;Community&gt;</returns>
        System.Threading.Tasks.Task<List<Community>> GetAllCommunitiesForAppVariantUsingGETAsync(string appVariantIdentifier, string authorization = null);

        /// <summary>
        /// Returns a list of all Communities allowed in this App Variant.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier">app variant identifier</param>
        /// <param name="authorization"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;Community&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<Community>>> GetAllCommunitiesForAppVariantUsingGETAsyncWithHttpInfo(string appVariantIdentifier, string authorization = null);
        /// <summary>
        /// Returns a list of all Communities that a shared ad is available in.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier">app variant identifier</param>
        /// <param name="authorization"> (optional)</param>
        /// <returns>Task of List&lt;Community&gt;</returns>
        System.Threading.Tasks.Task<List<Community>> GetAllSelectedForAppVariantUsingGETAsync(string appVariantIdentifier, string authorization = null);

        /// <summary>
        /// Returns a list of all Communities that a shared ad is available in.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier">app variant identifier</param>
        /// <param name="authorization"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;Community&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<Community>>> GetAllSelectedForAppVariantUsingGETAsyncWithHttpInfo(string appVariantIdentifier, string authorization = null);
    }
}
