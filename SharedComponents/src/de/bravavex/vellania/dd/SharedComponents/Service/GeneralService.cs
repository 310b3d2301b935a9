using IO.Swagger.Model;
using RENLAVO.PlatformComponents.Service;

#nullable enable
namespace de.bravavex.vellania.dd.SharedComponents.Service {
    /// <summary>
    /// This class is responsible for handling database specific tasks.
    /// </summary>
    public class GeneralService : BaseService {
        private static GeneralService? _instance;
        public static GeneralService Instance => _instance ?? (_instance = new GeneralService());

        private GeneralService(){}

        /// <summary>
        /// this function handles all the data that needs to be deleted when the user is logged out
        /// </summary>
        public void deleteDataOnLogout(){
            var realm = BaseDBInstance.RealmInstance;
            // All three removals share one transaction. If anything throws before Commit,
            // disposing the transaction discards every removal.
            using (var transaction = realm.BeginWrite())
            {
                // RemoveAll deletes every object of the type, not only the logged-in user's.
                realm.RemoveAll<ClientPerson>();
                realm.RemoveAll<ClientAccount>();
                realm.RemoveAll<ClientAchievement>();

                transaction.Commit();
            }
        }
    }
}
