/*
 * Keeps an ICache of service models in step with a wrapped repository. Every write and delete runs
 * on the inner repository first, and the returned ChangeSet is then applied to the cache, so the
 * cache only changes after the storage call has completed without throwing. Reads by primary key
 * look in the cache first and fall back to the inner repository on a miss, storing what came back.
 * List reads also refresh the cache with every returned object. Entries are stored under the
 * model's Id but looked up by the primary key string, so the two must match for hits to occur.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Service.Base.Storage.Cache;
using RENLAVO.PlatformComponents.Service.Base.Util;

namespace RENLAVO.PlatformComponents.Service.Base.Storage
{
    public sealed class CachedRepository<TStorageModel, TServiceModel>
        : RepositoryWrapperBase<TStorageModel, TServiceModel>
        where TStorageModel : IIdentifiable
        where TServiceModel : class, IIdentifiable
    {
        /// <summary>
        /// One cache serves every override of this wrapper. It is assigned once in the constructor
        /// and never replaced, so all reads and writes through this instance share the same
        /// entries.
        /// </summary>
        private readonly ICache<TServiceModel> _cache;

        public CachedRepository(IRepository<TStorageModel, TServiceModel> repository, ICache<TServiceModel> cache)
            : base(repository)
        {
            cache.ArgumentIsNotNull(nameof(cache));
            _cache = cache;
        }

        /// <summary>
        /// Turns a ChangeSet from the inner repository into cache edits. When AllDeleted is set,
        /// the cache is emptied and the Deleted, Updated and Created lists are not applied, so
        /// later reads reload those objects from storage.
        /// </summary>
        private void UpdateCacheFromChangeSet(ChangeSet<TServiceModel> changetSet)
        {
            if (changetSet.AllDeleted)
            {
                _cache.Clear();
            }
            else
            {
                // Deleted objects are evicted by Id, so the next read with that key goes back to
                // the inner repository.
                foreach (var serviceObject in changetSet.Deleted)
                {
                    _cache.Remove(serviceObject.Id);
                }

                // Old versions are removed before new versions are put. If old and new share an
                // Id, say both "a", the order remove a, put a leaves the fresh object cached,
                // while the reverse order would drop it. If they differ, say old "a" and new "b",
                // the removal evicts the stale key "a" and "b" is added.
                foreach (var serviceObject in changetSet.Updated.OldObjects())
                {
                    _cache.Remove(serviceObject.Id);
                }
                foreach (var serviceObject in changetSet.Updated.NewObjects())
                {
                    _cache.Put(serviceObject.Id, serviceObject);
                }

                // Created objects are added so the next read by their Id is served from the cache.
                foreach (var serviceObject in changetSet.Created)
                {
                    _cache.Put(serviceObject.Id, serviceObject);
                }
            }
        }

        /// <summary>
        /// Single place where a model is stored under its own Id; the read, list and single-update
        /// paths all go through it.
        /// </summary>
        private void UpdateCacheForModel(TServiceModel model)
        {
            _cache.Put(model.Id, model);
        }

        private void UpdateCacheForModels(IEnumerable<TServiceModel> models)
        {
            foreach (var serviceObject in models)
            {
                UpdateCacheForModel(serviceObject);
            }
        }

        #region Create, Update

        /// <summary>
        /// The base call is awaited before the cache is touched, so a failing storage call throws
        /// here and leaves the cache as it was. ConfigureAwait(false) lets the cache update run
        /// without returning to the caller's context.
        /// </summary>
        public override async Task<ChangeSet<TServiceModel>> CreateOrUpdateObjectAsync(TStorageModel realmObject)
        {
            var changeSet = await base.CreateOrUpdateObjectAsync(realmObject)
                .ConfigureAwait(continueOnCapturedContext: false);
            UpdateCacheFromChangeSet(changeSet);
            return changeSet;
        }

        public override async Task<ChangeSet<TServiceModel>> CreateOrUpdateObjectsAsync(
            IEnumerable<TStorageModel> realmObjects)
        {
            var changeSet = await base.CreateOrUpdateObjectsAsync(realmObjects)
                .ConfigureAwait(continueOnCapturedContext: false);
            UpdateCacheFromChangeSet(changeSet);
            return changeSet;
        }

        /// <summary>
        /// This overload returns one model instead of a ChangeSet, so only that model is put into
        /// the cache and nothing is evicted.
        /// </summary>
        public override async Task<TServiceModel> UpdateDataByPrimaryKeyAsync(string primaryKey,
            Action<TStorageModel> updateAction)
        {
            var model = await base.UpdateDataByPrimaryKeyAsync(primaryKey, updateAction)
                .ConfigureAwait(continueOnCapturedContext: false);
            UpdateCacheForModel(model);
            return model;
        }

        public override async Task<ChangeSet<TServiceModel>> UpdateDataByPrimaryKeyAsync(string primaryKey,
            Func<TStorageModel, bool> updateAction)
        {
            var changeSet = await base.UpdateDataByPrimaryKeyAsync(primaryKey, updateAction)
                .ConfigureAwait(continueOnCapturedContext: false);
            UpdateCacheFromChangeSet(changeSet);
            return changeSet;
        }

        public override async Task<ChangeSet<TServiceModel>> ReplaceOrUpdateObjectAsync(TStorageModel oldRealmObject,
            TStorageModel newRealmObject)
        {
            var changeSet = await base.ReplaceOrUpdateObjectAsync(oldRealmObject, newRealmObject)
                .ConfigureAwait(continueOnCapturedContext: false);
            UpdateCacheFromChangeSet(changeSet);
            return changeSet;
        }

        public override async Task<ChangeSet<TServiceModel>> ReplaceOrUpdateObjectByPrimaryKeyAsync(
            string oldPrimaryKey, TStorageModel newRealmObject)
        {
            var changeSet = await base.ReplaceOrUpdateObjectByPrimaryKeyAsync(oldPrimaryKey, newRealmObject)
                .ConfigureAwait(continueOnCapturedContext: false);
            UpdateCacheFromChangeSet(changeSet);
            return changeSet;
        }

        /// <summary>
        /// A full replace is mirrored through its ChangeSet; if the inner repository reports
        /// AllDeleted, the whole cache is cleared rather than edited entry by entry.
        /// </summary>
        public override async Task<ChangeSet<TServiceModel>> ReplaceAllObjectsAsync(
            IEnumerable<TStorageModel> realmObjects,
            Func<IQueryable<TStorageModel>, IEnumerable<TStorageModel>> queryAction = null)
        {
            var changeSet = await base.ReplaceAllObjectsAsync(realmObjects, queryAction)
                .ConfigureAwait(continueOnCapturedContext: false);
            UpdateCacheFromChangeSet(changeSet);
            return changeSet;
        }

        #endregion

        #region Read

        public override async Task<TServiceModel> ReadObjectByPrimaryKeyAsync(string primaryKey)
        {
            // A hit returns the cached instance without touching storage at all.
            if (_cache.TryGet(primaryKey, out var serviceObject))
            {
                return serviceObject;
            }
            serviceObject = await base.ReadObjectByPrimaryKeyAsync(primaryKey)
                .ConfigureAwait(continueOnCapturedContext: false);
            // The model read from storage is cached so the next read with this key is a hit.
            UpdateCacheForModel(serviceObject);
            return serviceObject;
        }

        public override async Task<TServiceModel> ReadOptionalObjectByPrimaryKeyAsync(string primaryKey)
        {
            if (_cache.TryGet(primaryKey, out var serviceObject))
            {
                return serviceObject;
            }
            serviceObject = await base.ReadOptionalObjectByPrimaryKeyAsync(primaryKey)
                .ConfigureAwait(continueOnCapturedContext: false);
            // An absent object is not cached, so every lookup of a missing key goes back to the
            // inner repository.
            if (serviceObject != null)
            {
                UpdateCacheForModel(serviceObject);
            }
            return serviceObject;
        }

        /// <summary>
        /// Synchronous counterpart of ReadObjectByPrimaryKeyAsync, with the same cache-first order
        /// and the same fill on a miss.
        /// </summary>
        public override TServiceModel ReadObjectByPrimaryKey(string primaryKey)
        {
            if (_cache.TryGet(primaryKey, out var serviceObject))
            {
                return serviceObject;
            }
            serviceObject = base.ReadObjectByPrimaryKey(primaryKey);
            UpdateCacheForModel(serviceObject);
            return serviceObject;
        }

        public override TServiceModel ReadOptionalObjectByPrimaryKey(string primaryKey)
        {
            if (_cache.TryGet(primaryKey, out var serviceObject))
            {
                return serviceObject;
            }
            serviceObject = base.ReadOptionalObjectByPrimaryKey(primaryKey);
            if (serviceObject != null)
            {
                UpdateCacheForModel(serviceObject);
            }
            return serviceObject;
        }

        public override async Task<IList<TServiceModel>> ReadObjectsAsync(
            Func<IQueryable<TStorageModel>, IEnumerable<TStorageModel>> queryAction = null)
        {
            var serviceObjects = await base.ReadObjectsAsync(queryAction)
                .ConfigureAwait(continueOnCapturedContext: false);
            // Every returned object is put into the cache by Id, even when queryAction narrowed
            // the result. The list itself is returned as the base produced it.
            UpdateCacheForModels(serviceObjects);
            return serviceObjects;
        }

        #endregion

        #region Delete

        public override async Task<ChangeSet<TServiceModel>> DeleteObjectByPrimaryKeyAsync(string primaryKey)
        {
            var changeSet = await base.DeleteObjectByPrimaryKeyAsync(primaryKey)
                .ConfigureAwait(continueOnCapturedContext: false);
            UpdateCacheFromChangeSet(changeSet);
            return changeSet;
        }

        public override ChangeSet<TServiceModel> DeleteObjectByPrimaryKey(string primaryKey)
        {
            var changeSet = base.DeleteObjectByPrimaryKey(primaryKey);
            UpdateCacheFromChangeSet(changeSet);
            return changeSet;
        }

        public override async Task<ChangeSet<TServiceModel>> DeleteObjectsAsync(
            Func<TStorageModel, bool> predicate = null)
        {
            var changeSet = await base.DeleteObjectsAsync(predicate)
                .ConfigureAwait(continueOnCapturedContext: false);
            UpdateCacheFromChangeSet(changeSet);
            return changeSet;
        }
        public override ChangeSet<TServiceModel> DeleteObjects(Func<TStorageModel, bool> predicate = null)
        {
            var changeSet = base.DeleteObjects(predicate);
            UpdateCacheFromChangeSet(changeSet);
            return changeSet;
        }

        /// <summary>
        /// The inner delete returns no ChangeSet, so the cache cannot be trimmed object by object
        /// and is emptied once the delete has finished.
        /// </summary>
        public override async Task DeleteAllObjectsAsync()
        {
            await base.DeleteAllObjectsAsync()
                .ConfigureAwait(continueOnCapturedContext: false);
            _cache.Clear();
        }

        #endregion

    }
}
