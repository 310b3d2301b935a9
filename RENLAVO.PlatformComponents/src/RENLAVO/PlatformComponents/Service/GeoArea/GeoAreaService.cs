/*
 * Keeps the app's geo areas in a local Realm database, keeps the user's home and selected area ids
 * in PlatformComponentsSettings, and talks to the remote geo area API. Fetch methods that end in a
 * persist step write the response through PersistGeoAreasAsync or PersistGeoAreaAsync. Both of
 * those rebuild the id-to-name cache that GetNameOfGeoArea reads from. The "NonPersisting",
 * exchange-model, search and children methods hand server data straight back without touching the
 * database, and some of them flatten the trees with FlattenAndAnnotateGeoAreaTree. Changes to the
 * home or selected areas go through ChangeHomeGeoArea and ChangeSelectedGeoAreas, which raise
 * HomeGeoAreaChanged and SelectedGeoAreasChanged only when the stored value actually differs.
 */
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.GeoArea.Exchange.Model;
using RENLAVO.PlatformComponents.Settings;
using de.bravavex.vellania.dd.BaseComponents;
using Realms;
using IO.Swagger.Api;
using IO.Swagger.Client;
using IO.Swagger.Model;
using RestSharp;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

// ReSharper disable InconsistentNaming
namespace RENLAVO.PlatformComponents.Service.GeoArea
{
    /// <summary>
    /// Service for managing geo areas
    /// 
    /// !!! IMPORTANT !!!
    /// ONLY list those member variables for cleanup in the logout function
    ///     that must be reset and are only set after login as they are retrieved from the remote API.
    /// !!! IMPORTANT !!!
    /// </summary>
    public class GeoAreaService : BaseService
    {

        /// <summary>
        /// Backing field for the singleton; Instance creates it on first access, and the private
        /// constructor means no other copy can be made.
        /// </summary>
        private static GeoAreaService _instance;

        // ReSharper restore InconsistentNaming
        public static GeoAreaService Instance => _instance ?? (_instance = new GeoAreaService());

        // delegate & events for getter to inform other instances of the changes

        public EventHandler HomeGeoAreaChanged;
        /// <summary>
        /// Raised by ChangeSelectedGeoAreas after the new id list has been saved to settings, so
        /// handlers that call GetSelectedGeoAreas already see the new selection.
        /// </summary>
        public EventHandler SelectedGeoAreasChanged;

        /// <summary>
        /// Raised only by FetchAvailableGeoAreasAsync, after the fetched areas have been written to
        /// the database.
        /// </summary>
        [Obsolete("Use ClientOnboardingStatus instead")]
        public EventHandler AvailableGeoAreasFetched;

        /// <summary>
        /// Maps geo area id to name for every stored area, root or not. It stays null until the
        /// first refresh, and it is rebuilt wholesale after each persist call rather than updated
        /// entry by entry.
        /// </summary>
        private Dictionary<string, string> geoAreaNameCache;

        /// <summary>
        /// Private so that Instance is the only way to get the service.
        /// </summary>
        private GeoAreaService()
        {
        }

        public ClientGeoArea GetHomeGeoArea()
        {
            // Resolves the id from settings against the local database, so it returns null both
            // when no home is set and when the home area was never stored.
            return PlatformComponentsSettings.HomeGeoAreaId != null ? GetGeoArea(PlatformComponentsSettings.HomeGeoAreaId) : null;
        }

        public ClientGeoArea GetGeoArea(string id)
        {
            // Looks the area up by primary key; a null id short-circuits to null before Realm is
            // queried.
            return id != null ? BaseDBInstance.RealmInstance.Find<ClientGeoArea>(id) : null;
        }

        public List<ClientGeoArea> GetSelectedGeoAreas()
        {
            // Returns null when no selection has ever been stored, but an empty list when a
            // selection exists and none of its ids are in the database. All stored areas are
            // loaded into memory first, and the id filter runs in memory.
            return PlatformComponentsSettings.SelectedGeoAreaIds != null
                ? BaseDBInstance.RealmInstance.All<ClientGeoArea>()
                    .ToList()
                    .Where(ga => ga.Id != null && PlatformComponentsSettings.SelectedGeoAreaIds.Contains(ga.Id))
                    .ToList()
                : null;
        }

