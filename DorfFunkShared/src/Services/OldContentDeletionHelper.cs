/*
 * Removes stale locally stored content. It first fetches entity ids from the chat service and
 * passes them as a keep-list to the post and comment cleanup calls. It then deletes client person
 * references and media items that no other Realm object links to. Both backlink sweeps read the
 * shared Realm instance, collect candidates into a list, and then remove them inside one write
 * transaction.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.BaseComponents.Extensions;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.PlatformComponents.Service.Base;
using RENLAVO.PlatformComponents.Service.Base.Util;
using DorfFunkShared.Services.Chat;
using IO.Swagger.Model;
using Realms;

namespace DorfFunkShared.Services
{
    public class OldContentDeletionHelper : IOldContentDeletionHelper
    {
        private readonly IChatService _chatService;
        public OldContentDeletionHelper(IChatService chatService)
        {
            Check.ArgumentIsNotNull(chatService, nameof(chatService));
            _chatService = chatService;
        }


        /// <summary>
        /// Deletes old content in the database
        /// </summary>
        /// <returns></returns>
        public async Task DeleteOldContentAsync()
        {
            using (PerformanceLogger.LogRegion($"{nameof(OldContentDeletionHelper)}.{nameof(DeleteOldContentAsync)}"))
            {
                // The same id list is the keep-list for both the post and comment cleanup calls
                // that follow.
                var idsToKeep = await _chatService.GetReferencedEntityIdsAsync().ConfigureAwait(false);

                PostService.Instance.RemoveOldClientPosts(idsToKeep);

                CommentService.Instance.RemoveUnreferencedClientComments(idsToKeep);

                // The backlink sweeps run last, so their counts reflect whatever the earlier
                // removals deleted.
                DeleteClientPersonReferencesWithNoBacklinks();

                DeleteMediaItemsWithNoBacklinks();
            }
        }

        /// <summary>
        /// deletes person references if they have no other realm objects pointing to them
        /// </summary>
        private void DeleteClientPersonReferencesWithNoBacklinks()
        {
            using (PerformanceLogger.LogRegion($"{nameof(OldContentDeletionHelper)}.{nameof(DeleteClientPersonReferencesWithNoBacklinks)}"))
            {
                Realm realm = BaseDBInstance.RealmInstance;

                // AsEnumerable makes the BacklinksCount filter run in memory over every stored
                // reference. ToList fixes the candidate set before the write transaction starts,
                // so removals don't change the sequence being iterated.
                List<ClientPersonReference> personReferencesToDelete = realm.All<ClientPersonReference>()
                    ?.AsEnumerable()
                    ?.Where(p => p.BacklinksCount == 0)
                    ?.ToList();

                // If the query yields null, Count is null and the message shows no number.
                Logger.Info($"Found {personReferencesToDelete?.Count} person references with no backlinks");

                using (var transaction = realm.BeginWrite())
                {

                personReferencesToDelete?.ForEach(p =>
                {
                    // Only objects still managed by this realm are removed, which skips null
                    // entries and objects that are already detached.
                    if (p?.IsManaged == true)
                    {
                        realm.Remove(p);
                    }
                });

                // All removals are committed together. If the transaction is disposed without
                // reaching Commit, it rolls back and nothing is deleted.
                transaction.Commit();
                }
            }
        }

        /// <summary>
        /// deletes media items if they have no other realm objects pointing to them
        /// </summary>
        private void DeleteMediaItemsWithNoBacklinks()
        {
            using (PerformanceLogger.LogRegion($"{nameof(OldContentDeletionHelper)}.{nameof(DeleteMediaItemsWithNoBacklinks)}"))
            {
                Realm realm = BaseDBInstance.RealmInstance;

                // Uses the same snapshot-then-remove approach as the person reference sweep,
                // applied to media items.
                List<MediaItem> mediaItemsToDelete = realm.All<MediaItem>()
                    ?.AsEnumerable()
                    ?.Where(m => m.BacklinksCount == 0)
                    ?.ToList();

                Logger.Info($"Found {mediaItemsToDelete?.Count} mediaitems with no backlinks");

                using (var transaction = realm.BeginWrite())
                {

                mediaItemsToDelete?.ForEach(m =>
                {
                    if (m?.IsManaged == true)
                    {
                        realm.Remove(m);
                    }
                });

                // Commits every media item removal as one write.
                transaction.Commit();
                }
            }
        }
    }
}
