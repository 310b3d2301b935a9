/*
 * Wraps an inner repository and surrounds each overridden call with a region from a
 * PerformanceLogger, named after the method via nameof. Each method opens the region in a using
 * block and calls the same member on the base wrapper. The region is disposed when that call
 * returns or throws. Results, including ChangeSets and read models, pass through unchanged, so the
 * regions are the only thing this wrapper adds. Overloads share one method name, so both
 * UpdateDataByPrimaryKeyAsync overloads report under the same region name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Service.Base.Util;

namespace RENLAVO.PlatformComponents.Service.Base.Storage
{
    public class PerformanceLoggingRepository<TStorageModel, TServiceModel>:
        RepositoryWrapperBase<TStorageModel, TServiceModel>
        where TStorageModel : IIdentifiable
        where TServiceModel : class, IIdentifiable
    {
        /// <summary>
        /// Creates every region for this wrapper. This single instance is used by all calls,
        /// including async calls that may overlap in time.
        /// </summary>
        private readonly PerformanceLogger _performanceLogger;

        public PerformanceLoggingRepository(IRepository<TStorageModel, TServiceModel> repository,
            PerformanceLogger performanceLogger = null)
            : base(repository)
        {
            // Passing null, or leaving the argument out, falls back to PerformanceLogger.Default,
            // so repositories built without a logger all report to that shared one.
            _performanceLogger = performanceLogger ?? PerformanceLogger.Default;
        }

        #region Create, Update

        public override async Task<ChangeSet<TServiceModel>> CreateOrUpdateObjectAsync(TStorageModel realmObject)
        {
            // The await sits inside the using block, so the region stays open until the
            // asynchronous work completes. Returning the base task without awaiting would dispose
            // the region as soon as the task was handed back, before the work was done.
            using (_performanceLogger.Region(nameof(CreateOrUpdateObjectAsync)))
            {
                return await base.CreateOrUpdateObjectAsync(realmObject)
                    .ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        public override async Task<ChangeSet<TServiceModel>> CreateOrUpdateObjectsAsync(
            IEnumerable<TStorageModel> realmObjects)
        {
            using (_performanceLogger.Region(nameof(CreateOrUpdateObjectsAsync)))
            {
                return await base.CreateOrUpdateObjectsAsync(realmObjects)
                    .ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        public override async Task<TServiceModel> UpdateDataByPrimaryKeyAsync(string primaryKey,
            Action<TStorageModel> updateAction)
        {

            // This region name equals the one used by the Func overload below, so the Action and
            // Func variants cannot be told apart by name.
            using (_performanceLogger.Region(nameof(UpdateDataByPrimaryKeyAsync)))
            {
                return await base.UpdateDataByPrimaryKeyAsync(primaryKey, updateAction)
                    .ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        public override async Task<ChangeSet<TServiceModel>> UpdateDataByPrimaryKeyAsync(string primaryKey,
            Func<TStorageModel, bool> updateAction)
        {
            using (_performanceLogger.Region(nameof(UpdateDataByPrimaryKeyAsync)))
            {
                return await base.UpdateDataByPrimaryKeyAsync(primaryKey, updateAction)
                    .ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        public override async Task<ChangeSet<TServiceModel>> ReplaceAllObjectsAsync(
            IEnumerable<TStorageModel> realmObjects,
            Func<IQueryable<TStorageModel>, IEnumerable<TStorageModel>> queryAction = null)
        {
            // The region spans the whole replace call. realmObjects and queryAction are forwarded
            // as given, including a null queryAction.
            using (_performanceLogger.Region(nameof(ReplaceAllObjectsAsync)))
            {
                return await base.ReplaceAllObjectsAsync(realmObjects, queryAction)
                    .ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        public override async Task<ChangeSet<TServiceModel>> ReplaceOrUpdateObjectAsync(TStorageModel oldRealmObject,
            TStorageModel newRealmObject)
        {
            using (_performanceLogger.Region(nameof(ReplaceOrUpdateObjectAsync)))
            {
                return await base.ReplaceOrUpdateObjectAsync(oldRealmObject, newRealmObject)
                    .ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        public override async Task<ChangeSet<TServiceModel>> ReplaceOrUpdateObjectByPrimaryKeyAsync(string oldPrimaryKey,
            TStorageModel newRealmObject)
        {
            using (_performanceLogger.Region(nameof(ReplaceOrUpdateObjectByPrimaryKeyAsync)))
            {
                return await base.ReplaceOrUpdateObjectByPrimaryKeyAsync(oldPrimaryKey, newRealmObject)
                    .ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        #endregion

        #region Read

        /// <summary>
        /// The generic reads forward the selector unchanged. The region name leaves out TResult, so
        /// reads with different result types are grouped under one name.
        /// </summary>
        public override async Task<TResult> ReadDataByPrimaryKeyAsync<TResult>(string primaryKey, Func<TStorageModel, TResult> selector)
        {
            using (_performanceLogger.Region(nameof(ReadDataByPrimaryKeyAsync)))
            {
                return await base.ReadDataByPrimaryKeyAsync(primaryKey, selector)
                    .ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        public override async Task<TResult> ReadOptionalDataByPrimaryKeyAsync<TResult>(string primaryKey, Func<TStorageModel, TResult> selector)
        {
            using (_performanceLogger.Region(nameof(ReadOptionalDataByPrimaryKeyAsync)))
            {
                return await base.ReadOptionalDataByPrimaryKeyAsync(primaryKey, selector)
                    .ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        public override TResult ReadDataByPrimaryKey<TResult>(string primaryKey, Func<TStorageModel, TResult> selector)
        {
            // Synchronous calls need no ConfigureAwait; the region simply spans the blocking base
            // call.
            using (_performanceLogger.Region(nameof(ReadDataByPrimaryKey)))
            {
                return base.ReadDataByPrimaryKey(primaryKey, selector);
            }
        }

        public override TResult ReadOptionalDataByPrimaryKey<TResult>(string primaryKey, Func<TStorageModel, TResult> selector)
        {
            using (_performanceLogger.Region(nameof(ReadOptionalDataByPrimaryKey)))
            {
                return base.ReadOptionalDataByPrimaryKey(primaryKey, selector);
            }
        }

        public override TStorageModel ReadInternalObjectByPrimaryKey(string primaryKey)
        {
            // Returns the storage model rather than a service model; the region is the only step
            // added around it.
            using (_performanceLogger.Region(nameof(ReadInternalObjectByPrimaryKey)))
            {
                return base.ReadInternalObjectByPrimaryKey(primaryKey);
            }
        }

        public override async Task<TServiceModel> ReadObjectByPrimaryKeyAsync(string primaryKey)
        {
            // An exception from the inner read leaves the using block, and the region is still
            // disposed on the way out.
            using (_performanceLogger.Region(nameof(ReadObjectByPrimaryKeyAsync)))
            {
                return await base.ReadObjectByPrimaryKeyAsync(primaryKey)
                    .ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        public override async Task<TServiceModel> ReadOptionalObjectByPrimaryKeyAsync(string primaryKey)
        {
            using (_performanceLogger.Region(nameof(ReadOptionalObjectByPrimaryKeyAsync)))
            {
                // A null result for an absent key is passed back unchanged inside the same region.
                return await base.ReadOptionalObjectByPrimaryKeyAsync(primaryKey)
                    .ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        public override TServiceModel ReadObjectByPrimaryKey(string primaryKey)
        {
            using (_performanceLogger.Region(nameof(ReadObjectByPrimaryKey)))
            {
                return base.ReadObjectByPrimaryKey(primaryKey);
            }
        }

        public override TServiceModel ReadOptionalObjectByPrimaryKey(string primaryKey)
        {
            using (_performanceLogger.Region(nameof(ReadOptionalObjectByPrimaryKey)))
            {
                return base.ReadOptionalObjectByPrimaryKey(primaryKey);
            }
        }

        public override async Task<IList<TServiceModel>> ReadObjectsAsync(
            Func<IQueryable<TStorageModel>, IEnumerable<TStorageModel>> queryAction = null)
        {
            using (_performanceLogger.Region(nameof(ReadObjectsAsync)))
            {
                return await base.ReadObjectsAsync(queryAction)
                    .ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        #endregion

        #region Delete

        public override async Task DeleteAllObjectsAsync()
        {
            // Nothing is returned, but the await still keeps the region open until the delete has
            // finished.
            using (_performanceLogger.Region(nameof(DeleteAllObjectsAsync)))
            {
                await base.DeleteAllObjectsAsync()
                    .ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        public override ChangeSet<TServiceModel> DeleteObjectByPrimaryKey(string primaryKey)
        {
            using (_performanceLogger.Region(nameof(DeleteObjectByPrimaryKey)))
            {
                // The ChangeSet is returned as the base produced it; the region ends once the
                // synchronous delete returns.
                return base.DeleteObjectByPrimaryKey(primaryKey);
            }
        }

        public override async Task<ChangeSet<TServiceModel>> DeleteObjectByPrimaryKeyAsync(string primaryKey)
        {
            using (_performanceLogger.Region(nameof(DeleteObjectByPrimaryKeyAsync)))
            {
                return await base.DeleteObjectByPrimaryKeyAsync(primaryKey)
                    .ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        public override ChangeSet<TServiceModel> DeleteObjects(Func<TStorageModel, bool> predicate = null)
        {
            // A null predicate is forwarded as null; what it selects is up to the inner
            // repository.
            using (_performanceLogger.Region(nameof(DeleteObjects)))
            {
                return base.DeleteObjects(predicate);
            }
        }

        public override async Task<ChangeSet<TServiceModel>> DeleteObjectsAsync(Func<TStorageModel, bool> predicate = null)
        {
            using (_performanceLogger.Region(nameof(DeleteObjectsAsync)))
            {
                return await base.DeleteObjectsAsync(predicate)
                    .ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        #endregion

        /// <summary>
        /// Wrapped the same way as the other members. Both optional arguments are forwarded as
        /// given, and the long result is returned unchanged.
        /// </summary>
        public override long SumObjects(Func<TStorageModel, bool> predicate = null, Func<TStorageModel, long> selector = null)
        {
            using (_performanceLogger.Region(nameof(SumObjects)))
            {
                return base.SumObjects(predicate, selector);
            }
        }
    }
}
