/*
 * Persists happening participant pages through a Realm repository built in the constructor from
 * the given mapper, and returns mapped service models. Reads pick pages by happening id, by
 * happening id plus page number, or by primary key. Deletes remove one happening's pages or every
 * page. Create-or-update writes a stored page, then reads it back by its id, so the caller gets
 * what the repository now holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Base.Storage;
using RENLAVO.PlatformComponents.Service.Person.Storage.Model;
using DorfFunkShared.Services.HappeningParticipation.Model;

namespace DorfFunkShared.Services.HappeningParticipation.Storage
{
    /// <inheritdoc />
    public class HappeningParticipationStorage : IHappeningParticipationStorage
    {
        /// <summary>
        /// Created in the constructor rather than injected, so the repository type, with its page
        /// comparer and its participant cleanup on removal, is fixed by this class.
        /// </summary>
        private readonly IRepository<StoredHappeningParticipantsPage, HappeningParticipantsPageModel>
            _happeningParticipantsPageRepository;

        /// <param name="happeningParticipantsPageMapper">Mapper for getting the specific page models out of the <see cref="StoredHappeningParticipantsPage"/>.</param>
        public HappeningParticipationStorage(IStorageToServiceMapper<HappeningParticipantsPageModel, StoredHappeningParticipantsPage> happeningParticipantsPageMapper)
        {
            // Create repositories.
            _happeningParticipantsPageRepository = new HappeningParticipationPageRealmRepository(happeningParticipantsPageMapper);
        }

        /// <inheritdoc />
        public Task<IList<HappeningParticipantsPageModel>> ReadHappeningParticipantsPagesAsync(string happeningId)
        {
            return _happeningParticipantsPageRepository.ReadObjectsAsync(ReadHappeningParticipantsPagesQueryAction(happeningId));
        }

        private static Func<IQueryable<StoredHappeningParticipantsPage>, IEnumerable<StoredHappeningParticipantsPage>>
            ReadHappeningParticipantsPagesQueryAction(string happeningId)
        {
            // ToList materializes every stored page before the Where, so the happening id filter
            // runs in memory rather than as part of the Realm query.
            return happeningParticipantsPageQueryable => happeningParticipantsPageQueryable
                .ToList()
                .Where(page => page.HappeningId == happeningId);
        }

        /// <inheritdoc />
        public Task<HappeningParticipantsPageModel> ReadHappeningParticipantsPageAsync(string id)
        {
            return _happeningParticipantsPageRepository.ReadObjectByPrimaryKeyAsync(id);
        }

        /// <inheritdoc />
        public async Task<HappeningParticipantsPageModel> ReadHappeningParticipantsPageAsync(string happeningId, int pageNumber)
        {
            // Yields null when no stored page matches both the happening id and the page number,
            // for example page 3 of a happening that only has pages 0 to 2 cached.
            return (await _happeningParticipantsPageRepository.ReadObjectsAsync(ReadHappeningParticipantsPageQueryAction(happeningId, pageNumber)).ConfigureAwait(true)).FirstOrDefault();
        }

        private static Func<IQueryable<StoredHappeningParticipantsPage>, IEnumerable<StoredHappeningParticipantsPage>>
            ReadHappeningParticipantsPageQueryAction(string happeningId, int pageNumber)
        {
            // Like the query above, this loads all pages first and then filters by both fields in
            // memory.
            return page => page
                .ToList()
                .Where(happeningParticipantsPage => happeningParticipantsPage.HappeningId == happeningId && happeningParticipantsPage.PageNumber == pageNumber);
        }

        /// <inheritdoc />
        public Task DeleteHappeningParticipantsPagesAsync(string happeningId)
        {
            // The service calls this before storing a freshly fetched page 0, so older pages of
            // that happening do not mix with new data.
            return _happeningParticipantsPageRepository.DeleteObjectsAsync(page => page.HappeningId == happeningId);
        }

        /// <inheritdoc />
        public Task DeleteAllHappeningParticipantsPagesAsync()
        {
            // Reached from the service's logout handler.
            return _happeningParticipantsPageRepository.DeleteObjectsAsync(null);
        }

        /// <inheritdoc />
        public async Task<HappeningParticipantsPageModel> CreateOrUpdateHappeningParticipantsPageAsync(StoredHappeningParticipantsPage page)
        {
            // The id is taken before the write and then used to read the page back by primary key,
            // so the returned model is the mapped stored object rather than the argument.
            var pageId = page.Id;
            await _happeningParticipantsPageRepository.CreateOrUpdateObjectAsync(page).ConfigureAwait(false);
            return (await ReadHappeningParticipantsPageAsync(pageId).ConfigureAwait(false));
        }
    }
}
