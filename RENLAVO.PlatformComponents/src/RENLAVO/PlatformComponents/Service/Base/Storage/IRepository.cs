using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Service.Base.Util;

namespace RENLAVO.PlatformComponents.Service.Base.Storage
{
    /// <summary>
    /// Stores objects of a storage model and hands them out as service models. The writes report
    /// what they changed as a <see cref="ChangeSet{T}"/> of service models. A "Read..." of a
    /// missing key throws <see cref="ObjectNotFoundException"/>, a "ReadOptional..." gives null
    /// (or the default).
    /// </summary>
    public interface IRepository<TStorageModel, TServiceModel>
        where TStorageModel : IIdentifiable
        where TServiceModel : class, IIdentifiable
    {
        #region Create, Update

        /// <summary>
        /// Stores the object, or updates the one stored under its id. An update that changes
        /// nothing gives an empty change set.
        /// </summary>
        Task<ChangeSet<TServiceModel>> CreateOrUpdateObjectAsync(TStorageModel realmObject);

        Task<ChangeSet<TServiceModel>> CreateOrUpdateObjectsAsync(IEnumerable<TStorageModel> realmObjects);

        /// <summary>
        /// Changes the stored object in place and returns its new version.
        /// </summary>
        Task<TServiceModel> UpdateDataByPrimaryKeyAsync(string primaryKey, Action<TStorageModel> updateAction);

        /// <summary>
        /// Changes the stored object in place; the action returns whether it changed anything.
        /// </summary>
        Task<ChangeSet<TServiceModel>> UpdateDataByPrimaryKeyAsync(string primaryKey, Func<TStorageModel, bool> updateAction);

        /// <summary>
        /// Replaces the old object by the new one: an update when both have the same id, else a
        /// delete and a create.
        /// </summary>
        Task<ChangeSet<TServiceModel>> ReplaceOrUpdateObjectAsync(TStorageModel oldRealmObject, TStorageModel newRealmObject);

        Task<ChangeSet<TServiceModel>> ReplaceOrUpdateObjectByPrimaryKeyAsync(string oldPrimaryKey, TStorageModel newRealmObject);

        /// <summary>
        /// Makes the given objects the stored ones: they are created or updated, and the stored
        /// objects (those the query selects, when one is given) that are not among them are deleted.
        /// </summary>
        Task<ChangeSet<TServiceModel>> ReplaceAllObjectsAsync(IEnumerable<TStorageModel> realmObjects,
            Func<IQueryable<TStorageModel>, IEnumerable<TStorageModel>> queryAction = null);

        #endregion

        #region Read

        Task<TResult> ReadDataByPrimaryKeyAsync<TResult>(string primaryKey, Func<TStorageModel, TResult> selector);

        Task<TResult> ReadOptionalDataByPrimaryKeyAsync<TResult>(string primaryKey, Func<TStorageModel, TResult> selector);

        TResult ReadDataByPrimaryKey<TResult>(string primaryKey, Func<TStorageModel, TResult> selector);

        TResult ReadOptionalDataByPrimaryKey<TResult>(string primaryKey, Func<TStorageModel, TResult> selector);

        /// <summary>
        /// The stored object itself.
        /// </summary>
        TStorageModel ReadInternalObjectByPrimaryKey(string primaryKey);

        Task<TServiceModel> ReadObjectByPrimaryKeyAsync(string primaryKey);

        Task<TServiceModel> ReadOptionalObjectByPrimaryKeyAsync(string primaryKey);

        TServiceModel ReadObjectByPrimaryKey(string primaryKey);

        TServiceModel ReadOptionalObjectByPrimaryKey(string primaryKey);

        /// <summary>
        /// All stored objects, or those the query selects.
        /// </summary>
        Task<IList<TServiceModel>> ReadObjectsAsync(Func<IQueryable<TStorageModel>, IEnumerable<TStorageModel>> queryAction = null);

        #endregion

        #region Delete

        /// <summary>
        /// Deletes the object stored under the key; an empty change set when there is none.
        /// </summary>
        Task<ChangeSet<TServiceModel>> DeleteObjectByPrimaryKeyAsync(string primaryKey);

        ChangeSet<TServiceModel> DeleteObjectByPrimaryKey(string primaryKey);

        /// <summary>
        /// Deletes the objects the predicate selects, or all of them without one.
        /// </summary>
        Task<ChangeSet<TServiceModel>> DeleteObjectsAsync(Func<TStorageModel, bool> predicate = null);

        ChangeSet<TServiceModel> DeleteObjects(Func<TStorageModel, bool> predicate = null);

        Task DeleteAllObjectsAsync();

        #endregion

        /// <summary>
        /// The sum of the selector over the objects the predicate selects (all without one); without
        /// a selector, their number.
        /// </summary>
        long SumObjects(Func<TStorageModel, bool> predicate = null, Func<TStorageModel, long> selector = null);
    }
}
