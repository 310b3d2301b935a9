/*
 * Keeps the locally stored organization list in step with the remote exchange and tells listeners
 * when it changes. Data flows from the exchange, through the mapper into storage models, and into
 * storage; the resulting change set then goes to OnOrganizationsChanged. Reads come only from
 * storage and never contact the exchange. Login clears the store and then refreshes it, and logout
 * only clears it. Both refresh methods share one Locks instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.Base;
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Base.Util;
using DorfFunkShared.Services.Common;
using DorfFunkShared.Services.Organization.Exchange;
using DorfFunkShared.Services.Organization.Exchange.Model;
using DorfFunkShared.Services.Organization.Model;
using DorfFunkShared.Services.Organization.Storage;
using de.bravavex.vellania.dd.BaseComponents;

namespace DorfFunkShared.Services.Organization
{
    /// <summary>
    /// Gets Run, RunAsync, RunRefreshAsync, InvokeEventFailsafe and Logger from ServiceBase, and
    /// implements IOrganizationService on top of the storage and exchange it is given.
    /// </summary>
    public class OrganizationService : ServiceBase, IOrganizationService
    {
        /// <summary>
        /// A single Locks instance handed to RunRefreshAsync by both RefreshOrganizationAsync and
        /// RefreshOrganizationsAsync.
        /// </summary>
        private readonly Locks _organizationsRefreshLocks = new Locks();

        /// <summary>
        /// Only its exchange-to-storage direction is used here, in both refresh methods.
        /// </summary>
        private readonly IModelMapper<OrganizationModel, StoredOrganization, ClientOrganization> _organizationMapper;
        private readonly IOrganizationStorage _storage;
        private readonly IOrganizationExchange _exchange;
        private readonly IServiceContext _context;

        public OrganizationService(
            IOrganizationStorage storage,
            IOrganizationExchange exchange,
            IModelMapper<OrganizationModel, StoredOrganization, ClientOrganization> organizationMapper,
            IServiceContext context)
        {
            // All four dependencies are checked before any field is set or any event is
            // subscribed.
            Check.ArgumentIsNotNull(storage, nameof(storage));
            Check.ArgumentIsNotNull(exchange, nameof(exchange));
            Check.ArgumentIsNotNull(context, nameof(context));
            Check.ArgumentIsNotNull(organizationMapper, nameof(organizationMapper));

            _storage = storage;
            _exchange = exchange;
            _context = context;

            _organizationMapper = organizationMapper;

            // React to login and logout.
            AuthManager.Instance.LoggedIn += HandleUserLoggedIn;
            AuthManager.Instance.LoggedOut += HandleUserLoggedOut;
        }

        /// <summary>
        /// Detaches the two AuthManager handlers that the constructor attached.
        /// </summary>
        ~OrganizationService()
        {
            AuthManager.Instance.LoggedIn -= HandleUserLoggedIn;
            AuthManager.Instance.LoggedOut -= HandleUserLoggedOut;
        }

        /// <summary>
        /// Declared async void because it is an event handler, so the caller cannot await the
        /// clear.
        /// </summary>
        private async void HandleUserLoggedOut(object sender, EventArgs e)
        {
            await ClearOrganizationsAsync().ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// The refresh passes no tags, so it takes the ReplaceAllOrganizationsAsync path and the
        /// store ends up holding only the fresh full list.
        /// </summary>
        private async void HandleUserLoggedIn(object sender, EventArgs e)
        {
            // When the user logs in, we might have had another user here before, and the 
            // data often already sent by the content provider. So when the user logs in we delete all
            // previously stored content...
            await ClearOrganizationsAsync().ConfigureAwait(continueOnCapturedContext: false);

            // ... and then refresh it.
            await RefreshOrganizationsAsync().ConfigureAwait(continueOnCapturedContext: false);
        }

        public event EventHandler<OrganizationsChangedEventArgs> OnOrganizationsChanged;

        /// <summary>
        /// The change set returned by the delete goes to NotifyOrganizationsChanged, so listeners
        /// are told about the removals only when something was actually stored.
        /// </summary>
        public Task ClearOrganizationsAsync()
        {
            Logger.Info("Clear organizations");
            return RunAsync(
                async () => 
                {
                    ChangeSet<OrganizationModel> changeSet = await _storage.DeleteAllOrganizationsAsync()
                        .ConfigureAwait(false);
                    NotifyOrganizationsChanged(changeSet);
                },
                ActivityType.ModelAccess,
                nameof(ClearOrganizationsAsync));
        }

        /// <summary>
        /// Checks the id first, then reads from storage only; the second delegate yields null and
        /// is handed to RunAsync alongside the read.
        /// </summary>
        public Task<OrganizationModel> GetOrganizationAsync(string id)
        {
            Check.ArgumentIsValidId(id, nameof(id));
            Logger.Info($"Get organization {id}");
            return RunAsync(
                () => { return _storage.ReadOrganizationAsync(id); },
                () => { return null; },
                ActivityType.ModelLoad,
                nameof(GetOrganizationAsync));
        }

        /// <summary>
        /// Synchronous twin of GetOrganizationAsync, with the same id check and the same
        /// null-returning second delegate passed to Run.
        /// </summary>
        public OrganizationModel GetOrganization(string id)
        {
            Check.ArgumentIsValidId(id, nameof(id));
            Logger.Info($"Get organization {id}");
            return Run(
                () => { return _storage.ReadOrganization(id); },
                () => { return null; },
                ActivityType.ModelLoad,
                nameof(GetOrganization));
        }

        /// <summary>
        /// Unlike the other members, this is not wrapped in RunAsync; it catches errors itself.
        /// </summary>
        public async Task<IList<OrganizationModel>> GetOrganizationsAsync(List<ClientOrganization.OrganizationTagsEnum> tags = null)
        {
            Logger.Info($"Get organizations");

            try
            {
                var organizations = await _storage.ReadOrganizationsAsync().ConfigureAwait(false);
                
                // A null tag list and an empty tag list both mean "no filter".
                if (tags == null || !tags.Any())
                {
                    return organizations;
                }
                else
                {
                    // An organization is kept if it shares at least one tag with the filter; for
                    // example tags [A, B] against filter [B, C] intersect in {B} and are kept.
                    // Organizations whose Tags is null are always dropped.
                    return organizations.Where(o => o.Tags != null && o.Tags.Intersect(tags).Any()).ToList();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
                return new List<OrganizationModel>();
            }
        }

        /// <summary>
        /// Fetches one organization from the exchange, maps it, then upserts it, so organizations
        /// that were not fetched stay untouched.
        /// </summary>
        public Task RefreshOrganizationAsync(string id)
        {
            Logger.Info("Refresh organization " + id);
            return RunRefreshAsync(
                // data retrieval
                async () =>
                {
                    ClientOrganization clientOrganization = await _exchange.GetOrganizationAsync(id).ConfigureAwait(false);
                    // Convert from exchange to storage.
                    StoredOrganization storedOrganization = _organizationMapper.ToStorageModel(clientOrganization);
                    // Save.
                    ChangeSet<OrganizationModel> changeSet =
                        await _storage.CreateOrUpdateOrganizationAsync(storedOrganization).ConfigureAwait(false);
                    // Notify.
                    NotifyOrganizationsChanged(changeSet);
                },
                _organizationsRefreshLocks,
                "",
                nameof(RefreshOrganizationAsync));
        }

        public Task RefreshOrganizationsAsync(List<ClientOrganization.OrganizationTagsEnum> tags = null)
        {
            Logger.Info($"Refresh organizations");
            return RunRefreshAsync(
                // data retrieval
                async () =>
                {
                    IEnumerable<ClientOrganization> clientOrganizations = await _exchange.GetOrganizationsAsync(tags).ConfigureAwait(false);
                    // Convert from exchange to storage.
                    IEnumerable<StoredOrganization> storedOrganizations =
                        _organizationMapper.ToStorageModelEnumerable(clientOrganizations);
                    // Save.
                    ChangeSet<OrganizationModel> changeSet;
                    // Without tags the exchange returns the full list, which replaces the store.
                    // With tags only a subset is fetched, so it is merged with create-or-update
                    // instead.
                    if (tags == null || !tags.Any())
                    {
                        changeSet =
                            await _storage.ReplaceAllOrganizationsAsync(storedOrganizations).ConfigureAwait(false);
                    }
                    else
                    {
                        changeSet =
                            await _storage.CreateOrUpdateOrganizationsAsync(storedOrganizations).ConfigureAwait(false);
                    }
                    // Notify.
                    NotifyOrganizationsChanged(changeSet);
                },
                _organizationsRefreshLocks,
                "",
                nameof(RefreshOrganizationsAsync));
        }

        /// <summary>
        /// All writes in this class report their changes through this one method.
        /// </summary>
        private void NotifyOrganizationsChanged(ChangeSet<OrganizationModel> changeSet)
        {
            // An empty change set raises no event; the event args are only built inside the
            // factory lambda when the event is raised.
            if (!changeSet.IsEmpty)
            {
                Logger.Debug($"Organizations have changed ({changeSet})");
                InvokeEventFailsafe(OnOrganizationsChanged, () => new OrganizationsChangedEventArgs(changeSet));
            }
            else
            {
                Logger.Info($"Organizations haven't changed");
            }
        }
    }
}
