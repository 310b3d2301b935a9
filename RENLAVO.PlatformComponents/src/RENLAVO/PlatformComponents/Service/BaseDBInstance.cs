/*
 * Holds the Realm configuration set at startup and opens a Realm from it each time RealmInstance
 * is read.
 */
using Realms;

namespace RENLAVO.PlatformComponents.Service {
    public static class BaseDBInstance {
        public static Realm RealmInstance => Realm.GetInstance(RealmConfigurationInstance);
        public static RealmConfigurationBase RealmConfigurationInstance { get; set; }
    }
}
