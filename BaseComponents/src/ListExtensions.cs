/*
 * List helpers search or collect items starting at a given index and reject any start outside the
 * list, so an empty list makes both throw.
 */
using System;
using System.Collections.Generic;

namespace de.bravavex.vellania.dd.BaseComponents
{
    public static class ListExtensions
    {
        public static int IndexOf<T>(this IList<T> list, T item, IEqualityComparer<T> comparer, int startIndex)
        {
            if (comparer == null)
            {
                throw new ArgumentNullException(nameof(comparer));
            }

            if (startIndex < 0 || startIndex >= list.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(startIndex));
            }

            for (int i = startIndex; i < list.Count; i++)
            {
                if (comparer.Equals(list[i], item))
                {
                    return i;
                }
            }

            // Returns -1 when no item at or after startIndex matches.
            return IndexNotFound;
        }

        /// <summary>
        /// Collect in collection items until the predicate returns false.
        /// </summary>
        public static void CollectItemsWhile<TType>(this IList<TType> list, Func<int, TType, bool> isIncluded, out IList<TType> collectedItems, int startIndex)
        {
            if (isIncluded == null)
            {
                throw new ArgumentNullException(nameof(isIncluded));
            }

            if (startIndex < 0 || startIndex >= list.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(startIndex));
            }

            // The start item is taken without asking the predicate, which only sees later items
            // with their index. Example: [1,2,3,5] from index 0 with "value equals index plus one"
            // collects 1, 2, 3 and stops at 5.
            collectedItems = new List<TType>{list[startIndex]};
            while (startIndex + 1 < list.Count && isIncluded(startIndex + 1, list[startIndex + 1]))
            {
                startIndex++;
                collectedItems.Add(list[startIndex]);
            }
        }

        private const int IndexNotFound = -1;
    }
}
