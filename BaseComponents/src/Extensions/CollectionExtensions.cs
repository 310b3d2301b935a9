using System;
using System.Collections;
using System.Collections.Generic;

namespace de.bravavex.vellania.dd.BaseComponents.Extensions {
    public static class CollectionExtensions {
        /// <summary>
        /// A null action is skipped, but the sequence is still fully enumerated.
        /// </summary>
        public static void ForEach<TType>(this IEnumerable<TType> enumerable, Action<TType> action) {
            foreach (var element in enumerable) {
                action?.Invoke(element);
            }
        }

        /// <summary>
        /// Adds the elements of the specified collection to the end of the List. <see cref="List{T}.AddRange"/>
        /// </summary>
        public static void AddRange<T>(this IList<T> list, IEnumerable<T> collection) {
            if (list == null) throw new ArgumentNullException(nameof(list));
            if (collection == null) throw new ArgumentNullException(nameof(collection));

            // use AddRange of List if possible
            if (list is List<T> l) {
                l.AddRange(collection);

            } else {
                foreach (var element in collection) {
                    list.Add(element);
                }
            }
        }
    }
}
