/*
 * Builds the Realm configuration that opens the app database at SchemaVersion. That configuration
 * carries a migration callback, which Realm invokes when the stored file has a lower version. The
 * callback runs per-version steps in ascending order, each guarded by the old version being below
 * its number. A file stored at version 36, for example, runs steps 37, 38 and 39 in that order.
 * Every step except the one for version 9 only writes a log line. ApplyUpdatedRealmConfiguration
 * is the entry point: opening the realm there triggers the migration, and it returns the resulting
 * configuration.
 */
using de.bravavex.vellania.dd.BaseComponents;
using IO.Swagger.Model;
using Realms;

namespace DorfFunkShared
{
    /// <summary>
    /// Helper class that offers to migrate the database structure to the current schema version of the realm.
    /// If an error occurs in migration the app WILL crash.
    /// </summary>
    /// 
    public static class DBMigrationHandler
    {
        // The NEW database schema version. Increase this if you made changes to the new schema and make 
        // the corresponding changes to the realm (i.e. add new properties, change indices, etc.)
        // This number is stored in the database file and deviations from it's current value will trigger
        // a migration. The migration will stop the app if there is no way to bring the data 
        // in the old structure to match the new structure (i.e. add new non-null value to a class instance).
        // Thus you should do minimal changes to the migration logic only for the last schema version, 
        // or come up with ways to modify data structures without crashing the app.
        public const ulong SchemaVersion = 39;

        /// <summary>
        /// schemaVersion defaults to 0, but ApplyUpdatedRealmConfiguration passes SchemaVersion.
        /// The callback captures the value for its log line.
        /// </summary>
        private static RealmConfiguration GetUpdatedRealmConfiguration(ulong schemaVersion = 0)
        {
            Logger.Info("Init Realm instance");

            // Realm compares SchemaVersion with the version stored in the file and calls
            // MigrationCallback only when opening needs a migration. Any exception thrown inside
            // the callback surfaces from Realm.GetInstance.
            var config = new RealmConfiguration()
            {
                SchemaVersion = schemaVersion,
                MigrationCallback = (migration, oldSchemaVersion) =>
                {
                    // This defines the actual DB migration. In case of errors the app WILL crash 
                    // when this here is not successful!!!
                    // You need to act accordingly by increasing the SchemaVersion and doing changes 
                    // here that reflect the changes to the DB structure

                    Logger.Info("Data migration to new schema!");
                    Logger.Info("Schema Version:" + schemaVersion);
                    Logger.Info("Old Schema Version:" + oldSchemaVersion);

                    //
                    // Do updates according to schema version. Delta=1;
                    //
                    if (oldSchemaVersion < 1)
                    {
                        // The guards are separate if statements, not else-if, so every step above
                        // the old version runs, from lowest to highest.
                        UpdateDBSchemaToVersion_1();
                    }
                    if (oldSchemaVersion < 2)
                    {
                        UpdateDBSchemaToVersion_2();
                    }
                    if (oldSchemaVersion < 3)
                    {
                        UpdateDBSchemaToVersion_3();
                    }
                    if (oldSchemaVersion < 4)
                    {
                        UpdateDBSchemaToVersion_4();
                    }
                    if (oldSchemaVersion < 5)
                    {
                        UpdateDBSchemaToVersion_5();
                    }
                    if (oldSchemaVersion < 6)
                    {
                        UpdateDBSchemaToVersion_6();
                    }
                    if (oldSchemaVersion < 7)
                    {
                        UpdateDBSchemaToVersion_7();
                    }
                    if (oldSchemaVersion < 8)
                    {
                        UpdateDBSchemaToVersion_8();
                    }
                    if (oldSchemaVersion < 9)
                    {
                        // This is the only step that receives the migration object, because it is
                        // the only one that changes data.
                        UpdateDBSchemaToVersion9(migration);
                    }
                    if (oldSchemaVersion < 10)
                    {
                        UpdateDBSchemaToVersion_10();
                    }
                    if (oldSchemaVersion < 11)
                    {
                        UpdateDBSchemaToVersion_11();
                    }
                    if (oldSchemaVersion < 12)
                    {
                        UpdateDBSchemaToVersion_12();
                    }
                    if (oldSchemaVersion < 13)
                    {
                        UpdateDBSchemaToVersion_13();
                    }
                    if (oldSchemaVersion < 14)
                    {
                        UpdateDBSchemaToVersion_14();
                    }
                    if (oldSchemaVersion < 15)
                    {
                        UpdateDBSchemaToVersion_15();
                    }
                    if (oldSchemaVersion < 16)
                    {
                        UpdateDBSchemaToVersion_16();
                    }
                    if (oldSchemaVersion < 17)
                    {
                        UpdateDBSchemaToVersion_17();
                    }
                    if (oldSchemaVersion < 18)
                    {
                        UpdateDBSchemaToVersion_18();
                    }
                    if (oldSchemaVersion < 19)
                    {
                        UpdateDBSchemaToVersion_19();
                    }
                    if (oldSchemaVersion < 20)
                    {
                        UpdateDBSchemaToVersion_20();
                    }
                    if (oldSchemaVersion < 21)
                    {
                        UpdateDBSchemaToVersion_21();
                    }
                    if (oldSchemaVersion < 22)
                    {
                        UpdateDBSchemaToVersion_22();
                    }
                    if (oldSchemaVersion < 23)
                    {
                        UpdateDBSchemaToVersion_23();
                    }
                    if (oldSchemaVersion < 24)
                    {
                        UpdateDBSchemaToVersion_24();
                    }
                    if (oldSchemaVersion < 25)
                    {
                        UpdateDBSchemaToVersion_25();
                    }
                    if (oldSchemaVersion < 26)
                    {
                        UpdateDBSchemaToVersion_26();
                    }
                    if (oldSchemaVersion < 27)
                    {
                        UpdateDBSchemaToVersion_27();
                    }
                    if (oldSchemaVersion < 28)
                    {
                        UpdateDBSchemaToVersion_28();
                    }
                    if (oldSchemaVersion < 29)
                    {
                        UpdateDBSchemaToVersion_29();
                    }
                    if (oldSchemaVersion < 30)
                    {
                        UpdateDBSchemaToVersion_30();
                    }
                    if (oldSchemaVersion < 31)
                    {
                        UpdateDBSchemaToVersion_31();
                    }
                    if (oldSchemaVersion < 32)
                    {
                        UpdateDBSchemaToVersion_32();
                    }
                    if (oldSchemaVersion < 33)
                    {
                        UpdateDBSchemaToVersion_33();
                    }
                    if (oldSchemaVersion < 34)
                    {
                        UpdateDBSchemaToVersion_34();
                    }
                    if (oldSchemaVersion < 35)
                    {
                        UpdateDBSchemaToVersion_35();
                    }
                    if (oldSchemaVersion < 36)
                    {
                        UpdateDBSchemaToVersion_36();
                    }
                    if (oldSchemaVersion < 37)
                    {
                        UpdateDBSchemaToVersion_37();
                    }
                    if (oldSchemaVersion < 38)
                    {
                        UpdateDBSchemaToVersion_38();
                    }
                    // Guarded by SchemaVersion rather than a literal. With SchemaVersion at 39,
                    // step 39 runs for stored versions 0 through 38, and this guard moves with the
                    // constant whenever the constant changes.
                    if (oldSchemaVersion < SchemaVersion)
                    {
                        UpdateDBSchemaToVersion_39();
                    }
                }
            };

            return config;
        }

