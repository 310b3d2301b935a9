/*
 * Uploads files to the server as temporary media items and keeps a local Realm copy of each one so
 * it can be looked up or deleted later. Before each upload, the server-side list of temporary
 * items is checked, and if it has reached TemporaryMediaItemMaximumCount the item that expires
 * first is deleted on the server and locally. After a successful upload the returned item is
 * tagged with the caller's related object id and upserted into Realm, after expired local entries
 * have been pruned. ReadAsBytes and Compress form a separate helper that buffers a stream and
 * gzips it once it grows past a fixed size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service;
using IO.Swagger.Api;
using IO.Swagger.Client;
using IO.Swagger.Model;
using Newtonsoft.Json;
using Realms;
using System.IO.Compression;
using System.IO;
using System.Net.Http.Headers;

namespace de.bravavex.vellania.dd.SharedComponents.Service
{
    public class MediaService : BaseService
    {
        private static MediaService _instance;
        public static MediaService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MediaService();
                }
                return _instance;
            }
        }
        /// <summary>
        /// Compared against the server's item count before every upload, so with the default of 20,
        /// an upload that finds 20 existing items first deletes one, leaving 20 afterwards rather
        /// than 21.
        /// </summary>
        public static int TemporaryMediaItemMaximumCount { get; set; } = 20; //allow defining this from outside, because some app might want to upload more than 10 media items in one session
        private MediaService() { }

        /// <summary>
        /// Uploads the given file as a temporary media item. This media item expires after a defined time
        /// (see server configuration for exact value).
        /// Returns the id of the uploaded media item, it can be used to retrieve and delete it independently of the media item's expiration.
        /// After the expiration the temporary media item cannot be used.
        /// For attachable objects (e.g. tasks) the temporary media items can be added
        /// when creating that object and they will inherit the ownership.
        /// The temporary media item has to be created in the session in which the creation process
        /// of the attachable entity starts and while the media item still exists.
        /// To limit the number of stored media items, old items are deleted after a limit has been reached
        /// (see TemporaryMediaItemMaximumCount).
        /// </summary>
        /// <param name="file"></param>
        public async Task<string> UploadTemporaryMediaItemAsync(Stream file, String relatedObjectId = null)
        {
            // This runs before anything is posted, so a failure while listing or deleting old
            // items throws DDRequestException and nothing is uploaded.
            await DeleteOldestTemporaryMediaItemIfNecessaryAsync();
            Logger.Trace("[MediaService.UploadTemporaryMediaItem] Started to upload temporary media item for related object " + relatedObjectId);
            string path = ApiClient.BaseUrl;
            string regionPath = "/media/temp";
            path = path + regionPath;

            using (HttpClient client = new HttpClient())
            {
                try
                {
                    // The per-call HttpClient gets its headers only from these two lines: the
                    // bearer token from AuthManager and the app variant id from ApiClient.
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", AuthManager.AccessToken);
                    client.DefaultRequestHeaders.Add("appVariantIdentifier", ApiClient.AppVariantId);

                    var form = new MultipartFormDataContent();
                    byte[] bytes = ApiClient.ReadAsBytes(file);
                    var fileString = new ByteArrayContent(bytes);
                    // The multipart field is always named "file" and always carries the file name
                    // "file.jpg", whatever the stream actually holds.
                    form.Add(fileString, "file", "file.jpg");

                    HttpResponseMessage response = await client.PostAsync(path, form);
                    if (response.IsSuccessStatusCode)
                    {
                        var responseString = await response.Content.ReadAsStringAsync();
                        var temporaryMediaItem = JsonConvert.DeserializeObject<ClientTemporaryMediaItem>(responseString);
                        String mediaItemId = temporaryMediaItem.Id;
                        // The related object id is never sent to the server; it is set only on the
                        // local copy, after the response has been parsed, and is then persisted
                        // with it.
                        temporaryMediaItem.RelatedObjectId = relatedObjectId;
                        await PersistTemporaryMediaItemAsync(temporaryMediaItem);
                        return mediaItemId;
                    }
                    else
                    {
                        var errorBody = await response.Content.ReadAsStringAsync();
                        // Thrown inside the try block, so the catch below logs it and turns it
                        // into a DDRequestException like every other failure, including Realm
                        // errors from persisting.
                        throw new HttpRequestException("Upload failed with status " + (int)response.StatusCode + " " + response.StatusCode + ": " + errorBody);
                    }
                }
                catch (Exception err)
                {
                    Logger.Error("[MediaService.UploadTemporaryMediaItem] Exception: " + err.Message, err);
                    throw new DDRequestException(decodeException(err));
                }
            }
            // Not reached: a non-success status code is thrown above and rethrown as
            // DDRequestException.
            return null;
        }

        private async Task DeleteOldestTemporaryMediaItemIfNecessaryAsync()
        {
            List<ClientTemporaryMediaItem> temporaryMediaItems = await FetchTemporaryMediaItemsAsync();
            // If the fetch returns null, the lifted comparison is false and nothing is deleted.
            if (temporaryMediaItems?.Count >= TemporaryMediaItemMaximumCount)
            {
                Logger.Debug("[MediaService.DeleteOldestTemporaryMediaItemIfNecessary] Limit reached, deleting oldest item...");
                // Sorting by ExpirationTime picks the item that expires soonest; with the default
                // nullable ordering, an item with no expiration time would sort ahead of all the
                // others.
                var oldestMediaItem = temporaryMediaItems.OrderBy(i => i.ExpirationTime).FirstOrDefault();
                if (oldestMediaItem != null)
                {
                    await DeleteTemporaryMediaItemAsync(oldestMediaItem.Id);
                }
            }
        }

        /// <summary>
        /// Loads a single temporary item from the server by id; like the other API wrappers here,
        /// it logs any failure and rethrows it as DDRequestException.
        /// </summary>
        private async Task<ClientTemporaryMediaItem> FetchTemporaryMediaItemAsync(String id)
        {
            SharedMediaApi api = new SharedMediaApi();
            try
            {
                ApiResponse<ClientTemporaryMediaItem> response = await api.GetTemporaryMediaItemUsingGETAsyncWithHttpInfo(id);
                return response.Data;
            }
            catch (Exception err)
            {
                Logger.Error("[MediaService.FetchTemporaryMediaItem] Exception: " + err.Message, err);
                throw new DDRequestException(decodeException(err));
            }
        }

        private async Task<List<ClientTemporaryMediaItem>> FetchTemporaryMediaItemsAsync()
        {
            SharedMediaApi api = new SharedMediaApi();
            try
            {
                ApiResponse<List<ClientTemporaryMediaItem>> response = await api.GetAllTemporaryMediaItemsUsingGETAsyncWithHttpInfo();
                return response.Data;
            }
            catch (Exception err)
            {
                Logger.Error("[MediaService.FetchTemporaryMediaItems] Exception: " + err.Message, err);
                throw new DDRequestException(decodeException(err));
            }
        }

        public async Task DeleteTemporaryMediaItemAsync(string id)
        {
            SharedMediaApi api = new SharedMediaApi();
            try
            {
                Logger.Debug("[MediaService.DeleteTemporaryMediaItem] Deleting item " + id);
                var response = await api.DeleteTemporaryMediaItemUsingDELETEAsyncWithHttpInfo(id);
                // The local copy is removed only after the server delete has returned; if that
                // call throws, the Realm entry stays where it is.
                RemoveTemporaryMediaItem(id);
            }
            catch (Exception err)
            {
                Logger.Error("[MediaService.DeleteTemporaryMediaItem] Exception: " + err.Message, err);
                throw new DDRequestException(decodeException(err));
            }
        }

        private async Task PersistTemporaryMediaItemAsync(ClientTemporaryMediaItem temporaryMediaItem)
        {
            // Expired local entries are pruned on every persist, so the local table does not keep
            // items the server has already expired.
            RemoveExpiredTemporaryMediaItems();
            Realm _newRealm = BaseDBInstance.RealmInstance;
            await _newRealm.WriteAsync(asyncRealm =>
            {
                // update: true turns the Add into an upsert: an item with the same primary key is
                // replaced instead of raising a duplicate-key error.
                asyncRealm.Add(temporaryMediaItem, update: true);
            });
            _newRealm.Refresh();
        }

        public ClientTemporaryMediaItem GetTemporaryMediaItem(string id)
        {
            // Looks the item up by primary key; Realm's Find returns null when no object has that
            // id.
            return (ClientTemporaryMediaItem)BaseDBInstance.RealmInstance.Find<ClientTemporaryMediaItem>(id);
        }

        private void RemoveTemporaryMediaItem(string id)
        {
            Realm realm = BaseDBInstance.RealmInstance;
            realm.Write(() =>
            {
                // The lookup runs inside the write transaction, so an id with no local entry just
                // results in an empty write.
                ClientTemporaryMediaItem clientTemporaryMediaItem = GetTemporaryMediaItem(id);
                if (clientTemporaryMediaItem != null)
                {
                    realm.Remove(clientTemporaryMediaItem);
                }
            });
            realm.Refresh();
        }

        private void RemoveTemporaryMediaItem(ClientTemporaryMediaItem temporaryMediaItem)
        {
            // A null item is ignored here, which lets callers pass the result of a lookup
            // directly.
            if (temporaryMediaItem == null)
            {
                return;
            }
            Realm realm = BaseDBInstance.RealmInstance;
            realm.Write(() =>
            {
                realm.Remove(temporaryMediaItem);
            });
            realm.Refresh();
        }

        private void RemoveExpiredTemporaryMediaItems()
        {
            long now = DateTime.Now.toUtcMillis();
            // Items whose ExpirationTime is null are never treated as expired. Example: with now =
            // 1000, an item expiring at 999 is removed and one expiring at 1000 is kept.
            foreach (ClientTemporaryMediaItem entry in BaseDBInstance.RealmInstance.All<ClientTemporaryMediaItem>()
                .Where(i => i.ExpirationTime != null && i.ExpirationTime < now))
            {
                Logger.Debug($"[MediaService.RemoveExpiredTemporaryMediaItems] Removing expired item {entry.Id} which expired at {entry.ExpirationTime} (now {now})");
                RemoveTemporaryMediaItem(entry);
            }
        }

        public byte[] ReadAsBytes(Stream input)
        {
            // The stream is copied into memory in 16 KiB chunks until Read returns 0, so the input
            // is consumed up to its end.
            byte[] buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                Logger.Debug("[ImageUtils.ReadAsBytes] Stream size: " + ms.Length);
                // Only buffers larger than 4718592 bytes are gzipped. A 5,000,000-byte stream
                // comes back compressed, while a 4718592-byte stream comes back unchanged as raw
                // bytes.
                if (ms.Length > 4718592)
                {
                    return Compress(ms);
                }
                return ms.ToArray();
            }
        }

        private byte[] Compress(Stream input)
        {
            // The MemoryStream was just written to its end, so it has to be rewound before it can
            // be copied out.
            input.Position = 0;
            Logger.Debug("[ImageUtils.Compress] input stream size: " + input.Length);
            using (MemoryStream output = new MemoryStream())
            {
                // leaveOpen is true so that output survives the GZipStream's disposal. The gzip
                // stream has to be disposed before output is read, because that disposal writes
                // the final compressed block.
                using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress, true))
                {
                    input.CopyTo(gzip);
                }
                Logger.Debug("[ImageUtils.Compress] output stream size: " + output.Length);
                return output.ToArray();
            }
        }
    }
}
