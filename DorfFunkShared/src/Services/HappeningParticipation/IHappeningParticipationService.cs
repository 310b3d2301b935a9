/*
 * Service for happening participants, kept as numbered pages. Refresh returns a bare Task while
 * Fetch returns the page model, and both take a count that defaults to 20. The Get methods read
 * pages either by happening id alone or by happening id and page number.
 */
using System.Collections.Generic;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Services.HappeningParticipation.Model;
using IO.Swagger.Model;
using JetBrains.Annotations;
using System;
using System.Threading.Tasks;

namespace DorfFunkShared.Services.HappeningParticipation
{
    /// <summary>
    /// Unlike IGroupService, this interface does not extend IService.
    /// </summary>
    public interface IHappeningParticipationService
    {
        /// <summary>
        /// Occurs when a page of participants in a specific happening has changed.
        /// </summary>
        [PublicAPI]
        event EventHandler<HappeningParticipantsPageUpdatedEventArgs> OnParticipantsUpdated;

        Task RefreshHappeningParticipantsPageAsync(string happeningId, int pageNumber, int count = 20);

        Task<HappeningParticipantsPageModel> FetchHappeningParticipantsPageAsync(string happeningId, int pageNumber, int count = 20);

        Task<IList<HappeningParticipantsPageModel>> GetHappeningParticipantsPagesAsync(string happeningId);

        Task<HappeningParticipantsPageModel> GetHappeningParticipantsPageAsync(string happeningId, int pageNumber);

        Task DeleteAllHappeningParticipantsPagesAsync();
    }
}