        /// <summary>
        /// Opening the realm here applies the configuration built above, so any pending migration
        /// runs inside this call before the version is logged.
        /// </summary>
        public static RealmConfiguration ApplyUpdatedRealmConfiguration()
        {
            //
            // Migration callback is called here
            //
            Realm realm = Realm.GetInstance(GetUpdatedRealmConfiguration(SchemaVersion));

            // Reads the version back from the opened realm's configuration, which is the one
            // passed in, so the log shows SchemaVersion.
            ulong version = realm.Config.SchemaVersion;
            Logger.Info($"Current realm schema version: {version}");

            // Returns the configuration of the opened realm, so later instances can be opened with
            // the same schema version and callback.
            return realm.Config as RealmConfiguration;
        }

        /// <summary>
        /// Steps 1 through 8 only log. This one is public, while all the other steps are private.
        /// </summary>
        public static void UpdateDBSchemaToVersion_1()
        {
            Logger.Info("UpdateDBSchemaToVersion_1!");
        }

        private static void UpdateDBSchemaToVersion_2()
        {
            Logger.Info("UpdateDBSchemaToVersion_2!");
        }

        private static void UpdateDBSchemaToVersion_3()
        {
            Logger.Info("UpdateDBSchemaToVersion_3!");
        }

        private static void UpdateDBSchemaToVersion_4()
        {
            Logger.Info("UpdateDBSchemaToVersion_4!");
        }

        private static void UpdateDBSchemaToVersion_5()
        {
            Logger.Info("UpdateDBSchemaToVersion_5!");
        }

        private static void UpdateDBSchemaToVersion_6()
        {
            Logger.Info("UpdateDBSchemaToVersion_6!");
        }

        private static void UpdateDBSchemaToVersion_7()
        {
            Logger.Info("UpdateDBSchemaToVersion_7!");
        }

        private static void UpdateDBSchemaToVersion_8()
        {
            Logger.Info("UpdateDBSchemaToVersion_8!");
        }

