/*
 * Keeps the app's legal texts in step with the server, stores them in the Realm database and
 * records the user's acceptance of them. FetchLegalTextsAsync chooses a path by login state.
 * Logged-in users get the status endpoint, which returns accepted and open texts; anonymous users
 * get the current texts. Both paths pass through PersistLegalTextsAsync, which replaces the stored
 * set and raises LegalTextsFetchedEventHandler, and then DownloadMissingTextsAsync, which fills in
 * empty TextContent from each text's URL. Most failures are logged and swallowed;
 * AcceptLegalTextsAsync is the one method that rethrows, as a DDRequestException.
 */
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.RestEventQueueing;
using de.bravavex.vellania.dd.BaseComponents;
using IO.Swagger.Api;
using IO.Swagger.Model;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace RENLAVO.PlatformComponents.Service.Legal
{
    public class LegalService : BaseService
    {
        private static LegalService instance;
        /// <summary>
        /// Created on first access. The private constructor means this property is the only way to
        /// get an instance.
        /// </summary>
        public static LegalService Instance => instance ?? (instance = new LegalService());

        /// <summary>
        /// Raised at the end of every PersistLegalTextsAsync call. That is after the database write
        /// but before missing text content has been downloaded, so handlers may still see texts
        /// whose TextContent is null.
        /// </summary>
        public EventHandler LegalTextsFetchedEventHandler;
        /// <summary>
        /// Raised only from HandleLegalTextStatusAsync, when the server does not report that all
        /// required texts are accepted.
        /// </summary>
        public EventHandler LegalTextsHaveToBeAcceptedEventHandler;

        private LegalService() { }

        /// <summary>
        /// Returns null both when no user is logged in and when the request fails, so callers
        /// cannot tell these two cases apart.
        /// </summary>
        public async Task<string> GetDataPrivacyReportAsync()
        {
            if (!AuthManager.Instance.IsLoggedIn) return null;

            ISharedDataprivacyApi api = new SharedDataprivacyApi();
            try
            {
                var result = await api.CollectUserDataUsingGETAsyncWithHttpInfo(null, null, "HTML");

                return result.Data;
            }
            catch (Exception e)
            {
                Logger.Error("[LegalService.GetDataPrivacyReport] Exception: " + e.Message, e);
                return null;
            }
        }

        /// <summary>
        /// Sends the request only and returns nothing. It does nothing when logged out, and
        /// failures are only logged.
        /// </summary>
        public async Task GetDataPrivacyReportPerMailAsync()
        {
            if (!AuthManager.Instance.IsLoggedIn) return;

            ISharedDataprivacyApi api = new SharedDataprivacyApi();
            try
            {
                await api.CollectUserDataAndSendMailUsingPOSTAsyncWithHttpInfo();
            }
            catch (Exception e)
            {
                Logger.Error("[LegalService.GetDataPrivacyReportPerMail] Exception: " + e.Message, e);
            }
        }

        /// <summary>
        /// Returns an empty list until a fetch has stored any texts.
        /// </summary>
        public List<ClientLegalText> GetAllLegalTexts()
        {
            return BaseDBInstance.RealmInstance.All<ClientLegalText>().OrderBy(t => t.OrderValue).ToList();
        }

        /// <summary>
        /// Compares the stored string LegalTextType against the enum names, which are computed once
        /// before the query.
        /// </summary>
        public List<ClientLegalText> GetRegistrationLegalTexts()
        {
            var realm = BaseDBInstance.RealmInstance;
            var termsString = ClientLegalText.LegalTextTypeEnum.TERMS_AND_CONDITIONS.ToString();
            var privacyString = ClientLegalText.LegalTextTypeEnum.DATA_PRIVACY_STATEMENT.ToString();
            return realm.All<ClientLegalText>()
                .Where(t => t.LegalTextType.Equals(termsString) || t.LegalTextType.Equals(privacyString))
                .OrderBy(t => t.OrderValue).ToList();
        }

        public List<ClientLegalText> GetToBeAcceptedLegalTexts()
        {
            // ToList loads every text before filtering, so the nullable and Acceptance checks run
            // in memory. A text whose Required is null or false is never returned, and neither is
            // one that already has an Acceptance.
            return BaseDBInstance.RealmInstance.All<ClientLegalText>().ToList()
                .Where(t => t.Required.HasValue && t.Required.Value && t.Acceptance == null)
                .OrderBy(t => t.OrderValue).ToList();
        }

        public ClientLegalText GetLegalTextById(string id)
        {
            // A null id returns null without querying. An unknown id also yields null from Find.
            if (id == null) return null;

            return BaseDBInstance.RealmInstance.Find<ClientLegalText>(id);
        }

        /// <summary>
        /// Never throws for request failures, because both branches catch and log their own
        /// exceptions.
        /// </summary>
        public async Task FetchLegalTextsAsync()
        {
            using (PerformanceLogger.LogRegion("FetchLegalTextsAsync"))
            {
                if (AuthManager.Instance.IsLoggedIn)
                {
                    await FetchLegalTextStatusAsync().ConfigureAwait(false);
                }
                else
                {
                    await FetchCurrentLegalTextsAsync().ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Anonymous path: the server's current list fully replaces what is stored locally.
        /// </summary>
        private async Task FetchCurrentLegalTextsAsync()
        {
            using (PerformanceLogger.LogRegion("FetchCurrentLegalTextsAsync"))
            {
                ISharedLegalApi api = new SharedLegalApi();
                try
                {
                    Logger.Debug("Fetching current legal texts");

                    IO.Swagger.Client.ApiResponse<List<ClientLegalText>> result;
                    using (PerformanceLogger.LogRegion("GetCurrentLegalTextsUsingGETAsyncWithHttpInfo"))
                    {
                        result = await api.GetCurrentLegalTextsUsingGETAsyncWithHttpInfo().ConfigureAwait(false);
                    }
                    // The null-conditional guards only this log line; the whole Data list is then
                    // handed to PersistLegalTextsAsync.
                    Logger.Trace("[LegalService.FetchCurrentLegalTexts] responseData: " + result.Data?.ToString());
                    await PersistLegalTextsAsync(result.Data).ConfigureAwait(false);
                    // Runs after the persist so that texts which were just added without content
                    // get downloaded.
                    await DownloadMissingTextsAsync().ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    Logger.Error("[LegalService.FetchCurrentLegalTexts] Exception: " + e.Message, e);
                }
            }
        }
        
        private async Task FetchLegalTextStatusAsync()
        {
            using (PerformanceLogger.LogRegion("FetchLegalTextStatusAsync"))
            {
                ISharedLegalApi api = new SharedLegalApi();
                try
                {
                    IO.Swagger.Client.ApiResponse<ClientLegalTextStatus> result;
                    using (PerformanceLogger.LogRegion("GetCurrentLegalTextStatusUsingGETAsyncWithHttpInfo"))
                    {
                        result = await api.GetCurrentLegalTextStatusUsingGETAsyncWithHttpInfo().ConfigureAwait(false);
                    }
                    Logger.Debug("[LegalService.FetchLegalTextStatus] responseData: " + result.Data?.ToString());
                    // May raise both events: the fetched event from the persist step and the
                    // acceptance event from the status check.
                    await HandleLegalTextStatusAsync(result.Data).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    Logger.Error("[LegalService.FetchLegalTextStatus] Exception: " + e.Message, e);
                }
            }
        }

        /// <summary>
        /// Expects status and both of its lists to be non-null, because the List constructor and
        /// AddRange reject null. Accepted texts are added first and open texts after them.
        /// </summary>
        internal async Task HandleLegalTextStatusAsync(ClientLegalTextStatus status)
        {
            // combine accepted and open texts 
            var toPersist = new List<ClientLegalText>(status.AcceptedLegalTexts);
            toPersist.AddRange(status.OpenLegalTexts);

            await PersistLegalTextsAsync(toPersist).ConfigureAwait(false);
            // A failed download is logged per text inside DownloadMissingTextsAsync, so the event
            // below is still raised.
            await DownloadMissingTextsAsync().ConfigureAwait(false);

            // A null AllRequiredAccepted counts as false. For example, a status with
            // AllRequiredAccepted null still raises the acceptance event.
            if (!status.AllRequiredAccepted.GetValueOrDefault())
            {
                using (PerformanceLogger.LogRegion("LegalTextsHaveToBeAcceptedEventHandler"))
                {
                    LegalTextsHaveToBeAcceptedEventHandler?.InvokeSafely(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Persist all <paramref name="texts"/> to the database (update if existing).
        /// Afterwards, all texts that are not in the list are deleted.
        /// </summary>
        /// <param name="texts">The texts to persist</param>
        internal async Task PersistLegalTextsAsync(List<ClientLegalText> texts)
        {
            using (PerformanceLogger.LogRegion("PersistLegalTextsAsync"))
            {
                // All updates and deletions happen in one write transaction. Example: stored A
                // (with content) and B, incoming A and C. A is updated and keeps its content, C is
                // added without content, and B is deleted.
                await BaseDBInstance.RealmInstance.WriteAsync((asyncRealm) =>
                   {
                       // Legal texts to be deleted after update
                       var toDelete = asyncRealm.All<ClientLegalText>().ToList();

                       foreach (var legalText in texts)
                       {
                           // if existing entry, persist text 
                           var existing = toDelete.FirstOrDefault(t => t.Id.Equals(legalText.Id));
                           if (existing != null)
                           {
                               // remove from list so we won't delete this text later
                               toDelete.Remove(existing);

                               // if we have a stored version of the text with text content
                               if (existing.TextContent != null)
                               {
                                   Logger.Debug("[LegalService.PersistLegalTexts] Using stored text for " + legalText.Id + " " + legalText.LegalTextIdentifier);
                                   // The stored content replaces whatever the incoming object
                                   // carries, so the update below does not wipe content that was
                                   // downloaded earlier.
                                   legalText.TextContent = existing.TextContent;
                               }
                           }

                           // save into db
                           asyncRealm.Add(legalText, update: true);
                       }

                       // delete the ones that do not exist anymore
                       foreach (var obsoleteLegalText in toDelete)
                       {
                           Logger.Debug("[LegalService.PersistLegalTexts] deleting " + obsoleteLegalText.ToJson());
                           asyncRealm.Remove(obsoleteLegalText);
                       }
                   }).ConfigureAwait(false);

                // Raised even when texts is empty, in which case every stored text has just been
                // deleted.
                using (PerformanceLogger.LogRegion("LegalTextsFetchedEventHandler"))
                {
                    LegalTextsFetchedEventHandler?.InvokeSafely(this, EventArgs.Empty);
                }
            }
        }
        
        private static async Task DownloadMissingTextsAsync()
        {
            using (PerformanceLogger.LogRegion("DownloadMissingTextsAsync"))
            {
                // Copies Id, identifier and URL into plain values, so the loop does not hold live
                // Realm objects across the awaits that follow.
                var toDownload = BaseDBInstance.RealmInstance.All<ClientLegalText>().Where(t => t.TextContent == null)
                    .ToList().Select(t => new { t.Id, t.LegalTextIdentifier, t.UrlText }).ToList();
                // Keyed by text Id and filled only by successful downloads.
                var downloaded = new Dictionary<string, string>();
                foreach (var legalTextWithoutContent in toDownload)
                {
                    Logger.Debug("[LegalService.PersistLegalTexts] Downloading text for existing " +
                                 legalTextWithoutContent.Id + " " + legalTextWithoutContent.LegalTextIdentifier);
                    try
                    {
                        // The download runs outside the write transaction. A failing URL is logged
                        // and skipped, so the other texts are still saved.
                        using (var client = new WebClient())
                        {
                            var downloadedText = await client.DownloadStringTaskAsync(legalTextWithoutContent.UrlText).ConfigureAwait(false);
                            downloaded[legalTextWithoutContent.Id] = downloadedText;
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error("[LegalService.DownloadMissingTexts] Exception for " + legalTextWithoutContent.Id + ": " + e.Message, e);
                    }
                }
                // Skips the write transaction when nothing was downloaded.
                if (downloaded.Count == 0) return;
                await BaseDBInstance.RealmInstance.WriteAsync((tempRealm) =>
                {
                    foreach (var entry in downloaded)
                    {
                        // Looks each text up again by Id inside the write. A text that was removed
                        // between its download and this write is skipped.
                        var stored = tempRealm.Find<ClientLegalText>(entry.Key);
                        if (stored != null)
                        {
                            stored.TextContent = entry.Value;
                        }
                    }
                }).ConfigureAwait(false);
            }
        }
        
        /// <summary>
        /// Returns null when logged out. On failure it logs and throws a DDRequestException built
        /// by decodeException.
        /// </summary>
        public async Task<ClientLegalTextAcceptResponse> AcceptLegalTextsAsync(ClientLegalTextAcceptRequest request)
        {
            if (!AuthManager.Instance.IsLoggedIn) return null;

            ISharedLegalApi api = new SharedLegalApi();
            try
            {
                var response = await api.AcceptLegalTextsUsingPOSTAsyncWithHttpInfo(legalTextAcceptRequest: request);
                Logger.Debug("[LegalService.AcceptLegalTexts] responseData: " + response.Data?.ToString());

                // Get current status. Will persist status and open new dialog if necessary.
                await FetchLegalTextStatusAsync();
                return response.Data;
            }
            catch (Exception e)
            {
                Logger.Error("[LegalService.AcceptLegalTexts] Exception: " + e.Message, e);
                throw new DDRequestException(this.decodeException(e));
            }
        }

        public async Task<ClientLegalTextAcceptResponse> QueueAcceptLegalTextsAsync(ClientLegalTextAcceptRequest request)
        {
            // The cast with "as" yields null when the queue result is not a
            // ClientLegalTextAcceptResponse.
            return (await EventQueue.Instance.QueueEventAsync(request)) as ClientLegalTextAcceptResponse;
        }
    }
}
