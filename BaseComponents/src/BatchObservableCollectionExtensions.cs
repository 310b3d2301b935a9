/*
 * Brings a BatchObservableCollection into line with a source list and its order, grouping changes
 * into batched notifications. SyncFrom handles the cases where either side is empty. Otherwise it
 * hands off to SyncItemsFromList, which removes target items missing from the source and then
 * walks the source by index. During that walk it refreshes, moves, inserts and appends items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace de.bravavex.vellania.dd.BaseComponents
{
    public static class BatchObservableCollectionExtensions
    {
        public static void RemoveItemsNotIn<TType>(
            this BatchObservableCollection<TType> targetItems, 
            IEnumerable<TType> sourceItems,
            IEqualityComparer<TType> comparer)
        {
            for (var index = 0; index < targetItems.Count; index++)
            {
                var item = targetItems[index];
                if (!sourceItems.Contains(item, comparer))
                {
                    // The predicate matches items absent from the source, and removedRange's count
                    // tells RemoveAt how many items to drop from index in one batched call.
                    targetItems.CollectItemsWhile(
                        (_, currentItem) => !sourceItems.Contains(currentItem, comparer), out var removedRange, startIndex: index);
                    targetItems.RemoveAt(index, removedRange.Count);
                }
            }
        }

        public static void SyncItemsFromList<TType>(
            BatchObservableCollection<TType> targetItems, 
            IList<TType> sourceItems,
            Func<TType, TType, bool> hasChanged, 
            IEqualityComparer<TType> comparer)
        {
            // Removal comes first so the walk below only has to reorder, refresh and insert.
            targetItems.RemoveItemsNotIn(sourceItems, comparer);
            
            for (var index = 0; index < sourceItems.Count; index++)
            {
                // Once the target runs out, the rest of the source is appended in one batch: with
                // a source of 5 and a target of 3, index 3 adds source items 3 and 4.
                if (index >= targetItems.Count)
                {
                    targetItems.AddRange(sourceItems.Skip(index));
                    break;
                }

                var sourceItem = sourceItems[index];
                var targetItem = targetItems[index];
                
                if (comparer.Equals(sourceItem, targetItem))
                {
                    if (targetItem.HasItemChanged(sourceItem, hasChanged))
                    {
                        // The predicate accepts positions that are still inside the target, match
                        // by comparer and report a change, so a run of changed items is replaced
                        // together.
                        sourceItems.CollectItemsWhile(
                            (i, currentItem) => i < targetItems.Count
                                                && comparer.Equals(currentItem, targetItems[i])
                                                && targetItems[i].HasItemChanged(currentItem, hasChanged), out var itemsNeedingRefresh,
                            startIndex: index);
                        targetItems.ReplaceRange(index, itemsNeedingRefresh);
                        // Minus one because the loop's increment follows: a run of 3 replaced at
                        // index 2 sets index to 4, so the next pass checks 5.
                        index += itemsNeedingRefresh.Count - 1;
                    }
                }
                else
                {
                    int removedIndex = targetItems.IndexOf(sourceItem, comparer, index);

                    if (removedIndex > -1)
                    {
                        // The moved item is swapped for its source version only if hasChanged
                        // reports a change; the indexer set raises its own Replace event.
                        targetItems.Move(removedIndex, index);
                        if (targetItems[index].HasItemChanged(sourceItem, hasChanged))
                        {
                            targetItems[index] = sourceItem;
                        }
                    }
                    else
                    {
                        sourceItems.CollectItemsWhile(
                            (_, currentItem) => !targetItems.Contains(currentItem, comparer),
                            out var missingRange,
                            startIndex: index);
                        // The item is nowhere in the target, so the gathered absent items are
                        // inserted at index in one batch, and index then skips past them.
                        targetItems.InsertRange(index, missingRange);
                        index += missingRange.Count - 1;
                    }
                }
            }
        }

        private static bool HasItemChanged<TType>(
            this TType before, 
            TType after, 
            Func<TType, TType, bool> hasChanged)
        {
            // A null callback means no item ever counts as changed, so only membership and order
            // are synchronized.
            return hasChanged != null && hasChanged(before, after);
        }

        public static void SyncFrom<TType>(
            this BatchObservableCollection<TType> targetItems, 
            IList<TType> sourceItems, 
            Func<TType, TType, bool> hasChanged, 
            IEqualityComparer<TType> comparer = null)
        {
            comparer = comparer ?? EqualityComparer<TType>.Default;
            
            Logger.Debug($"Updating collection (source item count: {sourceItems.Count}; taget item count: {targetItems.Count})");

            var sourceIsEmpty = sourceItems.Count == 0;
            var targetIsEmpty = targetItems.Count == 0;

            if (sourceIsEmpty && targetIsEmpty)
            {
                Logger.Debug("Collection sync: skipping update (nothing to do)");
                return;
            }

            if (sourceIsEmpty)
            {
                Logger.Debug("Collection sync: clearing target list");
                // Clear raises a single Reset notification instead of one removal per item.
                targetItems.Clear();
                return;
            }

            if (targetIsEmpty)
            {
                Logger.Debug("Collection sync: copying all elements in target list");
                targetItems.AddRange(sourceItems);
                return;
            }

            SyncItemsFromList(targetItems, sourceItems, hasChanged, comparer);
        }
    }
}
