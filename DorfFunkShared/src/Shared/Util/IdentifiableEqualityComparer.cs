using System.Collections.Generic;
using RENLAVO.PlatformComponents.Service.Base.Util;

namespace DorfFunkShared.Shared.Util
{
    /// <summary>
    /// Compares identifiable objects by their id, so two instances of the same stored object are
    /// equal.
    /// </summary>
    public class IdentifiableEqualityComparer<T> : IEqualityComparer<T> where T : IIdentifiable
    {
        public bool Equals(T x, T y)
        {
            return x.EqualsIdentifiable(y);
        }

        public int GetHashCode(T obj)
        {
            return obj?.Id?.GetHashCode() ?? 0;
        }
    }
}
