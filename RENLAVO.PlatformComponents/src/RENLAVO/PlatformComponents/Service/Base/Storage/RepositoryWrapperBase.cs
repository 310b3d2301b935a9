/*
 * Forwards every IRepository member unchanged to one inner repository fixed at construction, so a
 * subclass writes only the members it changes and inherits pass-through for the rest. The wrapper
 * is itself an IRepository, so it can wrap another wrapper. A call then passes through each
 * layer's override, where one exists, before it reaches the innermost repository. Each member
 * forwards on its own: a synchronous member never routes through its async twin, or the reverse. A
 * subclass must therefore override every variant whose calls it wants to see.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Service.Base.Util;

namespace RENLAVO.PlatformComponents.Service.Base.Storage
{
    /// <summary>
    /// Base of the repositories that wrap another one (caching, performance logging): every
    /// member passes the call on to the wrapped repository, and a subclass overrides the members
    /// it adds behaviour to.
    /// </summary>
    public abstract class RepositoryWrapperBase<TStorageModel, TServiceModel> : IRepository<TStorageModel, TServiceModel>
        where TStorageModel : IIdentifiable
        where TServiceModel : class, IIdentifiable
    {
        /// <summary>
        /// The next repository in the chain. It is set once in the constructor and never replaced,
        /// so all members of one wrapper always talk to the same inner repository.
        /// </summary>
        private readonly IRepository<TStorageModel, TServiceModel> _repository;

        /// <summary>
        /// Protected because only subclasses build a wrapper. The argument is checked once here, so
        /// the forwarding members use _repository without checks of their own.
        /// </summary>
        protected RepositoryWrapperBase(IRepository<TStorageModel, TServiceModel> repository)
        {
            Check.ArgumentIsNotNull(repository, nameof(repository));
            _repository = repository;
        }

        public virtual Task<ChangeSet<TServiceModel>> CreateOrUpdateObjectAsync(TStorageModel realmObject)
        {
            // Returns the inner task itself instead of awaiting it, so no extra state machine is
            // created. A faulted or cancelled task reaches the caller just as the inner repository
            // produced it.
            return _repository.CreateOrUpdateObjectAsync(realmObject);
        }

        public virtual Task<ChangeSet<TServiceModel>> CreateOrUpdateObjectsAsync(IEnumerable<TStorageModel> realmObjects)
        {
            return _repository.CreateOrUpdateObjectsAsync(realmObjects);
        }

        /// <summary>
        /// This overload and the next one take the same key. They differ in the delegate type and
        /// in the result (the updated service model here, a ChangeSet there), and each is forwarded
        /// separately.
        /// </summary>
        public virtual Task<TServiceModel> UpdateDataByPrimaryKeyAsync(string primaryKey, Action<TStorageModel> updateAction)
        {
            return _repository.UpdateDataByPrimaryKeyAsync(primaryKey, updateAction);
        }

        public virtual Task<ChangeSet<TServiceModel>> UpdateDataByPrimaryKeyAsync(string primaryKey, Func<TStorageModel, bool> updateAction)
        {
            return _repository.UpdateDataByPrimaryKeyAsync(primaryKey, updateAction);
        }

        public virtual Task<ChangeSet<TServiceModel>> ReplaceOrUpdateObjectAsync(TStorageModel oldRealmObject, TStorageModel newRealmObject)
        {
            return _repository.ReplaceOrUpdateObjectAsync(oldRealmObject, newRealmObject);
        }

        public virtual Task<ChangeSet<TServiceModel>> ReplaceOrUpdateObjectByPrimaryKeyAsync(string oldPrimaryKey, TStorageModel newRealmObject)
        {
            return _repository.ReplaceOrUpdateObjectByPrimaryKeyAsync(oldPrimaryKey, newRealmObject);
        }

        /// <summary>
        /// A null queryAction is passed on as null. What null means here, and for the null
        /// predicate or selector defaults further down, is decided by the wrapped repository, not
        /// by the wrapper.
        /// </summary>
        public virtual Task<ChangeSet<TServiceModel>> ReplaceAllObjectsAsync(IEnumerable<TStorageModel> realmObjects,
            Func<IQueryable<TStorageModel>, IEnumerable<TStorageModel>> queryAction = null)
        {
            return _repository.ReplaceAllObjectsAsync(realmObjects, queryAction);
        }

        public virtual Task<TResult> ReadDataByPrimaryKeyAsync<TResult>(string primaryKey, Func<TStorageModel, TResult> selector)
        {
            return _repository.ReadDataByPrimaryKeyAsync(primaryKey, selector);
        }

        public virtual Task<TResult> ReadOptionalDataByPrimaryKeyAsync<TResult>(string primaryKey, Func<TStorageModel, TResult> selector)
        {
            return _repository.ReadOptionalDataByPrimaryKeyAsync(primaryKey, selector);
        }

        public virtual TResult ReadDataByPrimaryKey<TResult>(string primaryKey, Func<TStorageModel, TResult> selector)
        {
            return _repository.ReadDataByPrimaryKey(primaryKey, selector);
        }

        public virtual TResult ReadOptionalDataByPrimaryKey<TResult>(string primaryKey, Func<TStorageModel, TResult> selector)
        {
            return _repository.ReadOptionalDataByPrimaryKey(primaryKey, selector);
        }

        /// <summary>
        /// Returns the storage model rather than a service model, and forwards independently, so an
        /// override of the service-model reads does not see these calls.
        /// </summary>
        public virtual TStorageModel ReadInternalObjectByPrimaryKey(string primaryKey)
        {
            return _repository.ReadInternalObjectByPrimaryKey(primaryKey);
        }

        public virtual Task<TServiceModel> ReadObjectByPrimaryKeyAsync(string primaryKey)
        {
            return _repository.ReadObjectByPrimaryKeyAsync(primaryKey);
        }

        public virtual Task<TServiceModel> ReadOptionalObjectByPrimaryKeyAsync(string primaryKey)
        {
            return _repository.ReadOptionalObjectByPrimaryKeyAsync(primaryKey);
        }

        public virtual TServiceModel ReadObjectByPrimaryKey(string primaryKey)
        {
            return _repository.ReadObjectByPrimaryKey(primaryKey);
        }

        public virtual TServiceModel ReadOptionalObjectByPrimaryKey(string primaryKey)
        {
            return _repository.ReadOptionalObjectByPrimaryKey(primaryKey);
        }

        public virtual Task<IList<TServiceModel>> ReadObjectsAsync(Func<IQueryable<TStorageModel>, IEnumerable<TStorageModel>> queryAction = null)
        {
            return _repository.ReadObjectsAsync(queryAction);
        }

        public virtual Task<ChangeSet<TServiceModel>> DeleteObjectByPrimaryKeyAsync(string primaryKey)
        {
            return _repository.DeleteObjectByPrimaryKeyAsync(primaryKey);
        }

        public virtual ChangeSet<TServiceModel> DeleteObjectByPrimaryKey(string primaryKey)
        {
            return _repository.DeleteObjectByPrimaryKey(primaryKey);
        }

        public virtual Task<ChangeSet<TServiceModel>> DeleteObjectsAsync(Func<TStorageModel, bool> predicate = null)
        {
            return _repository.DeleteObjectsAsync(predicate);
        }

        public virtual ChangeSet<TServiceModel> DeleteObjects(Func<TStorageModel, bool> predicate = null)
        {
            return _repository.DeleteObjects(predicate);
        }

        /// <summary>
        /// Unlike the other deletes, this returns a plain Task without a ChangeSet, so an override
        /// has no change list to inspect for this call.
        /// </summary>
        public virtual Task DeleteAllObjectsAsync()
        {
            return _repository.DeleteAllObjectsAsync();
        }

        public virtual long SumObjects(Func<TStorageModel, bool> predicate = null, Func<TStorageModel, long> selector = null)
        {
            return _repository.SumObjects(predicate, selector);
        }
    }
}
