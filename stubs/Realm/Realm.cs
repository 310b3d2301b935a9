// Stand-in for Realm: instances over the process-wide stores, one store per path, each kept in its file
// (read when the path is first opened, written when a write commits).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Realms
{
    public class Realm : IDisposable
    {
        private static readonly Dictionary<string, Store> Stores = new Dictionary<string, Store>();
        private readonly Store store;
        private long seenVersion;

        private Realm(RealmConfigurationBase config, Store store)
        {
            Config = config;
            this.store = store;
            seenVersion = store.Version;
        }

        public RealmConfigurationBase Config { get; }

        internal bool IsClosed { get; private set; }

        /// <summary>
        /// Opens the store of the path, read from its file the first time; one at a lower schema
        /// version is migrated first.
        /// </summary>
        public static Realm GetInstance(RealmConfigurationBase config)
        {
            config = config ?? new RealmConfiguration();
            Store store;
            lock (Stores)
            {
                if (!Stores.TryGetValue(config.DatabasePath, out store))
                {
                    Stores[config.DatabasePath] = store = new Store(config.SchemaVersion);
                    store.Load(config.DatabasePath, new Realm(config, store));
                }
            }
            var realm = new Realm(config, store);
            lock (store.Sync)
            {
                if (config.SchemaVersion < store.SchemaVersion)
                {
                    throw new InvalidOperationException(
                        $"Schema version {config.SchemaVersion} is lower than the version {store.SchemaVersion} of '{config.DatabasePath}'.");
                }
                if (config.SchemaVersion > store.SchemaVersion)
                {
                    (config as RealmConfiguration)?.MigrationCallback?.Invoke(new Migration(realm), store.SchemaVersion);
                    store.SchemaVersion = config.SchemaVersion;
                    store.Save();
                }
            }
            return realm;
        }

        /// <summary>Makes the object managed, with the objects it links to; update replaces a stored key.</summary>
        public T Add<T>(T obj, bool update = false) where T : RealmObject
        {
            CheckOpen();
            return (T)AddCore(obj, update);
        }

        internal RealmObject AddCore(RealmObject obj, bool update)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(nameof(obj));
            }
            lock (store.Sync)
            {
                if (obj.IsManaged)
                {
                    if (obj.Row.Store != store)
                    {
                        throw new InvalidOperationException("The object is managed by another realm.");
                    }
                    obj.Checked();
                    return obj;
                }

                var type = obj.GetType();
                var info = ModelInfo.Get(type);
                var table = store.Table(type);
                object key = null;
                var hasKey = info.Helper != null
                    ? info.Helper.TryGetPrimaryKeyValue(obj, out key)
                    : info.Key != null;
                if (info.Helper == null && hasKey)
                {
                    key = info.Key.GetValue(obj);
                }
                var values = info.Helper == null ? info.Capture(obj) : null; // read while unmanaged

                Row row = null;
                if (hasKey && table.ByKey.TryGetValue(Store.KeyOf(key), out row) && !update)
                {
                    throw new InvalidOperationException($"A {type.Name} with primary key '{key}' is already stored.");
                }
                var isNew = row == null;
                if (isNew)
                {
                    row = new Row(store, table) { Key = key, HasKey = hasKey };
                    if (hasKey && info.Key != null)
                    {
                        row.Values[info.Key.Name] = key;
                    }
                    store.Insert(row);
                }
                var previous = row.Object;
                row.Object = obj;
                obj.Bind(row, this);
                store.Changed();

                if (info.Helper != null)
                {
                    info.Helper.CopyToRealm(obj, update, isNew);
                }
                else
                {
                    info.Link(this, values, update);
                    info.Apply(obj, values);
                    // The instance it replaces may keep values in its own fields: it gets them too.
                    if (previous != null && previous != obj)
                    {
                        info.Apply(previous, values);
                    }
                }
                return obj;
            }
        }

        public T Find<T>(string primaryKey) where T : RealmObject
        {
            CheckOpen();
            lock (store.Sync)
            {
                store.Scrub();
                return store.Table(typeof(T)).ByKey.TryGetValue(Store.KeyOf(primaryKey), out var row) ? (T)row.Object : null;
            }
        }

        /// <summary>A query over the stored objects of type T, evaluated afresh each time it runs.</summary>
        public IQueryable<T> All<T>() where T : RealmObject
        {
            CheckOpen();
            return new Results<T>(store, null);
        }

        public void Remove(RealmObject obj)
        {
            CheckOpen();
            if (obj == null)
            {
                throw new ArgumentNullException(nameof(obj));
            }
            lock (store.Sync)
            {
                if (obj.Row?.Store != store)
                {
                    throw new ArgumentException("The object is not managed by this realm.", nameof(obj));
                }
                store.Delete(obj.Checked());
            }
        }

        public void RemoveAll<T>() where T : RealmObject
        {
            CheckOpen();
            lock (store.Sync)
            {
                foreach (var row in store.Table(typeof(T)).Rows.Where(r => !r.Removed).ToList())
                {
                    store.Delete(row);
                }
            }
        }

        public void RemoveRange<T>(IQueryable<T> range) where T : RealmObject
        {
            CheckOpen();
            lock (store.Sync)
            {
                foreach (var obj in range.ToList())
                {
                    Remove(obj);
                }
            }
        }

        /// <summary>Runs the action as one write: other threads wait for it to finish; done, it is saved.</summary>
        public void Write(Action action)
        {
            CheckOpen();
            lock (store.Sync)
            {
                try
                {
                    action();
                    store.Save();
                }
                finally
                {
                    store.Changed();
                }
            }
        }

        /// <summary>Runs the action as one write on a worker thread, with its own instance.</summary>
        public Task WriteAsync(Action<Realm> action)
        {
            CheckOpen();
            var config = Config;
            return Task.Run(() =>
            {
                using (var realm = GetInstance(config))
                {
                    realm.Write(() => action(realm));
                }
            });
        }

        public Transaction BeginWrite()
        {
            CheckOpen();
            return new Transaction(store);
        }

        /// <summary>Returns whether the store changed since this instance was opened or last refreshed.</summary>
        public bool Refresh()
        {
            CheckOpen();
            lock (store.Sync)
            {
                var changed = seenVersion != store.Version;
                seenVersion = store.Version;
                return changed;
            }
        }

        public Task<bool> RefreshAsync()
        {
            return Task.FromResult(Refresh());
        }

        /// <summary>Closes this instance; the store and the objects read from it stay.</summary>
        public void Dispose()
        {
            IsClosed = true;
        }

        private void CheckOpen()
        {
            if (IsClosed)
            {
                throw new ObjectDisposedException(nameof(Realm));
            }
        }
    }

    /// <summary>
    /// A write begun with BeginWrite. Changes reach the store as they are made; Commit marks the
    /// write as done and saves the store, and disposing without Commit does not undo them.
    /// </summary>
    public class Transaction : IDisposable
    {
        private Store store;

        internal Transaction(Store store)
        {
            this.store = store;
        }

        public void Commit()
        {
            if (store == null)
            {
                throw new InvalidOperationException("The transaction has already ended.");
            }
            lock (store.Sync)
            {
                store.Changed();
                store.Save();
            }
            store = null;
        }

        public void Dispose()
        {
            store = null;
        }
    }
}
