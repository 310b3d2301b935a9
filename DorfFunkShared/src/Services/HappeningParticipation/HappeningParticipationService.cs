using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Service.Base;
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Base.Util;
using RENLAVO.PlatformComponents.Authentication;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Services.HappeningParticipation.Exchange;
using DorfFunkShared.Services.HappeningParticipation.Model;
using DorfFunkShared.Services.HappeningParticipation.Storage;
using IO.Swagger.Model;

namespace DorfFunkShared.Services.HappeningParticipation
{
    /// <summary>
    /// This service provides all necessary functionality to manage happening participants pages for multiple happenings.
    /// </summary>
    public class HappeningParticipationService : ServiceBase, IHappeningParticipationService
    {
        private readonly IHappeningParticipationStorage _storage;
        private readonly IHappeningParticipationExchange _exchange;
        private readonly IModelMapper<HappeningParticipantsPageModel, StoredHappeningParticipantsPage, ClientHappeningParticipantsPage>
            _happeningParticipantsPageMapper;

        /// <summary>
        /// Keyed by happening id, not by page, so while one page of a happening is being fetched
        /// every other fetch for that happening is skipped.
        /// </summary>
        private readonly Locks _refreshLocks = new Locks();

        /// <param name="storage">The application storage.</param>
        /// <param name="exchange">Exchange service for participant management with backend.</param>
        /// <param name="happeningParticipantsPageMapper">mapper for HappeningParticipantsPage</param>
        public HappeningParticipationService(IHappeningParticipationStorage storage,
            IHappeningParticipationExchange exchange,
           IModelMapper<HappeningParticipantsPageModel, StoredHappeningParticipantsPage, ClientHappeningParticipantsPage>
                happeningParticipantsPageMapper)
        {
            Check.ArgumentIsNotNull(storage, nameof(storage));
            Check.ArgumentIsNotNull(exchange, nameof(exchange));
            Check.ArgumentIsNotNull(happeningParticipantsPageMapper, nameof(happeningParticipantsPageMapper));

            _storage = storage;
            _exchange = exchange;
            _happeningParticipantsPageMapper = happeningParticipantsPageMapper;
            // The handler stays subscribed to the singleton for the lifetime of the process, which
            // keeps this service reachable from AuthManager.
            AuthManager.Instance.LoggedOut += HandleUserLoggedOut;
        }

        /// <summary>
        /// Async void because it is an event handler; an exception escaping the awaited delete
        /// cannot be observed by the caller that raised LoggedOut.
        /// </summary>
        private async void HandleUserLoggedOut(object sender, EventArgs e)
        {
            await DeleteAllHappeningParticipantsPagesAsync().ConfigureAwait(false);
        }

        /// <inheritdoc />
        public event EventHandler<HappeningParticipantsPageUpdatedEventArgs> OnParticipantsUpdated;

        /// <inheritdoc />
        public Task RefreshHappeningParticipantsPageAsync(string happeningId, int pageNumber, int count = 20)
        {
            // A refresh is a fetch whose returned page is discarded; callers learn of the new data
            // through OnParticipantsUpdated.
            return FetchHappeningParticipantsPageAsync(happeningId, pageNumber, count);
        }

