// Stand-in for Realm: configurations (the path names the store and its file in the app's data folder) and migrations.
namespace Realms
{
    public abstract class RealmConfigurationBase
    {
        internal RealmConfigurationBase(string optionalPath)
        {
            DatabasePath = optionalPath ?? "default.realm";
        }

        internal string DatabasePath { get; }

        /// <summary>Opening a store that has a lower version runs the migration first.</summary>
        public ulong SchemaVersion { get; set; }
    }

    public class RealmConfiguration : RealmConfigurationBase
    {
        public delegate void MigrationCallbackDelegate(Migration migration, ulong oldSchemaVersion);

        public RealmConfiguration(string optionalPath = null) : base(optionalPath)
        {
        }

        public MigrationCallbackDelegate MigrationCallback { get; set; }
    }

    public class Migration
    {
        internal Migration(Realm newRealm)
        {
            NewRealm = newRealm;
        }

        /// <summary>The store being migrated, opened at the new schema version.</summary>
        public Realm NewRealm { get; }
    }
}
