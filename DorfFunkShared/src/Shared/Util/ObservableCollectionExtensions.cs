using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Service.Base.Util;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DorfFunkShared.Shared.Util
{
    /// <summary>
    /// Helper methods to apply a <see cref="ChangeSet"/> to an <see cref="BatchObservableCollection"/>
    /// </summary>
    public static class ObservableCollectionExtensions
    {
        /// <summary>
        /// Items are matched by identity through IIdentifiable rather than by reference, so a fresh
        /// object loaded from the database still finds the instance shown in the list.
        /// </summary>
        private static IEqualityComparer<IIdentifiable> identifiableEqualityComparer = new IdentifiableEqualityComparer<IIdentifiable>();

        /// <summary>
        /// Index is -1 when no element in the list has the same identity; callers then skip the
        /// item rather than fail.
        /// </summary>
        private static bool TryGetItemIndex<T>(IList<T> observableCollection, T item, out int index) where T : class, IIdentifiable
        {
            index = observableCollection.IndexOf(item, identifiableEqualityComparer);
            return index != -1;
        }
        
        private static void RemoveDeleted<T>(IList<T> observableCollection, ChangeSet<T> changeSet) where T : class, IIdentifiable
        {
            // A deleted item that is not in the list is ignored, so the same change set can be
            // applied more than once without error.
            foreach (var deleted in changeSet.Deleted)
            {
                if (TryGetItemIndex(observableCollection, deleted, out var index))
                {
                    observableCollection.RemoveAt(index);
                }
            }
        }

        private static void ReplaceUpdated<T>(IList<T> observableCollection, ChangeSet<T> changeSet) where T : class, IIdentifiable
        {
            foreach (var updated in changeSet.Updated)
            {
                // The lookup uses the old instance's identity, and the new instance takes over the
                // same position, so the list order is kept.
                if (TryGetItemIndex(observableCollection, updated.Old, out var index))
                {
                    observableCollection[index] = updated.New;
                }
            }
        }
        
        /// <summary>
        /// Applies the given <see cref="ChangeSet"/> to this <see cref="BatchObservableCollection"/>.
        /// It removes deleted items, replaces updated ones and adds newly created ones.
        /// This is mainly used for Realm DB where a change in the DB results in a change set.
        /// </summary>
        /// <param name="batchObservableCollection">This observable collection gets the change set applied</param>
        /// <param name="changeSet">The change set with deleted, updated and created items</param>
        public static void ApplyChangeSet<T>(this BatchObservableCollection<T> batchObservableCollection, ChangeSet<T> changeSet) where T : class, IIdentifiable
        {
            // An empty change set returns early and raises no collection change events.
            if (changeSet.IsEmpty)
            {
                return;
            }

            // Deletions run before replacements and additions, so a removed item never shifts the
            // index found for a later update.
            RemoveDeleted(batchObservableCollection, changeSet);
            ReplaceUpdated(batchObservableCollection, changeSet);

            if (changeSet.HasCreated)
            {
                // use AddRange to prevent multiple update of binding
                batchObservableCollection.AddRange(changeSet.Created);
            }
        }

        /// <summary>
        /// Applies the given <see cref="ChangeSet"/> to this <see cref="ObservableCollection"/>.
        /// It removes deleted items, replaces updated ones and adds newly created ones.
        /// This is mainly used for Realm DB where a change in the DB results in a change set.
        /// </summary>
        /// <param name="observableCollection">This observable collection gets the change set applied</param>
        /// <param name="changeSet">The change set with deleted, updated and created items</param>
        public static void ApplyChangeSet<T>(this ObservableCollection<T> observableCollection, ChangeSet<T> changeSet) where T : class, IIdentifiable
        {
            // Unlike the batch version, each created item is added one by one, so bindings get one
            // change event per item.
            if (changeSet.IsEmpty)
            {
                return;
            }

            RemoveDeleted(observableCollection, changeSet);
            ReplaceUpdated(observableCollection, changeSet);

            foreach (var created in changeSet.Created)
            {
                observableCollection.Add(created);
            }
        }
    }
}
