using IO.Swagger.Client;
using IO.Swagger.Model;
using System.Threading.Tasks;

namespace DorfFunkShared.Services.HappeningParticipation.Exchange
{
    /// <summary>
    /// Generated accessor for the happening participants endpoint.
    /// </summary>
    public interface IGrapevineHappeningApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Get all participant ids of a happening 
        /// </summary>
        /// <remarks>
        /// Returns a list of participants of a given happening
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="happeningId">The id of the happening to retrieve the participants for</param>
        /// <param name="count">How many happenings should we retrieve per page (optional)</param>
        /// <param name="page">Which page should we retrieve with the number of happenings specified in the count parameter (optional)</param>
        /// <returns>ClientHappeningParticipantsPage</returns>
        ClientHappeningParticipantsPage GetAllParticipantsByIdUsingGET(string happeningId, int? count = null, int? page = null);

        /// <summary>
        /// Get all participant ids of a happening 
        /// </summary>
        /// <remarks>
        /// Returns a list of participants of a given happening
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="happeningId">The id of the happening to retrieve the participants for</param>
        /// <param name="count">How many happenings should we retrieve per page (optional)</param>
        /// <param name="page">Which page should we retrieve with the number of happenings specified in the count parameter (optional)</param>
        /// <returns>ApiResponse of ClientHappeningParticipantsPage</returns>
        ApiResponse<ClientHappeningParticipantsPage> GetAllParticipantsByIdUsingGETWithHttpInfo(string happeningId, int? count = null, int? page = null);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Get all participant ids of a happening 
        /// </summary>
        /// <remarks>
        /// Returns a list of participants of a given happening
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="happeningId">The id of the happening to retrieve the participants for</param>
        /// <param name="count">How many happenings should we retrieve per page (optional)</param>
        /// <param name="page">Which page should we retrieve with the number of happenings specified in the count parameter (optional)</param>
        /// <returns>Task of ClientHappeningParticipantsPage</returns>
        Task<ClientHappeningParticipantsPage> GetAllParticipantsByIdUsingGETAsync(string happeningId, int? count = null, int? page = null);

        /// <summary>
        /// Get all participant ids of a happening 
        /// </summary>
        /// <remarks>
        /// Returns a list of participants of a given happening
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="happeningId">The id of the happening to retrieve the participants for</param>
        /// <param name="count">How many happenings should we retrieve per page (optional)</param>
        /// <param name="page">Which page should we retrieve with the number of happenings specified in the count parameter (optional)</param>
        /// <returns>Task of ApiResponse (ClientHappeningParticipantsPage)</returns>
        Task<ApiResponse<ClientHappeningParticipantsPage>> GetAllParticipantsByIdUsingGETAsyncWithHttpInfo(string happeningId, int? count = null, int? page = null);
        #endregion Asynchronous Operations
    }
}
