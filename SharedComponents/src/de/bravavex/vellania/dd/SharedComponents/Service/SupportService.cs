/*
 * Downloads support contact persons through the generated Swagger API and caches them in the
 * shared Realm database; all getters read only from that local cache. FetchSupporterAsync drives
 * the loading. It always asks the server for the default contact first, and asks for the full
 * contact list only when no default is stored afterwards. Fetch failures are logged and swallowed,
 * which leaves the previous cache in place. The two persist methods each replace their part of the
 * cache in one Realm write transaction.
 */
using System.Linq;
using Realms;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Service;
using System;
using IO.Swagger.Api;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace de.bravavex.vellania.dd.SharedComponents.Service
{
    public class SupportService

    {
        private static SupportService _instance;


        public static SupportService Instance
        {
            // Created on first access; later accesses return the same instance.
            get { return _instance ?? (_instance = new SupportService()); }
        }
        private SupportService()
        {
        }

        public async Task FetchSupporterAsync()
        {
            // The null check after this reads the local store. A default contact saved during an
            // earlier fetch therefore also skips the list download, even if this fetch failed.
            await FetchDefaultSupportContactAsync();
            //if not set, load all support contacts
            if (GetDefaultSupportContact() == null) await FetchSupportContactsAsync();
        }

        public async Task FetchSupportContactsAsync()
        {
            try
            {
                IParticipantsSupportApi participantsSupportApi = new ParticipantsSupportApi();
                ApiResponse<List<ClientContactPerson>> responseData =
                    await participantsSupportApi.GetContactPersonsUsingGET1AsyncWithHttpInfo();
                Logger.Trace($"[SupportService.FetchSupportContacts] responseData: {responseData?.Data}", null);
                // A null response or null data leaves the cached contacts unchanged.
                if (responseData?.Data != null)
                    await PersistSupportContactsAsync(responseData.Data);
            }
            catch (Exception e)
            {
                Logger.Error($"[SupportService.FetchSupportContacts] exception: {e.Message}", e);
            }
        }
        public async Task FetchDefaultSupportContactAsync()
        {
            try
            {
                IParticipantsSupportApi participantsSupportApi = new ParticipantsSupportApi();
                ApiResponse<ClientContactPerson> responseData =
                    await participantsSupportApi.GetDefaultContactPersonUsingGETAsyncWithHttpInfo();
                Logger.Trace($"[SupportService.FetchDefaultSupportContact] responseData: {responseData?.Data}", null);
                if (responseData?.Data != null)
                    await PersistDefaultSupportContactAsync(responseData.Data);
            }
            catch (Exception e)
            {
                Logger.Error($"[SupportService.FetchDefaultSupportContact] exception: {e.Message}", e);
            }
        }

        /// <summary>
        /// Clears every stored contact, including the one flagged as default, before adding the new
        /// list. Afterwards GetDefaultSupportContact finds something only if a stored contact still
        /// has IsDefaultSupporter set. Because of update: true, list entries sharing a primary key
        /// overwrite each other, and the last one wins.
        /// </summary>
        public async Task PersistSupportContactsAsync(List<ClientContactPerson> contacts)
        {
            Realm realm = BaseDBInstance.RealmInstance;
            await realm.WriteAsync((asyncRealm) =>
            {
                Logger.Trace("[SupportService.PersistSupportContacts] deleting old support contacts");
                asyncRealm.RemoveAll<ClientContactPerson>();
                Logger.Trace($"[SupportService.PersistSupportContacts] storing {contacts.Count} support contacts");
                foreach (var contact in contacts)
                {
                    ClientContactPerson realmContact = contact.PrepareForRealm();
                    asyncRealm.Add(realmContact, update: true);
                }
                asyncRealm.Refresh();
            });
            // Refreshes the caller's Realm instance so that reads right after the await see the
            // committed contacts.
            realm.Refresh();
        }
        public async Task PersistDefaultSupportContactAsync(ClientContactPerson contact)
        {
            Realm realm = BaseDBInstance.RealmInstance;
            await realm.WriteAsync((asyncRealm) =>
            {
                Logger.Trace("[SupportService.PersistDefaultSupportContact] deleting old default support contacts");
                //only one default support contact possible
                asyncRealm.RemoveRange(asyncRealm.All<ClientContactPerson>().Where(p =>p.IsDefaultSupporter));
                Logger.Trace("[SupportService.PersistDefaultSupportContact] saving default support contact");
                //save new default contact
                var realmContact = contact.PrepareForRealm();
                // Set after PrepareForRealm, so the saved object is marked as default whatever the
                // server sent.
                realmContact.IsDefaultSupporter = true;
                // If this person is already stored from the list under the same key, that row is
                // replaced and becomes the flagged default.
                asyncRealm.Add(realmContact, update: true);
                asyncRealm.Refresh();
            });
            realm.Refresh();
        }

        public List<ClientContactPerson> GetSupportContacts()
        {
            return BaseDBInstance.RealmInstance.All<ClientContactPerson>().ToList();
        }

        public ClientContactPerson GetDefaultSupportContact()
        {
            return BaseDBInstance.RealmInstance.All<ClientContactPerson>().FirstOrDefault(p =>p.IsDefaultSupporter);
        }

        /// <summary>
        /// Returns the default contact, or else the first stored contact, or null when the cache is
        /// empty.
        /// </summary>
        public ClientContactPerson GetCurrentSupportContact()
        {
            return GetDefaultSupportContact() ?? GetSupportContacts().FirstOrDefault();
        }
    }
}