        public List<ClientGeoArea> GetSelectedLeafGeoAreas()
        {
            // Same as GetSelectedGeoAreas but keeps only areas flagged IsLeaf. For example, if the
            // selection is [parent, leaf], the result is just [leaf].
            return PlatformComponentsSettings.SelectedGeoAreaIds != null
                ? BaseDBInstance.RealmInstance.All<ClientGeoArea>()
                    .ToList()
                    .Where(ga => ga.Id != null && ga.IsLeaf && PlatformComponentsSettings.SelectedGeoAreaIds.Contains(ga.Id))
                    .ToList()
                : null;
        }

        public List<ClientGeoArea> GetGeoAreas(bool onlyRoot = true)
        {
            using (PerformanceLogger.LogRegion("GetGeoAreas"))
            {
                // By default only areas flagged IsRoot are returned; passing false returns every
                // stored area. Both branches sort by Name.
                return onlyRoot
                    ? BaseDBInstance.RealmInstance.All<ClientGeoArea>()
                        .Where(ga => ga.IsRoot)
                        .OrderBy(a => a.Name)
                        .ToList()
                    : BaseDBInstance.RealmInstance.All<ClientGeoArea>().OrderBy(a => a.Name).ToList();
            }
        }

        [Obsolete("We do not store all geo areas anymore")]
        public ClientGeoArea GetFirstGeoAreaFromRootWithMoreThanOneChild()
        {
            // Walks down from the single stored root while a node has exactly one child. For
            // example, with Root → A and A having three children, the loop moves to A and stops,
            // returning A.
            var geoAreas = GetGeoAreas();
            // No stored root, or more than one, returns null; only a single root is walked down.
            if (geoAreas.Count != 1) {
                return null;
            }

            var current = geoAreas[0];

            // If the chain ends at a node with no children, that node is returned.
            while (current.ChildGeoAreasList.Count == 1) {
                current = current.ChildGeoAreasList[0];
            }

            return current;
        }

        public ClientGeoArea GetParentGeoArea(string geoAreaId)
        {
            if (geoAreaId == null)
            {
                return null;
            }

            // A stored root has no parent, so null is returned without scanning. An id that is not
            // stored at all still falls through to the scan below.
            if (GetGeoArea(geoAreaId)?.IsRoot ?? false)
            {
                return null;
            }

            // Linear scan over all stored areas. Returns the first one whose child list contains
            // the id, or null if none does.
            return BaseDBInstance.RealmInstance.All<ClientGeoArea>()
                .ToList()
                .FirstOrDefault(ga => ga.ChildGeoAreasList != null
                                      && ga.ChildGeoAreasList.Any(cga => cga.Id == geoAreaId));
        }

        [Obsolete("We do not store all geo areas anymore")]
        public List<ClientGeoArea> GetGeoAreaAncestors(string geoAreaId, int depthLimit = 5)
        {
            if (geoAreaId == null)
            {
                return null;
            }

            // Null is returned for a null id, an id that is not stored, or a root area. An empty
            // list comes back only when the first parent lookup already fails.
            var currentGeoArea = GetGeoArea(geoAreaId);
            if (currentGeoArea == null || currentGeoArea.IsRoot)
            {
                return null;
            }

            // Only areas that have children can be parents, so the parent search is narrowed to
            // those once, before the loop.
            var allWithChildren = BaseDBInstance.RealmInstance.All<ClientGeoArea>().ToList()
                .Where(ga => ga.ChildGeoAreasList != null && ga.ChildGeoAreasList.Count > 0)
                .ToList();

            var ancestors = new List<ClientGeoArea>();
            var i = 0;

            // Collects ancestors nearest first. For leaf L under P under root R, the first pass
            // adds P, the second adds R, and R being root ends the loop, giving [P, R]. depthLimit
            // caps the list length even when no root is reached.
            while (!currentGeoArea.IsRoot && i < depthLimit)
            {
                i++;
                // currentGeoArea is reassigned here, so the next pass searches for the parent of
                // the area just found.
                currentGeoArea = allWithChildren.FirstOrDefault(ga => ga.ChildGeoAreasList.Any(cga => cga.Id == currentGeoArea.Id));

                if (currentGeoArea == null)
                {
                    break;
                }

                ancestors.Add(currentGeoArea);
            }

            return ancestors;
        }

