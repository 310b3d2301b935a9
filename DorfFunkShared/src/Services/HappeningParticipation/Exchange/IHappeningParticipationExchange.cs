using RENLAVO.PlatformComponents.Service.Base.Exchange;
using IO.Swagger.Model;
using System.Threading.Tasks;

namespace DorfFunkShared.Services.HappeningParticipation.Exchange
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints from client.
    /// </summary>
    public interface IHappeningParticipationExchange
    {
        /// <summary>
        /// Needs a connection; there is no queued or offline form of this read.
        /// </summary>
        [SupportsOffline(false)]
        Task<ClientHappeningParticipantsPage> GetHappeningParticipantsPageAsync(string happeningId, int pageNumber, int pageSize);
    };
}
