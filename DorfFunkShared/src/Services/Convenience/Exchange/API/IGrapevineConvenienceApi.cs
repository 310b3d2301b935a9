using System.Collections.Generic;
using System.Threading.Tasks;
using IO.Swagger.Client;

namespace DorfFunkShared.Services.Convenience.Exchange.API
{
    /// <summary>
    /// An exchange that allows to receive convenience information from the Grapevine backend.
    /// </summary>
    public interface IGrapevineConvenienceApi : IApiAccessor
    {
        #region Synchronous Operations

        /// <summary>
        /// Get all available convenience entities
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>List&lt;Convenience&gt;</returns>
        List<Model.ClientConvenience> GetAllAvailableConveniencesUsingGET();

        /// <summary>
        /// Get all available convenience entities
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of List&lt;Convenience&gt;</returns>
        ApiResponse<List<Model.ClientConvenience>> GetAllAvailableConveniencesUsingGETWithHttpInfo();

        /// <summary>
        /// Get a convenience entities by id
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="convenienceId"></param>
        /// <returns>Convenience</returns>
        Model.ClientConvenience GetConvenienceByIdUsingGET(string convenienceId);

        /// <summary>
        /// Get a convenience entities by id
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="convenienceId"></param>
        /// <returns>ApiResponse of Convenience</returns>
        ApiResponse<Model.ClientConvenience> GetConvenienceByIdUsingGETWithHttpInfo(string convenienceId);

        #endregion Synchronous Operations

        #region Asynchronous Operations

        /// <summary>
        /// Get all available convenience entities
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;Convenience&gt;</returns>
        Task<List<Model.ClientConvenience>> GetAllAvailableConveniencesUsingGETAsync();

        /// <summary>
        /// Get all available convenience entities
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (List&lt;Convenience&gt;)</returns>
        Task<ApiResponse<List<Model.ClientConvenience>>> GetAllAvailableConveniencesUsingGETAsyncWithHttpInfo();

        /// <summary>
        /// Get a convenience entities by id
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="convenienceId"></param>
        /// <returns>Task of Convenience</returns>
        Task<Model.ClientConvenience> GetConvenienceByIdUsingGETAsync(string convenienceId);

        /// <summary>
        /// Get a convenience entities by id
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="convenienceId"></param>
        /// <returns>Task of ApiResponse (Convenience)</returns>
        Task<ApiResponse<Model.ClientConvenience>> GetConvenienceByIdUsingGETAsyncWithHttpInfo(string convenienceId);

        #endregion Asynchronous Operations
    }
}
