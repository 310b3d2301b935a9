/*
 * Keeps a signed-in user's key/value entries, grouped by category, in step between a remote
 * shared-user-data API and the local Realm database. Each public async method checks the login
 * state and calls the generated API client. Writes are then followed by a re-fetch of the key or
 * category, so the stored row is the server's copy. Deletes remove the matching Realm rows only
 * after the server call returns. Fetch results and failures reach callers through two events
 * rather than return values, and caught exceptions are logged instead of rethrown. All work goes
 * through one lazily created shared instance.
 */
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using de.bravavex.vellania.dd.BaseComponents;
using IO.Swagger.Api;
using IO.Swagger.Model;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace RENLAVO.PlatformComponents.Service.UserData
{
    /// <summary>
    /// This is used to synchronize data with the server. <br />
    /// Categories are like, for example, reviews or read_posts
    /// </summary>
    public class UserDataService : BaseService
    {
        /// <summary>
        /// Created on the first read of Instance and reused after that.
        /// </summary>
        private static UserDataService _instance;

        public static UserDataService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UserDataService();
                }
                return _instance;
            }
        }

        #region Events
        /// <summary>
        /// Sent for a single-key fetch. On success Value holds the stored value and Error is null.
        /// On failure Error is set and Value is left empty.
        /// </summary>
        public class UserDataEntryReceivedEventArgs : EventArgs
        {
            public string Category { get; set; }
            public string Key { get; set; }
            public string Value { get; set; }
            public ErrorResponse Error { get; set; }
        }

        /// <summary>
        /// Sent for a whole-category fetch. A null Error means the category's entries were written
        /// to Realm.
        /// </summary>
        public class UserDataCategoryReceivedEventArgs : EventArgs
        {
            public string Category { get; set; }
            public ErrorResponse Error { get; set; }
        }

        // events to tell the outside world about download results
        public event EventHandler<UserDataEntryReceivedEventArgs> UserDataEntryReceivedEvent;
        /// <summary>
        /// Raised by PersistUserData or by a failed category fetch. UserDataEntryReceivedEvent is
        /// the single-key counterpart.
        /// </summary>
        public event EventHandler<UserDataCategoryReceivedEventArgs> UserDataCategoryReceivedEvent;
        #endregion

        /// <summary>
        /// Private so that Instance is the only way to obtain the service.
        /// </summary>
        private UserDataService() : base()
        {
        }

        #region persist to db

        /// <summary>
        /// Upserts all fetched entries of one category inside a single Realm write transaction,
        /// then reports the outcome through UserDataCategoryReceivedEvent.
        /// </summary>
        private void PersistUserData(List<ClientUserDataKeyValueEntry> entries)
        {
            // Read before the try from the first entry. An empty or null list therefore reports a
            // null category. With a null list, the ForEach below throws and the failure event
            // carries that null category.
            string category = entries?.FirstOrDefault()?.Category;
            try
            {
                Realm realm = BaseDBInstance.RealmInstance;
                realm.Write(() =>
                {
                    // update: true overwrites rows that share an entry's primary key instead of
                    // failing, so repeated fetches of the same category do not collide.
                    entries.ForEach(entry => realm.Add(entry, update: true));
                });

                // Refreshing before the event is raised lets handlers that query through
                // GetUserData see the rows just written.
                realm.Refresh();
                UserDataCategoryReceivedEvent?.InvokeSafely(this, new UserDataCategoryReceivedEventArgs() { Category = category });
            }
            catch (Exception ex)
            {
                Logger.Error("persistUserData Exception: " + ex.Message, ex);
                UserDataCategoryReceivedEvent?.InvokeSafely(this, new UserDataCategoryReceivedEventArgs()
                {
                    Category = category,
                    Error = decodeException(ex)
                });
            }
        }

        /// <summary>
        /// Category, key and value are captured before the write so that both the success and
        /// failure events can name them without reading the entry again.
        /// </summary>
        private void PersistUserData(ClientUserDataKeyValueEntry entry)
        {
            string category = entry.Category;
            string key = entry.Key;
            string value = entry.Value;
            try
            {
                Realm realm = BaseDBInstance.RealmInstance;
                realm.Write(() =>
                {
                    realm.Add(entry, update: true);
                });
                realm.Refresh();
                UserDataEntryReceivedEvent?.InvokeSafely(this, new UserDataEntryReceivedEventArgs()
                {
                    Category = category,
                    Key = key,
                    Value = value
                });
            }
            catch (Exception ex)
            {
                Logger.Error("persistUserData Exception: " + ex.Message, ex);
                UserDataEntryReceivedEvent?.InvokeSafely(this, new UserDataEntryReceivedEventArgs()
                {
                    Category = category,
                    Key = key,
                    Error = decodeException(ex)
                });
            }
        }

        /// <summary>
        /// Deletes entries that GetUserData returned, so they are already objects of this Realm.
        /// Failures are only logged and no event is raised.
        /// </summary>
        private void RemoveUserData(List<ClientUserDataKeyValueEntry> entries)
        {
            try
            {
                Realm realm = BaseDBInstance.RealmInstance;
                realm.Write(() =>
                {
                    foreach (ClientUserDataKeyValueEntry entry in entries)
                    {
                        realm.Remove(entry);
                    }
                });
                realm.Refresh();
            }
            catch (Exception ex)
            {
                Logger.Error($"{nameof(RemoveUserData)} Exception: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Single-entry form used by the key delete. Like the list form, it reports errors only to
        /// the log.
        /// </summary>
        private void RemoveUserData(ClientUserDataKeyValueEntry entry)
        {
            try
            {
                Realm realm = BaseDBInstance.RealmInstance;
                realm.Write(() =>
                {
                    realm.Remove(entry);
                });
                realm.Refresh();
            }
            catch (Exception ex)
            {
                Logger.Error($"{nameof(RemoveUserData)} Exception: " + ex.Message, ex);
            }
        }
        #endregion

        #region rest

        /// <summary>
        /// For a given category this function download all entries for the current user from server and stores it db
        /// </summary>
        /// <param name="category"></param>
        /// <param name="since">since worked on the server differently so it no longer works in this version!</param>
        /// <returns></returns>
        public async Task FetchUserDataForCategoryAsync(string category, long since = 0)
        {
            // When no user is logged in the method returns silently and raises no event, so
            // listeners receive nothing for this call.
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return;
            }
            ShareduserdataApi api = new ShareduserdataApi();
            List<ClientUserDataKeyValueEntry> response = null;
            try
            {
                // Data is the deserialized response body. The since value is forwarded unchanged.
                response = (await api.GetKeyValueEntriesUsingGETAsyncWithHttpInfo(category, null, since)).Data;
                // Category is set from the request on every item so each stored row is found by
                // GetUserData(category), whatever the response carried. A null response makes this
                // line throw, and the catch reports the error.
                response.ForEach(item =>
                {
                    item.Category = category;
                });
                // PersistUserData raises the success or failure event itself. This method raises
                // one only when the request or the loop above fails.
                PersistUserData(response);
                Logger.Trace("Response Data: " + response);
            }
            catch (Exception e)
            {
                Logger.Error($"Exception: " + e.Message, e);
                UserDataCategoryReceivedEvent?.InvokeSafely(this, new UserDataCategoryReceivedEventArgs()
                {
                    Category = category,
                    Error = decodeException(e)
                });
            }
        }



        /// <summary>
        /// For a given category and key this function download the value for the current user from server and stores it db
        /// </summary>
        /// <param name="category"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public async Task FetchUserDataForCategoryAndKeyAsync(string category, string key)
        {
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return;
            }

            ShareduserdataApi api = new ShareduserdataApi();

            ClientUserDataKeyValueEntry response = null;

            try
            {
                // A null Data makes the next line throw, which lands in the catch and is reported
                // as an entry error.
                response = (await api.GetValueUsingGETAsyncWithHttpInfo(category, key)).Data;
                response.Category = category;
                // Raises UserDataEntryReceivedEvent with the value the server returned, not the
                // one a caller may have just posted.
                PersistUserData(response);
                Logger.Trace("[FetchUserDataForCategoryAndKey] Response Data: " + response);
            }
            catch (Exception e)
            {
                Logger.Error("FetchUserDataForCategoryAndKey Exception: " + e.Message, e);
                UserDataEntryReceivedEvent?.InvokeSafely(this, new UserDataEntryReceivedEventArgs()
                {
                    Category = category,
                    Key = key,
                    Error = decodeException(e)
                });
            }
        }

        /// <summary>
        /// This will store a single user data element to the server
        /// </summary>
        public async Task StoreUserDataAsync(string category, string key, string value)
        {
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return;
            }
            ShareduserdataApi api = new ShareduserdataApi();
            try
            {
                // If the POST throws, the re-fetch below is skipped and the failure is only
                // logged, with no event.
                await api.SetValueOfKeyUsingPOSTAsyncWithHttpInfo(category, key, value);
                // The re-fetch stores the server's copy in Realm and raises
                // UserDataEntryReceivedEvent, which is how callers learn that the store finished.
                await FetchUserDataForCategoryAndKeyAsync(category, key);
                Logger.Debug("StoreUserData stored");
            }
            catch (Exception e)
            {
                Logger.Error($"[StoreUserData] Exception: " + e.Message, e);
            }
        }

        /// <summary>
        /// This stores a list of boolean values with a common category on the server
        /// </summary>
        public async Task StoreUserDataListAsync(string category, List<string> keys)
        {
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return;
            }
            ShareduserdataApi api = new ShareduserdataApi();
            // Keys are posted one at a time, each with the literal value "true". A failing key is
            // logged and the loop moves on to the next one.
            foreach (string key in keys)
            {
                try
                {
                    await api.SetValueOfKeyUsingPOSTAsyncWithHttpInfo(category, key, "true");
                    Logger.Debug("[StoreUserDataList] stored");
                }
                catch (Exception e)
                {
                    Logger.Error($"[StoreUserDataList] Exception: " + e.Message, e);
                }
            }
            // Runs once after all posts, even if some failed, so Realm mirrors what the server
            // accepted. For example, keys ["a","b"] with "b" failing leave only "a" stored
            // locally, and one category event is raised.
            await FetchUserDataForCategoryAsync(category);
        }

        /// <summary>
        /// This stores a key value map to a category on the server
        /// </summary>
        public async Task StoreUserDataMapAsync(string category, Dictionary<string, string> keyValuePairs)
        {
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return;
            }
            ShareduserdataApi api = new ShareduserdataApi();
            // Same per-entry posting as StoreUserDataListAsync, but each key keeps its own value.
            // Failed pairs are skipped and the category is re-fetched afterwards.
            foreach (KeyValuePair<string, string> current in keyValuePairs)
            {
                try
                {
                    await api.SetValueOfKeyUsingPOSTAsyncWithHttpInfo(category, current.Key, current.Value);
                    Logger.Debug("[StoreUserDataMap] stored");
                }
                catch (Exception e)
                {
                    Logger.Error($"[StoreUserDataMap] Exception: " + e.Message, e);
                }
            }
            //Store in db
            await FetchUserDataForCategoryAsync(category);
        }
        #endregion


        /// <summary>
        /// Deletes the UserData entry on server and realm by its category and key
        /// </summary>
        /// <param name="category"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public async Task DeleteUserDataAsync(string category, string key)
        {
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return;
            }
            ShareduserdataApi api = new ShareduserdataApi();
            try
            {
                // Only when the server delete returns does the next line remove the local row. A
                // server failure leaves Realm unchanged.
                await api.RemoveKeyValueUsingDELETEAsyncWithHttpInfo(category, key);
                RemoveUserData(GetUserData(category, key));
                Logger.Debug("[DeleteUserData] removed");
            }
            catch (Exception e)
            {
                Logger.Error($"[DeleteUserData] Exception: " + e.Message, e);
            }
        }

        /// <summary>
        /// Deletes the UserData entry on server
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        public async Task DeleteUserDataAsync(string category)
        {
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return;
            }
            ShareduserdataApi api = new ShareduserdataApi();
            try
            {
                await api.RemoveCategoryUsingDELETEAsyncWithHttpInfo(category);
                // Removes every local row of the category, as returned by GetUserData(category).
                RemoveUserData(GetUserData(category));
                Logger.Debug("[DeleteUserData] removed");
            }
            catch (Exception e)
            {
                Logger.Error($"[DeleteUserData] Exception: " + e.Message, e);
            }
        }

        /// <summary>
        /// Reads from the shared Realm instance and returns null when no row matches both category
        /// and key.
        /// </summary>
        public ClientUserDataKeyValueEntry GetUserData(string category, string key)
        {
            return BaseDBInstance.RealmInstance.All<ClientUserDataKeyValueEntry>().FirstOrDefault(u => u.Category.Equals(category)
             && u.Key.Equals(key));
        }

        /// <summary>
        /// Materialized with ToList, so an unmatched category gives an empty list. The elements are
        /// still Realm objects, which is what RemoveUserData needs.
        /// </summary>
        public List<ClientUserDataKeyValueEntry> GetUserData(string category)
        {
            return BaseDBInstance.RealmInstance.All<ClientUserDataKeyValueEntry>().Where(u => u.Category.Equals(category)).ToList();
        }
    }
}
