/*
 * Public calls check their arguments on the caller's thread, then hand the work to InWrite or
 * InRead, which open a Realm, run it and dispose the Realm before returning. Writes route every
 * object through CreateOrUpdate or Delete, which record mapped service models in a
 * ChangeCollector. The collector becomes the returned ChangeSet once the transaction body
 * finishes. Enumerable inputs are copied to a list up front, so the caller's sequence is read once
 * and later changes to it do not affect the write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Realms;
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Base.Util;

namespace RENLAVO.PlatformComponents.Service.Base.Storage
{
    /// <summary>
    /// A repository over the app's Realm database (<see cref="BaseDBInstance"/>). Every write runs
    /// in one Realm write transaction, and the change set is built inside it from the stored
    /// objects, mapped to service models before they change. The comparer tells whether a stored
    /// object differs from the one written over it; without one, every write over a stored object
    /// counts as an update. The asynchronous members run the work on a worker thread with their
    /// own Realm instance.
    /// Subclasses adjust how an object is added, updated or removed (for example to remove the
    /// objects it links to) by overriding <see cref="AddObject"/>, <see cref="UpdateObject"/> and
    /// <see cref="RemoveObject"/>.
    /// </summary>
    public class RealmRepository<TStorageModel, TServiceModel> : IRepository<TStorageModel, TServiceModel>
        where TStorageModel : RealmObject, IIdentifiable
        where TServiceModel : class, IIdentifiable
    {
        private readonly IStorageToServiceMapper<TServiceModel, TStorageModel> _mapper;
        /// <summary>
        /// May be null; AreEqual then treats only identical references as equal.
        /// </summary>
        private readonly IEqualityComparer<TStorageModel> _comparer;

        public RealmRepository(IStorageToServiceMapper<TServiceModel, TStorageModel> mapper,
            IEqualityComparer<TStorageModel> comparer = null)
        {
            Check.ArgumentIsNotNull(mapper, nameof(mapper));
            _mapper = mapper;
            _comparer = comparer;
        }

        #region Overridable storage steps

        /// <summary>
        /// Adds a new object to the realm and returns the managed object; objects it links to that
        /// are stored already (a deleted organisation's address) are updated.
        /// </summary>
        protected virtual TStorageModel AddObject(Realm realm, TStorageModel realmObject)
        {
            Check.ArgumentIsNotNull(realm, nameof(realm));
            Check.ArgumentIsNotNull(realmObject, nameof(realmObject));
            // With update: true, Add writes over an object already stored under the same primary
            // key instead of throwing.
            return realm.Add(realmObject, update: true);
        }

        /// <summary>
        /// Writes the new object over the stored old one (same id) and returns the managed object.
        /// </summary>
        protected virtual TStorageModel UpdateObject(Realm realm, TStorageModel oldRealmObject, TStorageModel newRealmObject)
        {
            Check.ArgumentIsNotNull(realm, nameof(realm));
            Check.ArgumentIsNotNull(newRealmObject, nameof(newRealmObject));
            // The base version ignores oldRealmObject and relies on the shared primary key for Add
            // to overwrite the stored row.
            return realm.Add(newRealmObject, update: true);
        }

        /// <summary>
        /// Removes the stored object from the realm.
        /// </summary>
        protected virtual void RemoveObject(Realm realm, TStorageModel realmObject)
        {
            Check.ArgumentIsNotNull(realm, nameof(realm));
            Check.ArgumentIsNotNull(realmObject, nameof(realmObject));
            realm.Remove(realmObject);
        }

        #endregion

        #region Helpers

        private static Realm OpenRealm()
        {
            return BaseDBInstance.RealmInstance;
        }

        /// <summary>
        /// Runs the function in one write transaction on a fresh Realm instance.
        /// </summary>
        private static TResult InWrite<TResult>(Func<Realm, TResult> function)
        {
            // An exception from the function leaves the Write call, rolling the transaction back,
            // and the using block then disposes the Realm.
            using (var realm = OpenRealm())
            {
                TResult result = default(TResult);
                // The result leaves the transaction through the captured local, which is set only
                // if the function returns normally.
                realm.Write(() => result = function(realm));
                return result;
            }
        }

        private static TResult InRead<TResult>(Func<Realm, TResult> function)
        {
            using (var realm = OpenRealm())
            {
                return function(realm);
            }
        }

        private static TStorageModel Find(Realm realm, string primaryKey)
        {
            // A null key yields null without calling Find, so callers treat a null key as not
            // stored.
            return primaryKey == null ? null : realm.Find<TStorageModel>(primaryKey);
        }

        private static IEnumerable<TStorageModel> Query(Realm realm,
            Func<IQueryable<TStorageModel>, IEnumerable<TStorageModel>> queryAction)
        {
            var all = realm.All<TStorageModel>();
            // Without a query, every stored object of the type is used.
            return queryAction == null ? all : queryAction(all);
        }

        private bool AreEqual(TStorageModel stored, TStorageModel written)
        {
            // Identical references always count as equal; otherwise the comparer decides, and with
            // no comparer the objects differ.
            return ReferenceEquals(stored, written) || (_comparer != null && _comparer.Equals(stored, written));
        }

        /// <summary>
        /// Collects the changes of one write.
        /// </summary>
        private sealed class ChangeCollector
        {
            public readonly List<TServiceModel> Created = new List<TServiceModel>();
            public readonly List<Update<TServiceModel>> Updated = new List<Update<TServiceModel>>();
            public readonly List<TServiceModel> Deleted = new List<TServiceModel>();

            public ChangeSet<TServiceModel> ToChangeSet(bool allDeleted = false)
            {
                // AllDeleted is reported only when nothing was created or updated in the same
                // write. For example, ReplaceAll with an empty list and no query deletes
                // everything and creates nothing, so the flag is true.
                return new ChangeSet<TServiceModel>(Created, Updated, Deleted, allDeleted && Created.Count == 0 && Updated.Count == 0);
            }
        }

        private void CreateOrUpdate(Realm realm, TStorageModel realmObject, ChangeCollector changes)
        {
            Check.ArgumentIsNotNull(realmObject, nameof(realmObject));
            // A new object whose id is null finds nothing here and takes the add path.
            var stored = Find(realm, realmObject.Id);
            if (stored == null)
            {
                var added = AddObject(realm, realmObject);
                // Mapped from the managed object that AddObject returns, not from the input.
                changes.Created.Add(_mapper.ToServiceModel(added));
                return;
            }
            if (AreEqual(stored, realmObject))
            {
                return;
            }
            // Mapped before the update, since writing over the stored object changes it.
            var oldModel = _mapper.ToServiceModel(stored);
            var updated = UpdateObject(realm, stored, realmObject);
            changes.Updated.Add(new Update<TServiceModel>(oldModel, _mapper.ToServiceModel(updated)));
        }

        private void Delete(Realm realm, TStorageModel stored, ChangeCollector changes)
        {
            // Mapped before removal, since a removed Realm object can no longer be read.
            var model = _mapper.ToServiceModel(stored);
            RemoveObject(realm, stored);
            changes.Deleted.Add(model);
        }

        private ChangeSet<TServiceModel> ReplaceOrUpdate(Realm realm, TStorageModel oldStored, TStorageModel newRealmObject)
        {
            var changes = new ChangeCollector();
            // Only a different id counts as a replacement; with the same id, the step below
            // updates the stored object in place. Example: old id "a" and new id "b" give one
            // deletion, plus a creation or update of "b".
            if (oldStored != null && oldStored.Id != newRealmObject.Id)
            {
                Delete(realm, oldStored, changes);
            }
            CreateOrUpdate(realm, newRealmObject, changes);
            return changes.ToChangeSet();
        }

        private ChangeSet<TServiceModel> DeleteWhere(Realm realm, Func<TStorageModel, bool> predicate)
        {
            var changes = new ChangeCollector();
            var all = realm.All<TStorageModel>().ToList();
            // The predicate runs in memory over a materialised list. The selection is listed
            // before any removal, so deleting does not disturb the enumeration.
            var selected = predicate == null ? all : all.Where(predicate).ToList();
            foreach (var stored in selected)
            {
                Delete(realm, stored, changes);
            }
            // Only a call with no predicate may report that everything was deleted.
            return changes.ToChangeSet(allDeleted: predicate == null);
        }

        #endregion

        #region Create, Update

        public virtual Task<ChangeSet<TServiceModel>> CreateOrUpdateObjectAsync(TStorageModel realmObject)
        {
            // Checked here, before Task.Run, so a null argument throws to the caller instead of
            // faulting the task.
            Check.ArgumentIsNotNull(realmObject, nameof(realmObject));
            return Task.Run(() => InWrite(realm =>
            {
                var changes = new ChangeCollector();
                CreateOrUpdate(realm, realmObject, changes);
                return changes.ToChangeSet();
            }));
        }

        public virtual Task<ChangeSet<TServiceModel>> CreateOrUpdateObjectsAsync(IEnumerable<TStorageModel> realmObjects)
        {
            Check.ArgumentIsNotNull(realmObjects, nameof(realmObjects));
            // Copied once, so the null check and the worker thread see the same items.
            var objects = realmObjects.ToList();
            Check.ArgumentDoesNotContainsNull(objects, nameof(realmObjects));
            return Task.Run(() => InWrite(realm =>
            {
                var changes = new ChangeCollector();
                foreach (var realmObject in objects)
                {
                    // Objects are handled in order within one transaction. An exception from any
                    // of them leaves Write, so the batch is not committed.
                    CreateOrUpdate(realm, realmObject, changes);
                }
                return changes.ToChangeSet();
            }));
        }

        public virtual Task<TServiceModel> UpdateDataByPrimaryKeyAsync(string primaryKey, Action<TStorageModel> updateAction)
        {
            Check.ArgumentIsNotNull(updateAction, nameof(updateAction));
            return Task.Run(() => InWrite(realm =>
            {
                // A missing or null key throws ObjectNotFoundException inside the transaction.
                var stored = Find(realm, primaryKey) ?? throw new ObjectNotFoundException(typeof(TStorageModel), primaryKey);
                // The action edits the managed object directly. The edits commit with the
                // transaction, and no change set is reported.
                updateAction(stored);
                return _mapper.ToServiceModel(stored);
            }));
        }

        public virtual Task<ChangeSet<TServiceModel>> UpdateDataByPrimaryKeyAsync(string primaryKey, Func<TStorageModel, bool> updateAction)
        {
            Check.ArgumentIsNotNull(updateAction, nameof(updateAction));
            return Task.Run(() => InWrite(realm =>
            {
                var changes = new ChangeCollector();
                var stored = Find(realm, primaryKey) ?? throw new ObjectNotFoundException(typeof(TStorageModel), primaryKey);
                var oldModel = _mapper.ToServiceModel(stored);
                // The action's return value decides whether the edit is reported. True adds one
                // update from the snapshot taken before it; false reports nothing, although the
                // edits still commit.
                if (updateAction(stored))
                {
                    changes.Updated.Add(new Update<TServiceModel>(oldModel, _mapper.ToServiceModel(stored)));
                }
                return changes.ToChangeSet();
            }));
        }

        public virtual Task<ChangeSet<TServiceModel>> ReplaceOrUpdateObjectAsync(TStorageModel oldRealmObject, TStorageModel newRealmObject)
        {
            Check.ArgumentIsNotNull(newRealmObject, nameof(newRealmObject));
            // The old object is looked up again by its id in this Realm, so an unmanaged copy
            // works too. An old object that is no longer stored gives null, and nothing is
            // deleted.
            return Task.Run(() => InWrite(realm => ReplaceOrUpdate(realm, oldRealmObject == null ? null : Find(realm, oldRealmObject.Id), newRealmObject)));
        }

        public virtual Task<ChangeSet<TServiceModel>> ReplaceOrUpdateObjectByPrimaryKeyAsync(string oldPrimaryKey, TStorageModel newRealmObject)
        {
            Check.ArgumentIsNotNull(newRealmObject, nameof(newRealmObject));
            // A null or unknown old key means no deletion, only a create or update of the new
            // object.
            return Task.Run(() => InWrite(realm => ReplaceOrUpdate(realm, Find(realm, oldPrimaryKey), newRealmObject)));
        }

        public virtual Task<ChangeSet<TServiceModel>> ReplaceAllObjectsAsync(IEnumerable<TStorageModel> realmObjects,
            Func<IQueryable<TStorageModel>, IEnumerable<TStorageModel>> queryAction = null)
        {
            Check.ArgumentIsNotNull(realmObjects, nameof(realmObjects));
            var objects = realmObjects.ToList();
            Check.ArgumentDoesNotContainsNull(objects, nameof(realmObjects));
            return Task.Run(() => InWrite(realm =>
            {
                var changes = new ChangeCollector();
                // Stored objects whose ids are in the new list survive; every other stored object
                // the query returns is deleted.
                var keptIds = new HashSet<string>(objects.Select(o => o.Id));
                // The stored objects to be replaced are chosen before anything is written.
                var replaced = Query(realm, queryAction).Where(stored => !keptIds.Contains(stored.Id)).ToList();
                // Deletions come first, then each new object is created, updated, or left alone
                // when equal. Example: stored a, b and c with new b' and d give a and c deleted, b
                // updated unless equal, and d created.
                foreach (var stored in replaced)
                {
                    Delete(realm, stored, changes);
                }
                foreach (var realmObject in objects)
                {
                    CreateOrUpdate(realm, realmObject, changes);
                }
                // Reports all deleted only when the whole type was cleared, which means no query
                // and an empty list.
                return changes.ToChangeSet(allDeleted: queryAction == null && objects.Count == 0);
            }));
        }

        #endregion

        #region Read

        public virtual Task<TResult> ReadDataByPrimaryKeyAsync<TResult>(string primaryKey, Func<TStorageModel, TResult> selector)
        {
            return Task.Run(() => ReadDataByPrimaryKey(primaryKey, selector));
        }

        public virtual Task<TResult> ReadOptionalDataByPrimaryKeyAsync<TResult>(string primaryKey, Func<TStorageModel, TResult> selector)
        {
            return Task.Run(() => ReadOptionalDataByPrimaryKey(primaryKey, selector));
        }

        public virtual TResult ReadDataByPrimaryKey<TResult>(string primaryKey, Func<TStorageModel, TResult> selector)
        {
            Check.ArgumentIsNotNull(selector, nameof(selector));
            return InRead(realm =>
            {
                // The selector runs while the Realm is open, so it can read the managed object;
                // only its result leaves.
                var stored = Find(realm, primaryKey) ?? throw new ObjectNotFoundException(typeof(TStorageModel), primaryKey);
                return selector(stored);
            });
        }

        public virtual TResult ReadOptionalDataByPrimaryKey<TResult>(string primaryKey, Func<TStorageModel, TResult> selector)
        {
            Check.ArgumentIsNotNull(selector, nameof(selector));
            return InRead(realm =>
            {
                var stored = Find(realm, primaryKey);
                // A missing object gives default(TResult): null for reference types, and zero or
                // false for value types.
                return stored == null ? default(TResult) : selector(stored);
            });
        }

        public virtual TStorageModel ReadInternalObjectByPrimaryKey(string primaryKey)
        {
            return InRead(realm => Find(realm, primaryKey) ?? throw new ObjectNotFoundException(typeof(TStorageModel), primaryKey));
        }

        public virtual Task<TServiceModel> ReadObjectByPrimaryKeyAsync(string primaryKey)
        {
            return Task.Run(() => ReadObjectByPrimaryKey(primaryKey));
        }

        public virtual Task<TServiceModel> ReadOptionalObjectByPrimaryKeyAsync(string primaryKey)
        {
            return Task.Run(() => ReadOptionalObjectByPrimaryKey(primaryKey));
        }

        public virtual TServiceModel ReadObjectByPrimaryKey(string primaryKey)
        {
            // Passes the mapper's method group as the selector, so the mapping happens inside the
            // read.
            return ReadDataByPrimaryKey(primaryKey, _mapper.ToServiceModel);
        }

        public virtual TServiceModel ReadOptionalObjectByPrimaryKey(string primaryKey)
        {
            return ReadOptionalDataByPrimaryKey(primaryKey, _mapper.ToServiceModel);
        }

        public virtual Task<IList<TServiceModel>> ReadObjectsAsync(Func<IQueryable<TStorageModel>, IEnumerable<TStorageModel>> queryAction = null)
        {
            return Task.Run(() => InRead<IList<TServiceModel>>(realm =>
                _mapper.ToServiceModelEnumerable(Query(realm, queryAction)).ToList()));
        }

        #endregion

        #region Delete

        public virtual Task<ChangeSet<TServiceModel>> DeleteObjectByPrimaryKeyAsync(string primaryKey)
        {
            return Task.Run(() => DeleteObjectByPrimaryKey(primaryKey));
        }

        public virtual ChangeSet<TServiceModel> DeleteObjectByPrimaryKey(string primaryKey)
        {
            return InWrite(realm =>
            {
                var changes = new ChangeCollector();
                var stored = Find(realm, primaryKey);
                // Deleting an id that is not stored is not an error and gives an empty change set.
                if (stored != null)
                {
                    Delete(realm, stored, changes);
                }
                return changes.ToChangeSet();
            });
        }

        public virtual Task<ChangeSet<TServiceModel>> DeleteObjectsAsync(Func<TStorageModel, bool> predicate = null)
        {
            return Task.Run(() => DeleteObjects(predicate));
        }

        public virtual ChangeSet<TServiceModel> DeleteObjects(Func<TStorageModel, bool> predicate = null)
        {
            return InWrite(realm => DeleteWhere(realm, predicate));
        }

        public virtual Task DeleteAllObjectsAsync()
        {
            // The change set is discarded, so callers only learn when the delete has finished.
            return Task.Run(() => { InWrite(realm => DeleteWhere(realm, null)); });
        }

        #endregion

        public virtual long SumObjects(Func<TStorageModel, bool> predicate = null, Func<TStorageModel, long> selector = null)
        {
            return InRead(realm =>
            {
                // All objects are loaded into a list before filtering, since the predicate is a
                // delegate run in memory.
                IEnumerable<TStorageModel> selected = realm.All<TStorageModel>().ToList();
                if (predicate != null)
                {
                    selected = selected.Where(predicate);
                }
                // Without a selector, the result is the count of matching objects. With one, it is
                // the sum of the selected values, which throws OverflowException if it passes the
                // range of long.
                return selector == null ? selected.LongCount() : selected.Sum(selector);
            });
        }
    }
}
