/*
 * Fetches the user's available and achieved achievements, upserts them into Realm, and signals
 * completion through the achievementsUpdated handler on the UI thread.
 * fetchAllAchievementsDataFromDB reads the stored achievements back as a plain list. Unlike the
 * fetch, persisting catches and logs its own errors, so a failed write still ends in a success
 * notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using IO.Swagger.Api;
using IO.Swagger.Client;
using IO.Swagger.Model;
using Realms;
using Xamarin.Forms;

namespace de.bravavex.vellania.dd.SharedComponents.Service
{
    public class ScoreAchievementService : BaseService
    {
        private static ScoreAchievementService _instance;
        public static ScoreAchievementService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ScoreAchievementService();
                }

                return _instance;
            }
        }

        /// <summary>
        /// The payload for achievementsUpdated: Error is null on success and holds the decoded
        /// server error when the request fails.
        /// </summary>
        public class AchievementsUpdated
        {
            public AchievementsUpdated()
            {
            }

            public AchievementsUpdated(ErrorResponse error)
            {
                Error = error;
            }

            public ErrorResponse Error { get; set; }
        }

        /// <summary>
        /// A public delegate field rather than an event; it is raised only from
        /// FetchAvailableAchievedAchievementDataAsync, always on the main thread.
        /// </summary>
        public EventHandler<AchievementsUpdated> achievementsUpdated;

        private ScoreAchievementService()
        {

        }

        public async Task FetchAvailableAchievedAchievementDataAsync()
        {
            // When the user is logged out the method returns without making a request and without
            // invoking achievementsUpdated.
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return;
            }
            
            ScoreachievementApi api = new ScoreachievementApi();
            List<ClientAchievement> respList = null;
            try
            {
                ApiResponse<List<ClientAchievement>> response = await
                    api.GetAvailableAndAchievedAchievementsUsingGET7AsyncWithHttpInfo();
                respList = response.Data;
                // Persisting happens before the notification. Because persistAchievementData
                // swallows its own exceptions, the success branch is taken even when the Realm
                // write fails.
                persistAchievementData(respList);
                Logger.Trace("[fetchAvailableAchieved_AchievementData] Response Data: " + respList);
                Device.BeginInvokeOnMainThread(() =>
                {                    
                    achievementsUpdated?.Invoke(this, new AchievementsUpdated());
                });
            }
            catch (Exception exception)
            {
                Logger.Error("[fetchAvailableAchieved_AchievementData] Exception: " + exception.Message, exception);
                Device.BeginInvokeOnMainThread(() =>
                {
                    achievementsUpdated?.Invoke(this, new AchievementsUpdated(decodeException(exception)));
                });
            }
        }
        
        public void persistAchievementData(List<ClientAchievement> achievementData)
        {
            Realm _newRealm;
            try
            {
                _newRealm = BaseDBInstance.RealmInstance;

                // All the items are written in one transaction. A null list throws inside the
                // write, and that exception is caught and logged below.
                _newRealm.Write(() =>
                {
                    foreach (ClientAchievement item in achievementData)
                    {
                        item.populateRealmCompatibleListsAndEnums();
                        // Passing true upserts each achievement by primary key, so a refetch
                        // replaces the stored achievements instead of duplicating them.
                        _newRealm.Add(item, true);
                    }
                });
                _newRealm.Refresh();
            }
            catch (Exception exception)
            {
                Logger.Error("[persistAchievementData] Exception: " + exception.Message, exception);
            }
            
        }
        
        /// <summary>
        /// Returns an empty list rather than null when nothing is stored; unlike the account read,
        /// it does not rebuild any entries on the objects it returns.
        /// </summary>
        public List<ClientAchievement> fetchAllAchievementsDataFromDB()
        {
            IQueryable<ClientAchievement> results = BaseDBInstance.RealmInstance.All<ClientAchievement>();
            List<ClientAchievement> listAchievements = new List<ClientAchievement>();
            foreach (ClientAchievement achievement in results)
            {
                listAchievements.Add(achievement);
            }
            Logger.Debug("[SIZE OF DB ACHIEVEMENT DATA LIST FETCHED] : " + listAchievements.Count);                       
            return listAchievements;
        }
    }
}
