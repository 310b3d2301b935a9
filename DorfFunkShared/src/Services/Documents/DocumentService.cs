/*
 * Uploads files to the backend as temporary document items, deletes them there, and keeps a
 * matching local copy of each item in the Realm database. An upload posts the stream as multipart
 * form data, reads the returned item and stores it locally, purging expired local items first. A
 * delete calls the server first and removes the local copy only after that call succeeds. Network
 * failures on either path are logged and rethrown as DDRequestException.
 */
using RENLAVO.PlatformComponents.Service;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Services.Documents.Exchange;
using DorfFunkShared.Services.Documents.Model;
using IO.Swagger.Api;
using IO.Swagger.Model;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents;
using System.IO;
using IO.Swagger.Client;

namespace DorfFunkShared.Services.Documents
{
    public class DocumentService : BaseService
    {
        private static DocumentService _instance;
        /// <summary>
        /// Built on first access; the private constructor makes this property the only way to get
        /// an instance.
        /// </summary>
        public static DocumentService Instance => _instance ?? (_instance = new DocumentService());

        private DocumentService()
        {
        }

        /// <summary>
        /// Returns the Id of the item the server sends back, after that item has been stored
        /// locally so GetTemporaryDocumentItem can find it by that Id.
        /// </summary>
        public async Task<string> UploadTemporaryDocumentItemAsync(Stream file, string fileName)
        {
            Logger.Trace("[DocumentService.UploadTemporaryDocumentItemAsync] Started to upload temporary document item");

            string baseUrl = ApiClient.BaseUrl;
            string resourcePath = "/document/temp";
            var fullUrl = baseUrl + resourcePath;

            using (HttpClient client = new HttpClient())
            {
                try
                {
                    // A new HttpClient is made per call, so the bearer token and app variant
                    // header are set again on every upload.
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", AuthManager.AccessToken);
                    client.DefaultRequestHeaders.Add("appVariantIdentifier", ApiClient.AppVariantId);
                    var multiPartContent = new MultipartFormDataContent();
                    // The whole stream is read into a byte array before sending, so the file is
                    // held in memory.
                    var byteArrayContent = new ByteArrayContent(ApiClient.ReadAsBytes(file));
                    // The file goes in the form field "file", with fileName as the part's file
                    // name.
                    multiPartContent.Add(byteArrayContent, "file", fileName);
                    HttpResponseMessage response = await client.PostAsync(fullUrl, multiPartContent).ConfigureAwait(false);
                    if (response.IsSuccessStatusCode)
                    {
                        var clientTemporaryDocumentItem = JsonConvert.DeserializeObject<ClientTemporaryDocumentItem>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
                        var documentItemId = clientTemporaryDocumentItem.Id;

                        await PersistTemporaryDocumentItemAsync(clientTemporaryDocumentItem).ConfigureAwait(true);
                        return documentItemId;
                    }
                    else
                    {
                        var errorBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        // For example, a 404 gives "Upload failed with status 404 NotFound: "
                        // followed by the response body; the catch below wraps it like any other
                        // error.
                        throw new HttpRequestException("Upload failed with status " + (int)response.StatusCode + " " + response.StatusCode + ": " + errorBody);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error("[DocumentService.UploadTemporaryDocumentItemAsync] Exception: " + e.Message, e);
                    // Catches everything in the try, including the error above and deserialization
                    // or database failures, and rethrows it as DDRequestException built from
                    // decodeException.
                    throw new DDRequestException(decodeException(e));
                }
            }

            // Not reached: a non-success status code is thrown above and rethrown as
            // DDRequestException.
            return null;
        }

        public async Task DeleteTemporaryDocumentItemAsync(string id)
        {
            SharedDocumentApi documentExchange = new SharedDocumentApi();
            try
            {
                Logger.Debug("[DocumentService.DeleteTemporaryDocumentItem] Deleting item " + id);
                await documentExchange.DeleteTemporaryDocumentItemUsingDELETEAsyncWithHttpInfo(id).ConfigureAwait(false);
                // Runs only if the server delete succeeded; if the server call throws, the local
                // copy stays.
                RemoveTemporaryDocumentItem(id);
            }
            catch (Exception e)
            {
                Logger.Error("[DocumentService.DeleteTemporaryDocumentItem] Exception: " + e.Message, e);
                throw new DDRequestException(decodeException(e));
            }
        }

        /*/ ###### OFFLINE DATABASE ########## /*/

        public ClientTemporaryDocumentItem GetTemporaryDocumentItem(string id)
        {
            // Looks the item up by primary key; Realm returns null when no item has that key.
            return BaseDBInstance.RealmInstance.Find<ClientTemporaryDocumentItem>(id);
        }

        private void RemoveTemporaryDocumentItem(string id)
        {
            var realm = BaseDBInstance.RealmInstance;
            // The lookup runs inside the write transaction, and an Id with no local item is
            // skipped without error.
            realm.Write(() =>
            {
                var item = GetTemporaryDocumentItem(id);
                if (item != null)
                {
                    realm.Remove(item);
                }
            });
            // Refresh makes the removal visible through this Realm instance right away.
            realm.Refresh();
        }

        private void RemoveTemporaryDocumentItem(ClientTemporaryDocumentItem temporaryDocumentItem)
        {
            // A null item is ignored; otherwise the item must belong to this Realm.
            if (temporaryDocumentItem == null)
            {
                return;
            }
            var realm = BaseDBInstance.RealmInstance;
            realm.Write(() =>
            {
                realm.Remove(temporaryDocumentItem);
            });
            realm.Refresh();
        }

        private async Task PersistTemporaryDocumentItemAsync(ClientTemporaryDocumentItem temporaryDocumentItem)
        {
            // Expired items are purged only here, so the local store is cleaned only when an
            // upload succeeds.
            RemoveExpiredTemporaryDocumentItems();
            var realm = BaseDBInstance.RealmInstance;
            await realm.WriteAsync(asyncRealm =>
            {
                // The true flag updates an existing item with the same primary key instead of
                // failing on a duplicate.
                asyncRealm.Add(temporaryDocumentItem, true);
            }).ConfigureAwait(true);
            await realm.RefreshAsync().ConfigureAwait(true);
        }

        private void RemoveExpiredTemporaryDocumentItems()
        {
            // Expiry times are compared in UTC milliseconds; an item whose ExpirationTime is 1000
            // is removed when now is 2000, and items with no expiration are never removed.
            long now = DateTimeUtils.toUtcMillis(DateTime.Now);
            var expiredItems =
                from document in BaseDBInstance.RealmInstance.All<ClientTemporaryDocumentItem>()
                where document.ExpirationTime != null && document.ExpirationTime < now
                select document;

            foreach (var temporaryDocumentItem in expiredItems)
            {
                Logger.Debug(
                    $"[DocumentService.RemoveExpiredTemporaryDocumentItems] Removing expired item {temporaryDocumentItem.Id} which expired at {temporaryDocumentItem.ExpirationTime} (now {now})");
                // Each expired item is removed in its own write transaction.
                RemoveTemporaryDocumentItem(temporaryDocumentItem);
            }
        }
    }
}