        internal async Task PersistGeoAreasAsync(List<ClientGeoArea> geoAreas, bool isTreeFromRoot = true, bool deleteExistingGeoAreas = false)
        {
            // Null or empty input is a no-op; neither the database nor the name cache is touched.
            if (geoAreas == null || geoAreas.Count <= 0) return;

            using (PerformanceLogger.LogRegion("GeoAreaService.PersistGeoAreasAsync")) {
                // realm allows only one write transaction at once
                // still, we don't want to block the GUI
                await BaseDBInstance.RealmInstance.WriteAsync(asyncRealm =>
                {
                    Logger.Trace($"[{nameof(GeoAreaService)}.PersistGeoAreas] deleting old GeoAreas");
                    // When set, every stored geo area is removed inside the same write before the
                    // new ones are added.
                    if (deleteExistingGeoAreas)
                    {
                        asyncRealm.RemoveAll<ClientGeoArea>();
                    }

                    // Lazy defers the home lookup, so it only runs if PrepareForRealm actually
                    // reads the value, and it runs at most once for the whole batch.
                    var home = new Lazy<ClientGeoArea>(GetHomeGeoArea);
                    Logger.Trace($"[{nameof(GeoAreaService)}.PersistGeoAreas] storing {geoAreas.Count} new GeoAreas");
                    foreach (var geoArea in geoAreas)
                    {
                        var gaPrep = geoArea.PrepareForRealm(home);
                        // Marks each top-level element of the list as a root. Their children are
                        // left as PrepareForRealm produced them.
                        if (isTreeFromRoot)
                        {
                            gaPrep.IsRoot = true;
                        }
                        // The true flag updates an existing object with the same primary key
                        // instead of failing on a duplicate.
                        asyncRealm.Add(gaPrep, true);
                    }
                }).ConfigureAwait(false);
                // Runs after the write has finished, so the rebuilt cache includes the areas just
                // added.
                RefreshGeoAreaNameCache();
            }
        }

        internal async Task PersistGeoAreaAsync(ClientGeoArea geoArea)
        {
            if (geoArea == null) {
                return;
            }

            // Stores a single area with the same preparation as the list version, but it never
            // sets IsRoot and never deletes existing areas.
            await BaseDBInstance.RealmInstance.WriteAsync(asyncRealm =>
            {
                Logger.Trace($"[{nameof(GeoAreaService)}.PersistGeoArea] persisting GeoArea {geoArea.Id}");
                var home = new Lazy<ClientGeoArea>(GetHomeGeoArea);
                asyncRealm.Add(geoArea.PrepareForRealm(home), true);
            }).ConfigureAwait(false);
            RefreshGeoAreaNameCache();
        }

        public void ChangeHomeGeoArea(string homeGeoAreaId)
        {
            // An unchanged id, including null to null, neither writes the setting nor raises the
            // event.
            if (PlatformComponentsSettings.HomeGeoAreaId == homeGeoAreaId)
            {
                return;
            }
            PlatformComponentsSettings.HomeGeoAreaId = homeGeoAreaId;

            // trigger event
            HomeGeoAreaChanged?.InvokeSafely(this, EventArgs.Empty);
        }

        public void ChangeSelectedGeoAreas(List<string> selectedGeoAreaIds)
        {
            // A null list is ignored with a warning. To clear the selection,
            // DeleteSelectedAndHomeGeoAreasOnLogout sets the setting to null instead.
            if (selectedGeoAreaIds == null) {
                Logger.Warn("selectedGeoAreaIds is null");
                return;
            }

            // Compares the lists ignoring order. For example, stored [a, b] and new [b, a] pass
            // both the containment check and the count check, so no event is raised.
            if (PlatformComponentsSettings.SelectedGeoAreaIds != null
                && PlatformComponentsSettings.SelectedGeoAreaIds.All(selectedGeoAreaIds.Contains)
                && selectedGeoAreaIds.Count == PlatformComponentsSettings.SelectedGeoAreaIds?.Count)
            {
                Logger.Debug("Selected Geo Areas have not changed, not triggering SelectedGeoAreasChanged event");
                return;
            }

            // The caller's list instance is stored as given.
            PlatformComponentsSettings.SelectedGeoAreaIds = selectedGeoAreaIds;

            // trigger event
            using (PerformanceLogger.LogRegion("ChangeSelectedGeoAreas"))
            {
                SelectedGeoAreasChanged?.InvokeSafely(this, EventArgs.Empty);
            }
        }

