/*
 * Keeps the locally stored conveniences in step with the remote exchange and tells listeners when
 * the stored set changes. The write paths fetch client models from the exchange and map them to
 * storage models with the injected mapper. They write those models through the storage and pass
 * the returned change set to NotifyConveniencesChanged, which raises OnConveniencesChanged only
 * for a non-empty set. Reads go straight to storage. A login reported by the AuthManager singleton
 * starts a full refresh, and a logout clears the store.
 */
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.Base;
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Base.Util;
using DorfFunkShared.Services.Common;
using DorfFunkShared.Services.Convenience.Exchange;
using DorfFunkShared.Services.Convenience.Exchange.Model;
using DorfFunkShared.Services.Convenience.Model;
using DorfFunkShared.Services.Convenience.Storage;
using DorfFunkShared.Services.Convenience.Storage.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DorfFunkShared.Services.Convenience
{
    public class ConvenienceService : ServiceBase, IConvenienceService
    {
        /// <summary>
        /// Shared by the three write paths that go through RunRefreshAsync (full refresh, persist
        /// and single refresh), so each of them hands the same lock object to the base class.
        /// </summary>
        private readonly Locks _conveniencesRefreshLocks = new Locks();

        /// <summary>
        /// Converts between the service model, the stored Realm model and the exchange model; this
        /// class only uses the direction from client model to storage model.
        /// </summary>
        private readonly IModelMapper<ConvenienceModel, StoredConvenience, ClientConvenience> _convenienceMapper;

        private readonly IConvenienceStorage _storage;
        private readonly IConvenienceExchange _exchange;
        private readonly IServiceContext _context;

        public ConvenienceService(
            IConvenienceStorage storage,
            IConvenienceExchange exchange,
            IModelMapper<ConvenienceModel, StoredConvenience, ClientConvenience> convenienceMapper, IServiceContext context)
        {
            Check.ArgumentIsNotNull(storage, nameof(storage));
            Check.ArgumentIsNotNull(exchange, nameof(exchange));
            Check.ArgumentIsNotNull(context, nameof(context));
            Check.ArgumentIsNotNull(convenienceMapper, nameof(convenienceMapper));

            _storage = storage;
            _exchange = exchange;
            _context = context;

            _convenienceMapper = convenienceMapper;

            // Subscribes to the process-wide AuthManager events, so a login or logout anywhere in
            // the app runs the handlers below for this instance.
            AuthManager.Instance.LoggedIn += HandleUserLoggedIn;
            AuthManager.Instance.LoggedOut += HandleUserLoggedOut;
        }

        ~ConvenienceService()
        {
            AuthManager.Instance.LoggedIn -= HandleUserLoggedIn;
            AuthManager.Instance.LoggedOut -= HandleUserLoggedOut;
        }

        public event EventHandler<ConveniencesChangedEventArgs> OnConveniencesChanged;

        /// <summary>
        /// Logout empties the local store, and listeners are notified only if the deletion produced
        /// a non-empty change set.
        /// </summary>
        private async void HandleUserLoggedOut(object sender, EventArgs e)
        {
            await ClearConveniencesAsync().ConfigureAwait(false);
        }

        private async void HandleUserLoggedIn(object sender, EventArgs e)
        {
            await RefreshConveniencesAsync().ConfigureAwait(false);
        }

        public Task RefreshConveniencesAsync()
        {
            Logger.Info("Refresh conveniences");

            // Fetches the full list, maps it to storage models and replaces every stored
            // convenience with it; the change set the storage returns for that replacement is what
            // listeners receive.
            return RunRefreshAsync(async () =>
            {
                var clientConveniences = await _exchange.GetConveniencesAsync().ConfigureAwait(false);
                var conveniences = _convenienceMapper.ToStorageModelEnumerable(clientConveniences);
                var changeSet = await _storage.ReplaceAllConveniencesAsync(conveniences).ConfigureAwait(false);
                NotifyConveniencesChanged(changeSet);
            }, _conveniencesRefreshLocks);
        }

        /// <summary>
        /// Same replace-all and notify path as RefreshConveniencesAsync, but it uses conveniences
        /// the caller already holds instead of fetching them from the exchange.
        /// </summary>
        public Task PersistConveniencesAsync(IEnumerable<ClientConvenience> conveniences)
        {
            Logger.Info("Persist conveniences");

            return RunRefreshAsync(async () =>
            {
                var storageConveniences = _convenienceMapper.ToStorageModelEnumerable(conveniences);
                var changeSet = await _storage.ReplaceAllConveniencesAsync(storageConveniences).ConfigureAwait(false);
                NotifyConveniencesChanged(changeSet);
            }, _conveniencesRefreshLocks);
        }

        /// <summary>
        /// Updates a single convenience: it is fetched by id and then created or updated in
        /// storage, and the other stored entries are left alone.
        /// </summary>
        public Task RefreshConvenienceAsync(string id)
        {
            Logger.Info($"Refresh convenience {id}");

            return RunRefreshAsync(async () =>
            {
                var clientConvenience = await _exchange.GetConvenienceAsync(id).ConfigureAwait(false);
                var storedConvenience = _convenienceMapper.ToStorageModel(clientConvenience);
                var changeSet = await _storage.CreateOrUpdateConvenienceAsync(storedConvenience).ConfigureAwait(false);
                NotifyConveniencesChanged(changeSet);
            }, _conveniencesRefreshLocks);
        }

        public Task<IList<ConvenienceModel>> GetConveniencesAsync()
        {
            Logger.Info("Get conveniences");

            return RunAsync(() => _storage.ReadConveniencesAsync(), () => new List<ConvenienceModel>(),
                ActivityType.Unspecified);
        }

        public Task<ConvenienceModel> GetConvenienceAsync(string id)
        {
            Check.ArgumentIsValidId(id, nameof(id));
            Logger.Info($"Get convenience {id}");

            // The cast gives the lambda that returns null a type, because a bare null lambda could
            // not be matched to ConvenienceModel.
            return RunAsync(() => _storage.ReadConvenienceAsync(id), () => (ConvenienceModel) null,
                ActivityType.Unspecified);
        }

        public Task ClearConveniencesAsync()
        {
            Logger.Info("Clear conveniences");

            return RunAsync(async () =>
            {
                var changeSet = await _storage.DeleteAllConveniencesAsync().ConfigureAwait(false);
                NotifyConveniencesChanged(changeSet);
            }, ActivityType.Content);
        }

        private void NotifyConveniencesChanged(ChangeSet<ConvenienceModel> changeSet)
        {
            // An empty change set is only logged, and no event is raised for it.
            if (!changeSet.IsEmpty)
            {
                Logger.Debug($"Conveniences have changed ({changeSet})");
                InvokeEventFailsafe(OnConveniencesChanged, () => new ConveniencesChangedEventArgs(changeSet));
            }
            else
            {
                Logger.Info($"Conveniences haven't changed");
            }
        }
    }
}
