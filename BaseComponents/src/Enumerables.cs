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
    }
}
