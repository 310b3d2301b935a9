using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Achievements of the own person.
    /// </summary>
    public class ScoreachievementApi : IScoreachievementApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public ScoreachievementApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public ScoreachievementApi(SharedConfiguration configuration = null)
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
        /// Gets all achievements, available and achieved, with their levels.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public List<ClientAchievement> GetAvailableAndAchievedAchievementsUsingGET7()
        {
            return GetAvailableAndAchievedAchievementsUsingGET7WithHttpInfo().Data;
        }

        /// <summary>
        /// Gets all achievements, available and achieved, with their levels. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<List<ClientAchievement>> GetAvailableAndAchievedAchievementsUsingGET7WithHttpInfo()
        {
            return GetAvailableAndAchievedAchievementsUsingGET7Request().Send<List<ClientAchievement>>();
        }

        /// <summary>
        /// Gets all achievements, available and achieved, with their levels.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<List<ClientAchievement>> GetAvailableAndAchievedAchievementsUsingGET7Async()
        {
            return (await GetAvailableAndAchievedAchievementsUsingGET7AsyncWithHttpInfo().ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets all achievements, available and achieved, with their levels. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<ClientAchievement>>> GetAvailableAndAchievedAchievementsUsingGET7AsyncWithHttpInfo()
        {
            return await GetAvailableAndAchievedAchievementsUsingGET7Request().SendAsync<List<ClientAchievement>>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /score/achievement
        /// </summary>
        private ApiRequest GetAvailableAndAchievedAchievementsUsingGET7Request()
        {
            return new ApiRequest(this, "GetAvailableAndAchievedAchievementsUsingGET7", Method.GET, "/score/achievement");
        }
    }
}