        /// <inheritdoc />
        public Task<HappeningParticipantsPageModel> FetchHappeningParticipantsPageAsync(string happeningId,
            int pageNumber, int count = 20)
        {
            // Check params.
            Check.ArgumentIsNotNullAndNotEmpty(happeningId, nameof(happeningId));
            // Count must be at least 1 and page numbers start at 0, so the first page is
            // pageNumber 0.
            Check.ArgumentIsGreaterZero(count, nameof(count));
            Check.ArgumentIsNonNegative(pageNumber, nameof(pageNumber));

            // Log
            Logger.Info("Fetch HappeningParticipantsPage");

            // The second delegate supplies the result used when the body fails, so a failed fetch
            // completes with null instead of faulting.
            return RunAsync(async () =>
            {
                // Try to lock this request. There should only one thread (expired) requesting the data.
                // If the refresh lock is already set for this request we exit here.
                if (!_refreshLocks.Lock(happeningId))
                {
                    Logger.Info($"There is a lock for '{happeningId}'. FetchHappeningParticipantsPageAsync action is skipped");
                    // Callers must handle null here: a skipped fetch neither stores anything nor
                    // raises OnParticipantsUpdated.
                    return null;
                }
                try
                {
                    // Go to exchange.
                    var remotePage = await _exchange.GetHappeningParticipantsPageAsync(happeningId, pageNumber, count).ConfigureAwait(false);
                    // Map to storage model.
                    var newStoredPage = _happeningParticipantsPageMapper.ToStorageModel(remotePage);

                    // If multiple pages are fetched and the first page is cached before,
                    // delete cached pages, to prevent inconsistent data in storage
                    if (pageNumber == 0 && remotePage != null)
                    {
                        // Only a fresh first page clears the happening's cache, so pages 1..n from
                        // an older listing cannot sit beside a new page 0. With a null remote page
                        // the existing cache is kept.
                        await _storage.DeleteHappeningParticipantsPagesAsync(happeningId).ConfigureAwait(false);
                    }

                    // Store page.
                    var refreshedPage =
                        await _storage.CreateOrUpdateHappeningParticipantsPageAsync(newStoredPage).ConfigureAwait(false);
                    // Inform all interested parties,
                    // as the new page has been stored only holders of a 'HappeningParticipantsPageModel' 
                    // have to do a manual refresh.
                    InvokeEventFailsafe(OnParticipantsUpdated,
                        () => new HappeningParticipantsPageUpdatedEventArgs { UpdatedPage = refreshedPage });
                    // This is the copy read back from storage after the write, not the mapped
                    // remote page.
                    return refreshedPage;
                }
                finally
                {
                    // Finally release lock for the happening. Now another thread is able to requests data for this happening.
                    _refreshLocks.Unlock(happeningId);
                }
            }, () => null, ActivityType.Fetch, nameof(FetchHappeningParticipantsPageAsync));
        }

        /// <inheritdoc />
        public Task<IList<HappeningParticipantsPageModel>> GetHappeningParticipantsPagesAsync(string happeningId)
        {
            // Check params.
            Check.ArgumentIsNotNullAndNotEmpty(happeningId, nameof(happeningId));

            // Log
            Logger.Info("Get HappeningParticipantsPages");

            // Reads only the local cache and never contacts the backend; an empty list means
            // nothing has been fetched yet for this happening.
            return RunAsync(() => _storage.ReadHappeningParticipantsPagesAsync(happeningId),
                () => null, ActivityType.Read, nameof(GetHappeningParticipantsPagesAsync));
        }

        /// <inheritdoc />
        public Task<HappeningParticipantsPageModel> GetHappeningParticipantsPageAsync(string happeningId, int pageNumber)
        {
            // Check params.
            Check.ArgumentIsNotNullAndNotEmpty(happeningId, nameof(happeningId));
            Check.ArgumentIsNonNegative(pageNumber, nameof(pageNumber));

            // Log.
            Logger.Info("Get HappeningParticipantsPage");

            return RunAsync(() => _storage.ReadHappeningParticipantsPageAsync(happeningId, pageNumber),
                () => null, ActivityType.Read, nameof(GetHappeningParticipantsPageAsync));
        }

        /// <inheritdoc />
        public Task DeleteAllHappeningParticipantsPagesAsync()
        {
            // Log
            Logger.Info("Delete All HappeningParticipantsPages");

            // Also runs on logout, removing cached pages of every happening, not just one.
            return RunAsync(() => _storage.DeleteAllHappeningParticipantsPagesAsync(),
                ActivityType.Delete, nameof(DeleteAllHappeningParticipantsPagesAsync));
        }
    }
}
