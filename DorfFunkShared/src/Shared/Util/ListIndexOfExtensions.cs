using System.Collections.Generic;
using de.bravavex.vellania.dd.BaseComponents;

namespace DorfFunkShared.Shared.Util
{
    /// <summary>
    /// Searches the whole list with a comparer; an empty list gives -1.
    /// </summary>
    public static class ListIndexOfExtensions
    {
        public static int IndexOf<T>(this IList<T> list, T item, IEqualityComparer<T> comparer)
        {
            if (list.Count == 0)
            {
                return -1;
            }

            return list.IndexOf(item, comparer, 0);
        }
    }
}