        /// <summary>
        /// Removes every ClientAchievement and ClientAchievementLevel object while migrating from a
        /// version below 9. After this step the realm holds none of them until other code adds them
        /// again.
        /// </summary>
        private static void UpdateDBSchemaToVersion9(Migration migration)
        {
            Logger.Info("UpdateDBSchemaToVersion_9!");

            // NewRealm is the realm in its new schema, and it can be written to inside the
            // migration callback.
            migration.NewRealm.RemoveAll<ClientAchievement>();
            migration.NewRealm.RemoveAll<ClientAchievementLevel>();
        }

        /// <summary>
        /// Steps 10 through 39 only write a log line and change no stored data.
        /// </summary>
        private static void UpdateDBSchemaToVersion_10()
        {
            Logger.Info("UpdateDBSchemaToVersion_10!");
        }

        private static void UpdateDBSchemaToVersion_11()
        {
            Logger.Info("UpdateDBSchemaToVersion_11!");
        }

        private static void UpdateDBSchemaToVersion_12()
        {
            Logger.Info("UpdateDBSchemaToVersion_12!");
        }

        private static void UpdateDBSchemaToVersion_13()
        {
            Logger.Info("UpdateDBSchemaToVersion_13!");
        }

        private static void UpdateDBSchemaToVersion_14()
        {
            Logger.Info("UpdateDBSchemaToVersion_14!");
        }

        private static void UpdateDBSchemaToVersion_15()
        {
            Logger.Info("UpdateDBSchemaToVersion_15!");
        }

        private static void UpdateDBSchemaToVersion_16()
        {
            Logger.Info("UpdateDBSchemaToVersion_16!");
        }

        private static void UpdateDBSchemaToVersion_17()
        {
            Logger.Info("UpdateDBSchemaToVersion_17!");
        }

        private static void UpdateDBSchemaToVersion_18()
        {
            Logger.Info("UpdateDBSchemaToVersion_18!");
        }

        private static void UpdateDBSchemaToVersion_19()
        {
            Logger.Info("UpdateDBSchemaToVersion_19!");
        }

        private static void UpdateDBSchemaToVersion_20()
        {
            Logger.Info("UpdateDBSchemaToVersion_20!");
        }

        private static void UpdateDBSchemaToVersion_21()
        {
            Logger.Info("UpdateDBSchemaToVersion_21!");
        }

        private static void UpdateDBSchemaToVersion_22()
        {
            Logger.Info("UpdateDBSchemaToVersion_22!");
        }

        private static void UpdateDBSchemaToVersion_23()
        {
            Logger.Info("UpdateDBSchemaToVersion_23!");
        }

        private static void UpdateDBSchemaToVersion_24()
        {
            Logger.Info("UpdateDBSchemaToVersion_24!");
        }

        private static void UpdateDBSchemaToVersion_25()
        {
            Logger.Info("UpdateDBSchemaToVersion_25!");
        }

        private static void UpdateDBSchemaToVersion_26()
        {
            Logger.Info("UpdateDBSchemaToVersion_26!");
        }

        private static void UpdateDBSchemaToVersion_27()
        {
            Logger.Info("UpdateDBSchemaToVersion_27!");
        }

        private static void UpdateDBSchemaToVersion_28()
        {
            Logger.Info("UpdateDBSchemaToVersion_28!");
        }

        private static void UpdateDBSchemaToVersion_29()
        {
            Logger.Info("UpdateDBSchemaToVersion_29!");
        }

        private static void UpdateDBSchemaToVersion_30()
        {
            Logger.Info("UpdateDBSchemaToVersion_30!");
        }

        private static void UpdateDBSchemaToVersion_31()
        {
            Logger.Info("UpdateDBSchemaToVersion_31!");
        }

        private static void UpdateDBSchemaToVersion_32()
        {
            Logger.Info("UpdateDBSchemaToVersion_32!");
        }

        private static void UpdateDBSchemaToVersion_33()
        {
            Logger.Info("UpdateDBSchemaToVersion_33!");
        }

        private static void UpdateDBSchemaToVersion_34()
        {
            Logger.Info("UpdateDBSchemaToVersion_34!");
        }

        private static void UpdateDBSchemaToVersion_35()
        {
            Logger.Info("UpdateDBSchemaToVersion_35!");
        }

        private static void UpdateDBSchemaToVersion_36()
        {
            Logger.Info("UpdateDBSchemaToVersion_36!");
        }

        private static void UpdateDBSchemaToVersion_37()
        {
            Logger.Info("UpdateDBSchemaToVersion_37!");
        }

        private static void UpdateDBSchemaToVersion_38()
        {
            Logger.Info("UpdateDBSchemaToVersion_38!");
        }

        /// <summary>
        /// The step tied to the current SchemaVersion. A new schema version needs a higher constant
        /// plus its own step and guard in the callback above.
        /// </summary>
        private static void UpdateDBSchemaToVersion_39()
        {
            Logger.Info("UpdateDBSchemaToVersion_39!");
        }
    }
}
