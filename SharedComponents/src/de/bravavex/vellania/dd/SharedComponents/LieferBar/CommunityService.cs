/*
 * Manages the app's communities: a singleton fetches them from the Swagger-generated API, upserts
 * them into the Realm database and answers later lookups from that local copy. The selected
 * community id is kept in Xamarin.Essentials Preferences behind the static communityId property.
 * Its setter is ignored while HasFixedCommunity is set; otherwise it stores the id and raises
 * CommunityChanged. The bulk community fetch and the contact fetch report success, and the bulk
 * fetch also reports a decoded error, to subscribers of communitiesUpdated. Contacts are stored
 * tagged with the community they were fetched for, so GetCurrentCommunityContacts can filter them
 * against the current communityId.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RENLAVO.AppComponents.Service;
using RENLAVO.PlatformComponents.Service;
using Xamarin.Essentials;
using IO.Swagger.Api;
using IO.Swagger.Client;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using IO.Swagger.Model;
using Realms;
using System.Linq;
using RENLAVO.PlatformComponents.Authentication;

namespace de.bravavex.vellania.dd.SharedComponents.LieferBar
{
    public class CommunityService : BaseService
    {
        private static CommunityService _instance;
        /// <summary>
        /// Created on first access and reused afterwards. The private constructor keeps callers on
        /// this one instance, which the static communityId property also reads its flags from.
        /// </summary>
        public static CommunityService Instance
        {
            get { return _instance ??= new CommunityService(); }
        }

        private CommunityService()
        { }

        /// <summary>
        /// Preferences key under which the selected community id is stored.
        /// </summary>
        const string communityIdKey = "communityId";

        /// <summary>
        /// Nothing assigns this, so it is null, and communityId reads null until an id has been
        /// stored.
        /// </summary>
        static readonly string communityIdKeyDefault;

        /// <summary>
        /// A public delegate field rather than an event, so outside code can also assign or invoke
        /// it directly. It is raised with an empty CommunitiesUpdated on success and with Error set
        /// when the bulk fetch fails.
        /// </summary>
        public EventHandler<CommunitiesUpdated> communitiesUpdated;

        /// <summary>
        /// When true, assignments to communityId are dropped without storing anything or notifying.
        /// </summary>
        public bool HasFixedCommunity { get; set; }
        public string DefaultCommuntityId { get; set; }
        public bool IsDemoMode { get; set; }

        public event EventHandler CommunityChanged;

        public static string communityId
        {
            get => Preferences.Get(communityIdKey, communityIdKeyDefault);
            set
            {
                if (Instance.HasFixedCommunity)
                {
                    return;
                }
                // The id is stored before notifying, so CommunityChanged handlers that read
                // communityId already see the new value.
                Preferences.Set(communityIdKey, value);
                Instance.NotifyCommunityChanged();
            }
        }

        public void NotifyCommunityChanged()
        {
            try
            {
                // Raised with a null sender. A NullReferenceException during the invocation is
                // swallowed, so it does not propagate into the communityId setter.
                CommunityChanged?.InvokeSafely(null, EventArgs.Empty);
            }
            catch (NullReferenceException)
            {
            }
        }

        /// <summary>
        /// Downloads every community for ApiClient.AppVariantId, upserts them into Realm, then
        /// notifies listeners. A failed request is turned into an error notification through
        /// decodeException and is not rethrown, so the task still completes normally.
        /// </summary>
        public async Task fetchAllCommunityData()
        {
            SharedappApi apiInstance = new SharedappApi();
            List<Community> items = null;
            try
            {
                Logger.AlwaysInfo("Fetching all community data");
                var result = await apiInstance
                        .GetAllCommunitiesForAppVariantUsingGETAsyncWithHttpInfo(ApiClient.AppVariantId);
                items = result.Data;
                // persistAllCommunityData logs its own exceptions and does not rethrow them, so
                // listeners are told of success even if storing failed.
                persistAllCommunityData(items);
                Logger.Trace("[fetchAllCommunityData] Response Data: " + items);
                communitiesUpdated?.Invoke(this, new CommunitiesUpdated());
            }
            catch (Exception e)
            {
                communitiesUpdated?.Invoke(this, new CommunitiesUpdated(
                    decodeException(e)));
                Logger.Error("[fetchAllCommunityData] Exception: " + e.Message, e);
            }
        }

        /// <summary>
        /// Nothing is persisted here. When the request throws, the result is null rather than an
        /// empty list, so callers must check for null.
        /// </summary>
        public async Task<List<Community>> fetchSelectedCommunities()
        {
            SharedappApi apiInstance = new SharedappApi();
            List<Community> items = null;
            try
            {
                Logger.AlwaysInfo("Fetching selected communities");
                var result = await apiInstance.GetAllSelectedForAppVariantUsingGETAsyncWithHttpInfo(ApiClient.AppVariantId);
                items = result.Data;
                Logger.Trace("[fetchSelectedCommunities] Response Data: " + items);
            }
            catch (Exception e)
            {
                Logger.Error("[fetchSelectedCommunities] Exception: " + e.Message, e);
            }
            return items;
        }

        /// <summary>
        /// No try/catch here, so exceptions from the request reach the caller. A non-200 status is
        /// only logged and yields null.
        /// </summary>
        public async Task<Community> fetchCommunityByID(string cid)
        {
            ParticipantscommunityApi apiInstance = new ParticipantscommunityApi();
            Community community = null;
            string _id = cid;
            Logger.Debug("Fetching community (id: " + cid + ")");
            var result = await apiInstance.GetCommunityUsingGETAsyncWithHttpInfo(_id);
            if (result.StatusCode == 200)
            {
                community = result.Data;
                Logger.Trace("[fetchCommunityByID] Response Data: " + community);
            }
            else
            {
                Logger.Error("[fetchCommunityByID] Network issue code: " + result.StatusCode);
            }
            return community;
        }

        [Obsolete("fetchNearestCommunity is deprecated, please use GetNearestPersistedCommunity instead.")]
        public async Task<Community> fetchNearestCommunity(double latitude, double longitude)
        {
            ParticipantscommunityApi apiInstance = new ParticipantscommunityApi();
            Community community = null;
            double _latitude = latitude;
            double _longitude = longitude;
            bool _appVariantOnly = false;
            Logger.AlwaysInfo("Fetching nearest community");
            var result = await apiInstance.FindNearestCommunityUsingGETAsyncWithHttpInfo(latitude: _latitude, longitude: _longitude, strict: _appVariantOnly);
            if (result.StatusCode == 200)
            {
                community = result.Data;
                // Only a non-null result overwrites the stored id, and only while
                // HasFixedCommunity is false. persistCommunityData returns early on null.
                if (community != null)
                {
                    communityId = community.Id;
                }
                persistCommunityData(community);
                Logger.Trace("[fetchNearestCommunity] Response Data: " + community);
            }
            else
            {
                Logger.Error("[fetchNearestCommunity] Network issue code: " + result.StatusCode);
            }
            return community;
        }

        [Obsolete("fetchNearestCommunity is deprecated, please use GetNearestPersistedCommunity instead.")]
        public async Task<Community> fetchNearestCommunity()
        {
            Location location = await LocationService.LoadCurrentPositionAsync();
            // Without a position, the search uses latitude 0 and longitude 0 instead of failing.
            if (location == null)
            {
                location = new Location
                {
                    Latitude = 0,
                    Longitude = 0
                };
            }
            return await fetchNearestCommunity(latitude: location.Latitude, longitude: location.Longitude);
        }

        /// <summary>
        /// Returns null without a request when logged out. A failed request is logged and also
        /// yields null, so callers cannot tell the two cases apart.
        /// </summary>
        public async Task<Community> FetchHomeCommunity()
        {
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return null;
            }
            ParticipantscommunityApi apiInstance = new ParticipantscommunityApi();
            Community community = null;
            try
            {
                Logger.Debug("Fetching home community");
                var result = await apiInstance.GetHomeCommunityUsingGETAsyncWithHttpInfo();
                community = result.Data;
                Logger.Trace("[FetchHomeCommunity] Response Data: " + community);
            }
            catch (Exception e)
            {
                Logger.Error("[FetchHomeCommunity] Exception: " + e.Message, e);
            }
            return community;
        }

        /// <summary>
        /// Prefers the home community, but only when a copy is already in Realm. Otherwise it falls
        /// back to the server's selected list, which may itself be null. For example, when logged
        /// out FetchHomeCommunity returns null, so the selected communities are returned.
        /// </summary>
        public async Task<List<Community>> FetchHomeCommunityOrSelectedCommunities()
        {
            var homeCommunity = await FetchHomeCommunity();
            if (homeCommunity != null)
            {
                // The server's object is swapped for the persisted Realm object with the same id.
                // If that id was never persisted, the method falls back to the selected
                // communities.
                var _homeCommunity = this.fetchCommunityByIDFromDB(homeCommunity.Id);
                if (_homeCommunity != null)
                {
                    List<Community> communities = new List<Community>();
                    communities.Add(_homeCommunity);
                    return communities;
                }
            }
            return await fetchSelectedCommunities();
        }

        /// <summary>
        /// Works only on persisted data, with no network call. It performs a linear scan for the
        /// smallest distance from the given point to each community center.
        /// </summary>
        public Community GetNearestPersistedCommunity(double latitude, double longitude)
        {
            Location location = new Location(latitude,longitude);

            List<Community> items = fetchCommunitiesDataFromDB();
            Community community = null;
            // -1 marks "no candidate yet". Because distances are non-negative, the first community
            // with a center always wins its comparison. With distances 5, 3 and 8, the community
            // at 3 is returned.
            double minDist = -1;
            foreach (var entry in items)
            {
                // Communities without a center are skipped. If none has one, null is returned.
                if (entry?.Center != null) {
                    var distance = LocationService.GetDistance(location, new Location(entry.Center?.Latitude ?? 0, entry.Center?.Longitude ?? 0));
                    if(minDist < 0 || distance < minDist)
                    {
                        community = entry;
                        minDist = distance;
                    }
                }
            }
            return community;
        }

        /// <summary>
        /// All upserts run inside one write transaction. Add with update: true replaces an object
        /// that has the same primary key instead of throwing on a duplicate. A null list throws
        /// inside the try and is only logged.
        /// </summary>
        public void persistAllCommunityData(List<Community> communitiesDataList)
        {
            try
            {
                Realm _newRealm = Realm.GetInstance(BaseDBInstance.RealmInstance.Config);
                _newRealm.Write(() =>  
                {
                    foreach (var community in communitiesDataList)
                    {
                        community.populateRealmCompatibleListsAndEnums();
                        _newRealm.Add(community, update: true);
                    }
                });
                // Refresh advances this Realm instance to the latest version after the write.
                _newRealm.Refresh();
            }
            catch (Exception e)
            {
                Logger.Error("persistAllCommuntyData Data Exception: " + e.Message);
            }
            return;
        }
        public void persistCommunityData(Community communityData)
        {
            if (communityData == null)
            {
                return;
            }
            try
            {
                Realm _newRealm = Realm.GetInstance(BaseDBInstance.RealmInstance.Config);
                _newRealm.Write(() =>
                {
                    communityData.populateRealmCompatibleListsAndEnums();
                    _newRealm.Add(communityData, update: true);
                });
                _newRealm.Refresh();
            }
            catch (Exception e)
            {
                Logger.Error("[persistCommunityData] Exception: " + e.Message);
            }
            return;
        }

        /// <summary>
        /// Copies the live query results into a plain List. The elements are still Realm-managed
        /// objects, bound to the thread of this Realm instance.
        /// </summary>
        public List<Community> fetchCommunitiesDataFromDB()
        {
            Realm realm = Realm.GetInstance(BaseDBInstance.RealmInstance.Config);

            var dbCommunitiesData = realm.All<Community>();
            var _dbCommunitiesData = new List<Community>();
            foreach (var _data in dbCommunitiesData)
            {
                _dbCommunitiesData.Add(_data);
            }
            Logger.Debug("[SIZE OF DB COMMUNITIES DATA LIST FETCHED] : " + _dbCommunitiesData.Count);
            return _dbCommunitiesData;
        }

        /// <summary>
        /// Find looks up by primary key and returns null when no object matches. The guard returns
        /// early for a null id.
        /// </summary>
        public Community fetchCommunityByIDFromDB(string id)
        {
            if (id == null)
            {
                return null;
            }
            Realm realm = Realm.GetInstance(BaseDBInstance.RealmInstance.Config);
            return realm.Find<Community>(id);
        }

        /// <summary>
        /// A null id falls back to the stored communityId. Listeners are notified only after a 200
        /// response; failures are only logged.
        /// </summary>
        public async Task FetchCommunityContacts(string forCommunityId)
        {
            if (forCommunityId == null)
            {
                forCommunityId = communityId;
            }

            ParticipantsCommunityContactApi apiInstance = new ParticipantsCommunityContactApi();
            List<ClientPerson> persons = null;
            try
            {
                Logger.Debug("Fetching community contacts");
                var result = await apiInstance.GetContactPersonsUsingGETAsyncWithHttpInfo(forCommunityId);
                if (result.StatusCode == 200)
                {
                    persons = result.Data;
                    // The id used for the request is stored on each person, which is what
                    // GetCurrentCommunityContacts later filters on.
                    PersistCommunityContacts(persons, forCommunityId);
                    Logger.Log("[FetchCommunityContacts] Response Data: " + persons);
                    communitiesUpdated?.Invoke(this, new CommunitiesUpdated());
                }
                else
                {
                    Logger.Log("[FetchCommunityContacts] Network issue code: " + result.StatusCode, LogLevel.ERROR);
                }
            }
            catch (Exception e)
            {
                Logger.Log("[FetchCommunityContacts] Exception: " + e.Message, LogLevel.ERROR, e);
            }
        }


        /// <summary>
        /// Uses the same upsert pattern as persistAllCommunityData. SupervisedCommunity is set
        /// inside the transaction before Add, so the stored copy carries the tag.
        /// </summary>
        void PersistCommunityContacts(List<ClientPerson> persons, string supervisedCommunityId)
        {
            try
            {
                Realm _newRealm = Realm.GetInstance(BaseDBInstance.RealmInstance.Config);
                _newRealm.Write(() =>
                {
                    foreach (var community in persons)
                    {
                        community.populateRealmCompatibleListsAndEnums();
                        community.SupervisedCommunity = supervisedCommunityId;
                        _newRealm.Add(community, update: true);
                    }
                });
                _newRealm.Refresh();
            }
            catch (Exception e)
            {
                Logger.Error("persistAllCommuntyData Data Exception: " + e.Message);
            }
            return;
        }

        /// <summary>
        /// Loads all stored persons and filters them in memory with LINQ. When communityId is null,
        /// no person matches and an empty list is returned.
        /// </summary>
        public List<ClientPerson> GetCurrentCommunityContacts()
        {
            Realm realm = Realm.GetInstance(BaseDBInstance.RealmInstance.Config);

            var dbCommunitiesData = realm.All<ClientPerson>();         
            return dbCommunitiesData.Where(p => p.SupervisedCommunity != null && p.SupervisedCommunity.Equals(communityId)).ToList();            
        }

        public ClientPerson GetCurrentCommunityContact()
        {
            // First throws InvalidOperationException when no contact belongs to the current
            // community.
            return GetCurrentCommunityContacts().First();
        }

        /// <summary>
        /// Payload for communitiesUpdated. Error is null on success and holds the decoded error
        /// when the bulk fetch fails.
        /// </summary>
        public class CommunitiesUpdated
        {
            public CommunitiesUpdated()
            {
            }

            public CommunitiesUpdated(ErrorResponse error)
            {
                Error = error;
            }

            public ErrorResponse Error { get; set; }
        }
    }
}
