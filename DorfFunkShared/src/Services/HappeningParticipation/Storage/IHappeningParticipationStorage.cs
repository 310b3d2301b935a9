/*
 * Local store for happening participant pages. Pages are read by their own id, by happening id and
 * page number, or all at once for one happening; writes take a StoredHappeningParticipantsPage and
 * return the resulting model.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DorfFunkShared.Services.HappeningParticipation.Model;
using IO.Swagger.Model;

namespace DorfFunkShared.Services.HappeningParticipation.Storage
{
    public interface IHappeningParticipationStorage
    {
        Task<IList<HappeningParticipantsPageModel>> ReadHappeningParticipantsPagesAsync(string happeningId);

        Task<HappeningParticipantsPageModel> ReadHappeningParticipantsPageAsync(string id);

        Task <HappeningParticipantsPageModel> ReadHappeningParticipantsPageAsync(string happeningId, int pageNumber);

        Task DeleteHappeningParticipantsPagesAsync(string happeningId);

        Task DeleteAllHappeningParticipantsPagesAsync();

        Task<HappeningParticipantsPageModel> CreateOrUpdateHappeningParticipantsPageAsync(
                StoredHappeningParticipantsPage page);
    }
}
