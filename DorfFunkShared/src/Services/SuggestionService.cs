/*
 * Sends suggestion create, change and withdraw requests through GrapevineSuggestionEventsApi and
 * keeps the local Realm store in step with the results. Create and change either store the
 * returned post or fetch it by id via PostService. Withdraw always re-fetches by SuggestionId.
 * Suggestion categories are fetched from the server, synced into Realm (stale ones removed, the
 * rest upserted), announced through SuggestionCategoriesRetrieved and read back from Realm by the
 * getters. A static helper turns a suggestion status into its display label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLAVO.PlatformComponents.Service;
using de.bravavex.vellania.dd.BaseComponents;
using Realms;

namespace DorfFunkShared.Services
{
    public class SuggestionService : BaseService
    {
        private static SuggestionService _instance;
        /// <summary>
        /// Lazily created singleton; the first read builds the instance and later reads return the
        /// same one.
        /// </summary>
        public static SuggestionService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SuggestionService();
                }
                return _instance;
            }
        }

        private SuggestionService()
        {
        }

        public async System.Threading.Tasks.Task<IO.Swagger.Model.ClientPostCreateConfirmation> SendClientSuggestionCreateRequestAsync(IO.Swagger.Model.ClientSuggestionCreateRequest request)
        {
            var suggestionApi = new IO.Swagger.Api.GrapevineSuggestionEventsApi();

            try
            {
                var response = await suggestionApi.OnSuggestionCreateRequestUsingPOSTAsyncWithHttpInfo(request);

                var filledPost = response.Data;
                // When the confirmation includes the post it is stored as is; otherwise
                // PostService fetches it by PostId.
                if (filledPost?.Post != null)
                {
                    await PostService.Instance.PersistClientPostAsync(filledPost.Post);
                }
                else
                {
                    await PostService.Instance.FetchClientPostAsync(filledPost.PostId);
                }

                return filledPost;
            }
            catch (Exception e)
            {
                // Logs the original exception and rethrows it as DDRequestException built by
                // decodeException, so callers only need to catch that type.
                Logger.Error("[SuggestionService.SendClientSuggestionCreateRequest] Exception: " + e.Message, e);
                throw new DDRequestException(decodeException(e));
            }
        }

        public async System.Threading.Tasks.Task<IO.Swagger.Model.ClientPostChangeConfirmation> SendClientSuggestionChangeRequestAsync(IO.Swagger.Model.ClientSuggestionChangeRequest request)
        {
            var suggestionApi = new IO.Swagger.Api.GrapevineSuggestionEventsApi();

            try
            {
                var response = await suggestionApi.OnSuggestionChangeRequestUsingPOSTAsyncWithHttpInfo(request);

                var filledPost = response.Data;
                // Same store-or-fetch step as in create, applied to the change confirmation.
                if (filledPost?.Post != null)
                {
                    await PostService.Instance.PersistClientPostAsync(filledPost.Post);
                }
                else
                {
                    await PostService.Instance.FetchClientPostAsync(filledPost.PostId);
                }

                return filledPost;
            }
            catch (Exception e)
            {
                Logger.Error("[SuggestionService.SendClientSuggestionChangeRequest] Exception: " + e.Message, e);
                throw new DDRequestException(decodeException(e));
            }
        }

        public async System.Threading.Tasks.Task<IO.Swagger.Model.ClientSuggestionWithdrawConfirmation> SendClientSuggestionWithdrawRequestAsync(IO.Swagger.Model.ClientSuggestionWithdrawRequest request)
        {
            var suggestionApi = new IO.Swagger.Api.GrapevineSuggestionEventsApi();

            try
            {
                var response = await suggestionApi.OnSuggestionWithdrawRequestUsingPOSTAsyncWithHttpInfo(request);

                // The withdraw confirmation is not stored itself; the local copy is refreshed only
                // through the fetch by SuggestionId.
                var filledPost = response.Data;
                
                // even though we are deleting the suggestion, we still need the local data updated first.
                await PostService.Instance.FetchClientPostAsync(filledPost.SuggestionId);

                return filledPost;
            }
            catch (Exception e)
            {
                Logger.Error("[SuggestionService.SendClientSuggestionWithdrawRequest] Exception: " + e.Message, e);
                throw new DDRequestException(decodeException(e));
            }
        }

        /// <summary>
        /// Raised after a category sync finishes without an exception, including when the received
        /// list was null or empty.
        /// </summary>
        public event EventHandler SuggestionCategoriesRetrieved;

        public async System.Threading.Tasks.Task FetchSuggestionCategoriesAsync()
        {
            Logger.Info("[SuggestionService.FetchSuggestionCategories] Fetching suggestion categories");
            var suggestionApi = new IO.Swagger.Api.GrapevineSuggestionEventsApi();
            try
            {
                // Errors are logged and swallowed here, so a failed fetch leaves the stored
                // categories unchanged and raises no event.
                var response = await suggestionApi.GetSuggestionCategoriesUsingGETAsyncWithHttpInfo();
                var categories = response.Data;
                Logger.Trace("[SuggestionService.FetchSuggestionCategories] Data: " + categories);
                await PersistSuggestionCategoriesAsync(categories);
            }
            catch (Exception e)
            {
                Logger.Error("[SuggestionService.FetchSuggestionCategories] Exception: " + e.Message, e);
            }
        }

        public List<IO.Swagger.Model.ClientSuggestionCategory> GetSuggestionCategories()
        {
            // Reads whatever was last persisted; the list is empty until a sync has stored
            // categories.
            return BaseDBInstance.RealmInstance.All<IO.Swagger.Model.ClientSuggestionCategory>().ToList();
        }

        public IO.Swagger.Model.ClientSuggestionCategory GetSuggestionCategory(string id)
        {
            // A null id returns null without querying Realm; otherwise the lookup is by primary
            // key, and an unknown id yields null.
            if (id == null)
            {
                return null;
            }
            return BaseDBInstance.RealmInstance.Find<IO.Swagger.Model.ClientSuggestionCategory>(id);
        }

        public async System.Threading.Tasks.Task PersistSuggestionCategoriesAsync(List<IO.Swagger.Model.ClientSuggestionCategory> categories)
        {
            try
            {
                // Deletions and upserts run in one Realm write transaction, so readers see either
                // the old set or the new one.
                await BaseDBInstance.RealmInstance.WriteAsync((Realm _asyncRealm) => 
                {
                    // Pruning only runs for a non-empty list, so a null or empty reply never wipes
                    // the stored categories.
                    if (categories?.Any() == true)
                    {
                        List<IO.Swagger.Model.ClientSuggestionCategory> storedCategories = _asyncRealm.All<IO.Swagger.Model.ClientSuggestionCategory>().ToList();
                        List<IO.Swagger.Model.ClientSuggestionCategory> toBeDeletedCategories = new List<IO.Swagger.Model.ClientSuggestionCategory>();
                        storedCategories.ForEach(c => 
                        {
                            // Example: stored A, B, C and received B, D removes A and C (logged
                            // count 2); the loop below then updates B and adds D.
                            if (!categories.Any(cat => cat?.Id == c?.Id))
                            {
                                toBeDeletedCategories.Add(c);
                            }
                        });
                        // Collected first and removed afterwards, so stored objects are not
                        // deleted while the stored list is still being scanned.
                        toBeDeletedCategories.ForEach(c => 
                        {
                            _asyncRealm.Remove(c);
                        });
                        Logger.Debug($"[SuggestionService.PersistSuggestionCategories] deleted {toBeDeletedCategories.Count} categories");
                    }
                    categories?.ForEach(c =>
                    {
                        // update: true makes Add an upsert by primary key, so categories already
                        // stored are overwritten, not duplicated.
                        _asyncRealm.Add(c, update: true);
                        Logger.Trace("[SuggestionService.PersistSuggestionCategories] stored " + c);
                    });
                    _asyncRealm.Refresh();
                });
                // Invoked after the write has completed and outside it; a failed write skips the
                // event because the exception jumps to the catch.
                SuggestionCategoriesRetrieved?.InvokeSafely(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                Logger.Error("[SuggestionService.PersistSuggestionCategories] Exception: " + e.Message, e);
            }
        }

        #region helpers

        public static string SuggestionStatusToString(IO.Swagger.Model.ClientSuggestion.SuggestionStatusEnum suggestionStatusEnumValue)
        {
            // IN_PROGRESS and ON_HOLD share one label, and any value not listed falls back to that
            // same label.
            switch (suggestionStatusEnumValue)
            {
                case IO.Swagger.Model.ClientSuggestion.SuggestionStatusEnum.OPEN:
                    return "Offen";
                case IO.Swagger.Model.ClientSuggestion.SuggestionStatusEnum.IN_PROGRESS:
                case IO.Swagger.Model.ClientSuggestion.SuggestionStatusEnum.ON_HOLD:
                    return "In Bearbeitung";
                case IO.Swagger.Model.ClientSuggestion.SuggestionStatusEnum.DONE:
                    return "Erledigt";
                default:
                    return "In Bearbeitung";
            }
        }


        #endregion

    }
}
