using System.Collections.Generic;
using System.Linq;

namespace de.bravavex.vellania.dd.BaseComponents
{
    public static class Enumerables
    {
        /// <summary>
        /// Null-safe comparison: two nulls (or the same reference) are equal, exactly one null is
        /// unequal, otherwise elements are compared in order with the default comparer.
        /// </summary>
        public static bool SequenceEqual<T>(IEnumerable<T> first, IEnumerable<T> second)
        {
            if (first == second)
            {
                return true;
            }
            if ((first == null) != (second == null))
            {
                return false;
            }
            return first.SequenceEqual(second);
        }

        public static bool SequenceEqual<T>(IEnumerable<T> first, IEnumerable<T> second, IEqualityComparer<T> comparer)
        {
            if (first == second)
            {
                return true;
            }
            // After this check both are non-null, so the LINQ call cannot throw for a null source.
            if ((first == null) != (second == null))
            {
                return false;
            }
            return first.SequenceEqual(second, comparer);
        }

        /// <summary>
        /// A hash of the elements in order, to go with SequenceEqual: equal sequences hash alike.
        /// A null sequence or element counts as 0; a null comparer means the default one.
        /// </summary>
        public static int SequenceHashCode<T>(IEnumerable<T> items, IEqualityComparer<T> comparer = null)
        {
            if (items == null)
            {
                return 0;
            }
            comparer ??= EqualityComparer<T>.Default;
            unchecked
            {
                var hash = 17;
                foreach (var item in items)
                {
                    hash = hash * 31 + (item == null ? 0 : comparer.GetHashCode(item));
                }
                return hash;
            }
        }
    }
}
