using System.Threading.Tasks;
using System.Collections.Generic;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IScoreachievementApi : IApiAccessor
    {
        /// <summary>
        /// Gets the deeds
        /// </summary>
        /// <remarks>
        /// Gets the available clientachievements
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>List&lt;ClientAchievement&gt;</returns>
        List<ClientAchievement> GetAvailableAndAchievedAchievementsUsingGET7();

        /// <summary>
        /// Gets the deeds
        /// </summary>
        /// <remarks>
        /// Gets the available clientachievements
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of List&lt;ClientAchievement&gt;</returns>
        ApiResponse<List<ClientAchievement>> GetAvailableAndAchievedAchievementsUsingGET7WithHttpInfo();
        /// <summary>
        /// Gets the deeds
        /// </summary>
        /// <remarks>
        /// Gets the available clientachievements
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;ClientAchievement&gt;</returns>
        System.Threading.Tasks.Task<List<ClientAchievement>> GetAvailableAndAchievedAchievementsUsingGET7Async();

        /// <summary>
        /// Gets the deeds
        /// </summary>
        /// <remarks>
        /// Gets the available clientachievements
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (List&lt;ClientAchievement&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<ClientAchievement>>> GetAvailableAndAchievedAchievementsUsingGET7AsyncWithHttpInfo();
    }
}
