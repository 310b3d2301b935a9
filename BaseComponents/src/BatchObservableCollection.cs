/*
 * Extends ObservableCollection with bulk add, insert, remove, move and replace operations. Each
 * one changes the protected Items list directly and then raises a single CollectionChanged event
 * for the whole range. Add, insert and multi-item remove also raise PropertyChanged for Count and
 * the indexer. Every bulk method checks its arguments first and calls CheckReentrancy before
 * touching Items, so a CollectionChanged handler that changes the collection while more than one
 * handler is subscribed causes an exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;


namespace de.bravavex.vellania.dd.BaseComponents
{
    /// <summary>
    /// Provides a dynamic data collection for clients that wish to batch collection notifications, e.g. because they are using
    /// an expensive operation like sorting that would normally trigger a notification for every operation.
    /// </summary>
    /// <typeparam name="T">The type of the elements in the collection.</typeparam>
    public class BatchObservableCollection<T> : ObservableCollection<T>
    {
        #region Constants and Fields

        /// <summary>
        /// These are the property names the base collection reports for count and indexer changes;
        /// "Item[]" is the name that bindings watch for indexer changes.
        /// </summary>
        protected const string CountName = "Count";
        protected const string IndexerName = "Item[]";
        
        #endregion

        #region Protected Methods

        protected void OnCountPropertyChanged()
        {
            OnPropertyChanged(CountPropertyChangedEventArgs);
        }

        protected void OnIndexerPropertyChanged()
        {
            OnPropertyChanged(IndexerPropertyChangedEventArgs);
        }
        
        private void OnEssentialPropertiesChanged()
        {
            OnCountPropertyChanged();
            OnIndexerPropertyChanged();
        }

        /// <summary>
        /// A List&lt;T&gt; argument is reused as it is, so the event's NewItems is the caller's own
        /// list. Any other sequence is materialized once so it is not enumerated twice, once to add
        /// and once for the event.
        /// </summary>
        protected static IList<T> ListFromRange(IEnumerable<T> range)
        {
            return range is List<T> existingList ? existingList : range.ToList();
        }
        
        #endregion

        #region Public methods

        public void AddRange(IEnumerable<T> range)
        {
            if (range == null)
            {
                throw new ArgumentNullException(nameof(range));
            }

            CheckReentrancy();

            // Captured before adding because the event needs the index of the first new item,
            // which is the old count, e.g. 3 for a list of three.
            var startIndex = Items.Count;

            var itemsAsList = ListFromRange(range);
            foreach (var item in itemsAsList)
            {
                Items.Add(item);
            }

            OnEssentialPropertiesChanged();

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, (IList)itemsAsList,
                startIndex));
        }

        public void InsertRange(int index, IEnumerable<T> range)
        {
            if ((index < 0) || (index > Count))
            {
                throw new ArgumentOutOfRangeException(nameof(index));
            }

            if (range == null)
            {
                throw new ArgumentNullException(nameof(range));
            }
            
            CheckReentrancy();

            var startingIndex = index;

            var itemsAsList = ListFromRange(range);
            foreach (var item in itemsAsList)
            {
                // The post-increment keeps the range's order: inserting [a, b] at 2 into [x, y, z]
                // yields [x, y, a, b, z].
                Items.Insert(index++, item);
            }

            OnEssentialPropertiesChanged();

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, (IList)itemsAsList,
                startingIndex));
        }
        
        public void RemoveAt(int index, int count)
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(index));
            }

            // The whole span must fit: removing 3 items from index 3 of a five-item list throws
            // because 3 + 3 > 5.
            if (index + count > Count)
            {
                throw new ArgumentOutOfRangeException(nameof(count));
            }

            if (count == 0)
            {
                return;
            }
            // A single item goes through the base RemoveAt, which raises its own notifications.
            if (count == 1)
            {
                RemoveAt(index);
                return;
            }

            CheckReentrancy();

            // Copied before removal so the Remove event can report the items that were taken out.
            var removedRange = Items.Skip(index).Take(count).ToArray();
            
            for (var i = 0; i < count; i++)
            {
                // Removing at the same index each time works because later items shift down: for
                // [a, b, c, d] with index 1 and count 2, b and then c are removed, leaving [a, d].
                Items.RemoveAt(index);
            }

            OnEssentialPropertiesChanged();

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removedRange,
                index));
        }

        public void Move(int oldIndex, int newIndex, int count)
        {
            if (oldIndex < 0 || oldIndex + count > Count)
            {
                throw new ArgumentOutOfRangeException(nameof(oldIndex));
            }            
            // newIndex is a position in the list after the block has been taken out, so newIndex +
            // count must also fit within Count.
            if (newIndex < 0 || newIndex + count > Count)
            {
                throw new ArgumentOutOfRangeException(nameof(newIndex));
            }

            if (oldIndex == newIndex)
            {
                return;
            }
            if (count == 1)
            {
                Move(oldIndex, newIndex);
                return;
            }

            CheckReentrancy();

            var movedItems = new List<T>(count);
            for (var i = 0; i < count; i++)
            {
                var item = Items[oldIndex];
                movedItems.Add(item);
                Items.RemoveAt(oldIndex);
            }
            // Moving 2 items from 0 to 2 in [a, b, c, d, e] first gives [c, d, e], then inserting
            // at 2 and 3 gives [c, d, a, b, e].
            for (var i = 0; i < movedItems.Count; i++)
            {
                Items.Insert(newIndex + i, movedItems[i]);
            }

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, movedItems,
                newIndex, oldIndex));
        }

        public void ReplaceRange(int startIndex, IEnumerable<T> range)
        {
            if (range == null)
            {
                throw new ArgumentNullException(nameof(range));
            }

            // The range is materialized first because its length sets how far the bounds check
            // reaches.
            var itemsAsList = ListFromRange(range);
            if ((startIndex < 0) || (startIndex + itemsAsList.Count > Count))
            {
                throw new ArgumentOutOfRangeException(nameof(startIndex));
            }
            
            CheckReentrancy();

            // Replaces in place: startIndex 1 with [p, q] on [a, b, c] gives [a, p, q] and reports
            // [b, c] as the old items.
            var removedItems = new T[itemsAsList.Count];
            for (var i = 0; i < itemsAsList.Count; i++)
            {
                var index = startIndex + i;
                removedItems[i] = Items[index];
                Items[index] = itemsAsList[i];
            }
            
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, (IList)itemsAsList,
                removedItems, startIndex));
        }
        #endregion

        private static readonly PropertyChangedEventArgs CountPropertyChangedEventArgs =
            new PropertyChangedEventArgs(CountName);

        private static readonly PropertyChangedEventArgs IndexerPropertyChangedEventArgs =
            new PropertyChangedEventArgs(IndexerName);
    }
}