        public void DeleteSelectedAndHomeGeoAreasOnLogout()
        {
            // Only the settings are cleared; stored geo areas and the name cache are kept.
            PlatformComponentsSettings.HomeGeoAreaId = null;
            PlatformComponentsSettings.SelectedGeoAreaIds = null;
        }

        public void RefreshGeoAreaNameCache()
        {
            using (PerformanceLogger.LogRegion("RefreshGeoAreaNameCache"))
            {
                // Reads all stored areas, not just roots. ToDictionary throws if two entries share
                // an id or an id is null.
                geoAreaNameCache = GetGeoAreas(false).ToDictionary(g => g.Id, g => g.Name);
                Logger.Debug($"Cached names for {geoAreaNameCache.Count} geo areas");
            }
        }

        public string GetNameOfGeoArea(string id)
        {
            // Builds the cache lazily on first use when no persist call has built it yet.
            if (geoAreaNameCache == null)
            {
                RefreshGeoAreaNameCache();
            }

            if (id == null || geoAreaNameCache == null)
            {
                return null;
            }

            // An unknown id leaves name at its default, null, so the method returns null.
            geoAreaNameCache.TryGetValue(id, out var name);

            return name;
        }

        [Obsolete("Use FetchOnboardingStatus instead")]
        public async Task FetchAvailableGeoAreasAsync()
        {
            using (PerformanceLogger.LogRegion("FetchAvailableGeoAreasAsync"))
            {
                // Any failure while fetching, persisting or raising the event is caught and
                // logged, and the method then just returns.
                var api = new SharedAppGeoAreaApi();
                try
                {
                    ApiResponse<List<ClientGeoArea>> response;
                    using (PerformanceLogger.LogRegion("GetAllGeoAreasForAppVariantUsingGETAsyncWithHttpInfo"))
                    {
                        // The request is scoped to the current app variant id.
                        response = await api.GetAllGeoAreasForAppVariantUsingGETAsyncWithHttpInfo(ApiClient.AppVariantId).ConfigureAwait(false);
                    }
                    Logger.Trace($"[{nameof(GeoAreaService)}.FetchAvailableGeoAreas] responseData: {response?.Data}");
                    if (response?.Data == null)
                    {
                        return;
                    }

                    // Uses the defaults, so every returned area is marked as a root and nothing
                    // existing is deleted.
                    await PersistGeoAreasAsync(response.Data).ConfigureAwait(false);

                    // trigger event
                    using (PerformanceLogger.LogRegion("AvailableGeoAreasFetched"))
                    {
                        AvailableGeoAreasFetched?.InvokeSafely(this, EventArgs.Empty);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error($"[{nameof(GeoAreaService)}.FetchAvailableGeoAreas] exception: " + e.Message, e);
                }
            }
        }

        public async Task<List<ClientGeoAreaExchangeModel>> FetchAvailableGeoAreasNonPersistingAsync()
        {
            using (PerformanceLogger.LogRegion("FetchAvailableGeoAreasNonPersistingAsync"))
            {
                // The response is returned as received, tree shape included, and nothing is
                // written to the database.
                var api = new SharedAppPerformanceApi();
                try
                {
                    ApiResponse<List<ClientGeoAreaExchangeModel>> response = await api
                        .GetAvailableGeoAreasForAppVariantUsingGETAsyncWithHttpInfo().ConfigureAwait(false);
                    Logger.Trace(
                        $"[{nameof(GeoAreaService)}.{nameof(FetchAvailableGeoAreasNonPersistingAsync)}] responseData: {response?.Data}");
                    // Returns null both when the response has no data and, in the catch block,
                    // when the request fails.
                    return response?.Data;
                }
                catch (Exception e)
                {
                    Logger.Error(
                        $"[{nameof(GeoAreaService)}.{nameof(FetchAvailableGeoAreasNonPersistingAsync)}] exception: " +
                        e.Message, e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Fetches all available leaf geo areas in a flat list.
        /// </summary>
        /// <returns>A flat list of all available geo area trees combined</returns>
        public async Task<List<ClientGeoAreaExchangeModel>> FetchAvailableLeafGeoAreasAsync()
        {
            using (PerformanceLogger.LogRegion("FetchAvailableLeafGeoAreasAsync"))
            {
                // Flattening a null result yields an empty list, so this method returns an empty
                // list rather than null when the fetch fails.
                var geoAreaExchangeModels = await FetchAvailableGeoAreasNonPersistingAsync().ConfigureAwait(false);
                // Leaf is compared with true, so areas whose Leaf value is false or null are
                // dropped.
                return FlattenAndAnnotateGeoAreaTree(geoAreaExchangeModels)?.FindAll(ga => ga.Leaf == true);
            }
        }

        [Obsolete("Use FetchOnboardingStatus instead")]
        public async Task FetchSelectedGeoAreasAsync()
        {
            using (PerformanceLogger.LogRegion("FetchSelectedGeoAreasAsync"))
            {
                var api = new SharedAppGeoAreaApi();
                try
                {
                    ApiResponse<List<string>> response;
                    using (PerformanceLogger
                        .LogRegion("GetAllSelectedGeoAreasForAppVariantUsingGETAsyncWithHttpInfo"))
                    {
                        // Fetches only the ids of the selected areas, not the areas themselves.
                        response = await api.GetAllSelectedGeoAreasForAppVariantUsingGETAsyncWithHttpInfo(
                            ApiClient.AppVariantId).ConfigureAwait(false);
                    }
                    Logger.Trace($"[{nameof(GeoAreaService)}.FetchSelectedGeoAreas] responseData: {response?.Data}");
                    if (response?.Data == null)
                    {
                        return;
                    }

                    // Routed through ChangeSelectedGeoAreas, so settings are rewritten and the
                    // event fires only if the server list differs from the stored one.
                    ChangeSelectedGeoAreas(response.Data);
                }
                catch (Exception e)
                {
                    Logger.Error($"[{nameof(GeoAreaService)}.FetchSelectedGeoAreas] exception: " + e.Message, e);
                }
            }
        }

        /// <summary>
        /// Tries to fetch the GeoArea with the selected Id without all descendants.
        /// If successful it persists the retrieved GeoArea.
        /// </summary>
        /// <param name="geoAreaId">The id of the GeoArea that should be fetched.</param>
        public async Task FetchGeoAreaAsync(string geoAreaId)
        {
            try
            {
                // The area is fetched without descendants and then persisted through
                // PersistGeoAreaAsync, so it is not flagged as a root. Errors are logged and
                // swallowed.
                var api = new ParticipantsGeoareaApi();
                var response =
                    await api.GetGeoAreaUsingGETAsyncWithHttpInfo(geoAreaId).ConfigureAwait(false);
                Logger.Trace($"[{nameof(GeoAreaService)}.FetchGeoArea] responseData: {response?.Data}");
                if (response?.Data == null)
                {
                    return;
                }

                await PersistGeoAreaAsync(response.Data).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Logger.Error($"[{nameof(GeoAreaService)}.FetchGeoArea] exception: " + e.Message, e);
            }
        }

        /// <summary>
        /// Tries to fetch the requested geo area with all children
        /// </summary>
        /// <param name="geoAreaId">Geo area id of which to load tree</param>
        public async Task<ClientGeoAreaExchangeModel> FetchClientGeoAreaExchangeModelAsync(string geoAreaId)
        {
            var api = new SharedAppPerformanceApi();
            try
            {
                ApiResponse<ClientGeoAreaExchangeModel> response =
                    await api.GetGeoAreaUsingGETAsyncWithHttpInfo(geoAreaId).ConfigureAwait(true);
                Logger.Trace($"[{nameof(GeoAreaService)}.{nameof(FetchClientGeoAreaExchangeModelAsync)}] responseData: {response?.Data}");
                return response?.Data;
            }
            catch (Exception e)
            {
                Logger.Error(
                    $"[{nameof(GeoAreaService)}.{nameof(FetchClientGeoAreaExchangeModelAsync)}] exception: " + e.Message, e);
                return null;
            }
        }

        /// <summary>
        /// Fetches any geo areas from the server which are not yet in the local database.
        /// </summary>
        /// <param name="skipAlreadyStored">Check if the given id already exists in the local database</param>
        /// <param name="geoAreaIds">list of geo area ids to fetch</param>
        public async Task FetchGeoAreasAsync(List<string> geoAreaIds, bool skipAlreadyStored = false)
        {
            // When skipping, ids already in the database are removed before the request. For
            // example, [a, b] with a already stored sends only [b].
            if (skipAlreadyStored) {
                geoAreaIds = geoAreaIds?.Where(id => GetGeoArea(id) == null).ToList();
            }

            // Returns without a request when the list is null or ends up empty after filtering.
            if (geoAreaIds?.Any() != true)
            {
                return;
            }

            var api = new ParticipantsMultipleGeoareaApi();
            try
            {
                ApiResponse<List<ClientGeoArea>> response = await api
                    .GetGeoAreasUsingGETAsyncWithHttpInfo(geoAreaIds).ConfigureAwait(true);
                Logger.Trace($"[{nameof(GeoAreaService)}.{nameof(FetchGeoAreasAsync)}] responseData: {response?.Data}");
                if (response?.Data == null)
                {
                    return;
                }

                // isTreeFromRoot is false because these are arbitrary areas picked by id, so none
                // of them is marked as a root.
                await PersistGeoAreasAsync(response.Data, false).ConfigureAwait(true);
            }
            catch (Exception e)
            {
                Logger.Error(
                    $"[{nameof(GeoAreaService)}.{nameof(FetchGeoAreasAsync)}] exception: " + e.Message, e);
            }
        }

        [Obsolete("Use FetchNearestGeoAreaExchangeModelAsync")]
        public async Task<string> FetchNearestGeoAreaAsync(double latitude, double longitude)
        {
            var api = new SharedAppGeoAreaApi();
            try
            {
                // The nearest area is persisted, and only its id is returned to the caller.
                var response = await api.GetNearestGeoAreaForAppVariantUsingGETAsyncWithHttpInfo(ApiClient.AppVariantId, latitude, longitude).ConfigureAwait(false);
                Logger.Trace($"[{nameof(GeoAreaService)}.FetchNearestGeoArea] responseData: {response?.Data}");
                if (response?.Data == null)
                {
                    return null;
                }

                var id = response.Data.Id;
                await PersistGeoAreaAsync(response.Data).ConfigureAwait(false);
                return id;
            }
            catch (Exception e)
            {
                Logger.Error($"[{nameof(GeoAreaService)}.FetchNearestGeoArea] exception: " + e.Message, e);
                return null;
            }
        }

        public async Task<ClientGeoAreaExchangeModel> FetchNearestGeoAreaExchangeModelAsync(double latitude, double longitude)
        {
            var api = new SharedAppGeoAreaApi();
            try
            {
                // Makes two requests in turn: this one finds the nearest area, and the next loads
                // that area with its children. Nothing is persisted.
                var response = await api.GetNearestGeoAreaForAppVariantUsingGETAsyncWithHttpInfo(ApiClient.AppVariantId, latitude, longitude).ConfigureAwait(true);
                Logger.Trace($"[{nameof(GeoAreaService)}.FetchNearestGeoArea] responseData: {response?.Data}");
                if (response?.Data == null)
                {
                    return null;
                }

                var id = response.Data.Id;
                // Failures in the second request are caught inside
                // FetchClientGeoAreaExchangeModelAsync, which returns null rather than throwing
                // into this catch.
                return await FetchClientGeoAreaExchangeModelAsync(id).ConfigureAwait(true);
            }
            catch (Exception e)
            {
                Logger.Error(
                    $"[{nameof(GeoAreaService)}.FetchNearestGeoArea] exception: " + e.Message, e);
                return null;
            }
        }

        /// <summary>
        /// Fetches a flat list of available geo areas nearby
        /// </summary>
        public async Task<List<ClientGeoAreaExchangeModel>> FetchNearestGeoAreasAsync(double latitude,double longitude, double radiusKM)
        {
            using (PerformanceLogger.LogRegion("FetchNearestGeoAreasAsync"))
            {
                var api = new SharedAppPerformanceApi();
                try
                {
                    ApiResponse<List<ClientGeoAreaExchangeModel>> response =
                        await api.GetNearestAvailableGeoAreasForAppVariantUsingGETAsyncWithHttpInfo(latitude, longitude, true, radiusKM)
                            .ConfigureAwait(false);
                    Logger.Trace(
                        $"[{nameof(GeoAreaService)}.FetchNearestGeoArea] responseData: {response?.Data}");
                    return response?.Data;
                }
                catch (Exception e)
                {
                    Logger.Error(
                        $"[{nameof(GeoAreaService)}.{nameof(FetchNearestGeoAreasAsync)}] exception: " + e.Message, e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Autocomplete a given autocompletiongeo area search term.
        /// </summary>
        /// <param name="searchTerm">The search term from which to autocomplete</param>
        public async Task<List<ClientGeoAreaExchangeModel>> SearchGeoAreasAsync(string searchTerm)
        {
            using (PerformanceLogger.LogRegion("SearchGeoAreasAsync"))
            {
                var api = new SharedAppPerformanceApi();
                try
                {
                    ApiResponse<List<ClientGeoAreaExchangeModel>> response =
                        await api.SearchAvailableGeoAreasForAppVariantUsingGETAsyncWithHttpInfo(searchTerm, true, 0).ConfigureAwait(false);
                    Logger.Trace(
                        $"[{nameof(GeoAreaService)}.{nameof(SearchGeoAreasAsync)}] responseData: {response?.Data}");
                    return FlattenAndAnnotateGeoAreaTree(response?.Data);
                }
                catch (Exception e)
                {
                    Logger.Error(
                        $"[{nameof(GeoAreaService)}.{nameof(SearchGeoAreasAsync)}] exception: " + e.Message, e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Request the children of the given geoareas which must exists in app variant config.
        /// Returns new geoAreas and geoAreaConfigs. As there is no "parentGeoAreaId" set, it
        /// might become necessary to use "FlattenAndAnnotateGeoAreaTree" to retrieve a flat
        /// list via optional method parameter
        /// </summary>
        /// <param name="geoAreaIds">Optional list of geo area ids. If null, root nodes are used.</param>
        /// <param name="depth">Number of levels to return relative to the given geo area ids/root geo areas</param>
        public async Task<List<ClientGeoAreaExchangeModel>> FetchGeoAreaChildrenAsync(List<string> geoAreaIds = null, int depth = 1)
        {
            using (PerformanceLogger.LogRegion("FetchGeoAreaChildrenAsync"))
            {
                var api = new SharedAppPerformanceApi();
                try
                {
                    ApiResponse<List<ClientGeoAreaExchangeModel>> response =
                        await api.GetAvailableGeoAreasForAppVariantWithChildrenUsingGETAsyncWithHttpInfo(depth, geoAreaIds)
                            .ConfigureAwait(false);
                    Logger.Trace(
                        $"[{nameof(GeoAreaService)}.{nameof(FetchGeoAreaChildrenAsync)}] responseData: {response?.Data}");
                    return response?.Data;
                }
                catch (Exception e)
                {
                    Logger.Error(
                        $"[{nameof(GeoAreaService)}.{nameof(FetchGeoAreaChildrenAsync)}] exception: " + e.Message, e);
                    return null;
                }
            }
        }

        public async Task SendChangeHomeAreaEventAsync(string homeGeoAreaId)
        {
            // only send if logged in
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return;
            }

            var api = new ParticipantspersoneventApi();
            try
            {
                // The server is called first, and the local home id is changed only after that
                // call returns. If it throws, the setting is left as it was.
                ApiResponse<ClientPersonChangeHomeAreaResponse> response = await api.OnPersonPersonChangeHomeAreaRequestUsingPOSTAsyncWithHttpInfo(new ClientPersonChangeHomeAreaRequest(homeGeoAreaId));
                Logger.Debug($"[{nameof(GeoAreaService)}.SendChangeHomeAreaEvent] responseData: {response?.Data}");
                ChangeHomeGeoArea(homeGeoAreaId);
            } catch (Exception e)
            {
                Logger.Error("[" + nameof(GeoAreaService) + ".SendChangeHomeAreaEvent] Exception: " + e.Message, e);
                // Failures are logged and rethrown as DDRequestException built from
                // decodeException, so callers must handle them, unlike the fetch methods.
                throw new DDRequestException(decodeException(e));
            }
        }

        public async Task SendChangeSelectedAreasEventAsync(List<string> selectedGeoAreaIds)
        {
            // only send if logged in
            if (!AuthManager.Instance.IsLoggedIn) {
                return;
            }

            var api = new SharedAppGeoAreaEventApi();
            try
            {
                // An empty or null selection returns without any request, so it can never be sent
                // to the server through this method.
                if (selectedGeoAreaIds == null || selectedGeoAreaIds.Count == 0) {
                    return;
                }

                ApiResponse<ClientAppVariantChangeSelectedGeoAreasResponse> response = await api
                    .OnAppVariantChangeSelectedGeoAreasRequestUsingPOSTAsyncWithHttpInfo(
                        new ClientAppVariantChangeSelectedGeoAreasRequest(ApiClient.AppVariantId,
                            selectedGeoAreaIds));
                Logger.Debug($"[{nameof(GeoAreaService)}.SendChangeSelectedAreasEvent] responseData: {response?.Data}");
                if (response?.Data?.NewSelectedGeoAreaIds == null || response.Data.NewSelectedGeoAreaIds.Count == 0) {
                    return;
                }

                // The local selection is replaced by the server's NewSelectedGeoAreaIds, which may
                // differ from the list that was sent. An empty server list leaves the local
                // selection untouched.
                ChangeSelectedGeoAreas(response?.Data?.NewSelectedGeoAreaIds);
            }
            catch (Exception e)
            {
                Logger.Error("[" + nameof(GeoAreaService) + ".SendChangeSelectedAreasEvent] Exception: " + e.Message, e);
                throw new DDRequestException(decodeException(e));
            }
        }

        /// <summary>
        /// Collects ids depth first, each parent before its children. For example, R with children
        /// A and B, where A has child C, gives [R, A, C, B].
        /// </summary>
        public List<string> GetIdsFromGeoAreaListOrTree(List<ClientGeoArea> geoAreas, int currentDepth = 0,
            int maxDepth = 10)
        {
            var result = new List<string>();

            if (geoAreas == null || !geoAreas.Any()) {
                return result;
            }

            // Past maxDepth, the ids of the current level are returned without descending. With
            // the default of 10, levels 0 through 11 are included.
            if (currentDepth > maxDepth) {
                return geoAreas.Select(ga => ga.Id).ToList();
            }

            foreach (var geoArea in geoAreas) {
                // Null entries are skipped along with any subtree they would have had.
                if (geoArea == null) {
                    continue;
                }
                result.Add(geoArea.Id);
                result.AddRange(GetIdsFromGeoAreaListOrTree(geoArea.ChildGeoAreas, currentDepth + 1, maxDepth));
            }

            return result;
        }

        /// <summary>
        /// Changes the given models in place by setting ParentGeoAreaId, and returns them in the
        /// same depth-first order as GetIdsFromGeoAreaListOrTree. Top-level items get
        /// parentGeoAreaId, which is null by default.
        /// </summary>
        public List<ClientGeoAreaExchangeModel> FlattenAndAnnotateGeoAreaTree(
            List<ClientGeoAreaExchangeModel> geoAreas, string parentGeoAreaId = null, int currentDepth = 0,
            int maxDepth = 10)
        {
            var flattenedTree = new List<ClientGeoAreaExchangeModel>();

            if (geoAreas == null || !geoAreas.Any()) {
                return flattenedTree;
            }

            // Past maxDepth, the list is returned as is, so those items keep their old
            // ParentGeoAreaId and their children are not added to the flat list.
            if (currentDepth > maxDepth) {
                return geoAreas;
            }

            foreach (var geoArea in geoAreas) {
                if (geoArea == null) {
                    continue;
                }
                geoArea.ParentGeoAreaId = parentGeoAreaId;
                flattenedTree.Add(geoArea);
                // Each item keeps its ChildGeoAreas list, so the flat list still holds the nested
                // structure as well as the flattened entries.
                flattenedTree.AddRange(
                    FlattenAndAnnotateGeoAreaTree(geoArea.ChildGeoAreas, geoArea.Id, currentDepth + 1, maxDepth));
            }

            return flattenedTree;
        }
    }
}
