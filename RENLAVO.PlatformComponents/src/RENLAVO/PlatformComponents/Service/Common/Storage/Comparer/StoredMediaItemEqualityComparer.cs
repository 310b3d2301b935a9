/*
 * Lets sets and dictionaries treat two StoredMediaItem objects as the same when their id and all
 * seven size URLs match. The hash is built from the same eight fields, so items that compare equal
 * always hash alike.
 */
using System.Collections.Generic;

using RENLAVO.PlatformComponents.Service.Common.Storage.Model;

namespace RENLAVO.PlatformComponents.Service.Common.Storage.Comparer
{
    /// <summary>
    /// Implements an IEqualityComparer that compares StoredMediaItems by their id and URLs. Null
    /// equals only null.
    /// </summary>
    public sealed class StoredMediaItemEqualityComparer : IEqualityComparer<StoredMediaItem>
    {
        /// <summary>
        /// Singleton instance of the comparer.
        /// </summary>
        public static IEqualityComparer<StoredMediaItem> Default { get; } = new StoredMediaItemEqualityComparer();

        /// <inheritdoc />
        public bool Equals(StoredMediaItem x, StoredMediaItem y)
        {
            // Covers the same instance and also two nulls, which the next check would otherwise
            // report as unequal.
            if (ReferenceEquals(x, y))
                return true;
            if ((x == null) || (y == null))
                return false;

            // String == compares ordinally and case-sensitively, and two null URLs count as equal.
            // One differing field makes the whole result false.
            return
                x.Id == y.Id &&
                x.Thumbnail == y.Thumbnail &&
                x.ExtraSmall == y.ExtraSmall &&
                x.Small == y.Small &&
                x.Medium == y.Medium &&
                x.Large == y.Large &&
                x.ExtraLarge == y.ExtraLarge &&
                x.Original == y.Original;
        }

        /// <inheritdoc />
        public int GetHashCode(StoredMediaItem obj)
        {
            if (obj == null)
                return 0;

            // The multiplications overflow int; unchecked makes them wrap around instead of
            // throwing, even when the project builds with overflow checks.
            unchecked
            {
                const int modifier = -1521134295;
                int hash = 1430287;
                // Each step multiplies the running hash before adding the next field, so field
                // order matters and swapping two URL values usually changes the hash. A null field
                // adds 0.
                hash = hash * modifier + EqualityComparer<string>.Default.GetHashCode(obj.Id);
                hash = hash * modifier + EqualityComparer<string>.Default.GetHashCode(obj.Thumbnail);
                hash = hash * modifier + EqualityComparer<string>.Default.GetHashCode(obj.ExtraSmall);
                hash = hash * modifier + EqualityComparer<string>.Default.GetHashCode(obj.Small);
                hash = hash * modifier + EqualityComparer<string>.Default.GetHashCode(obj.Medium);
                hash = hash * modifier + EqualityComparer<string>.Default.GetHashCode(obj.Large);
                hash = hash * modifier + EqualityComparer<string>.Default.GetHashCode(obj.ExtraLarge);
                hash = hash * modifier + EqualityComparer<string>.Default.GetHashCode(obj.Original);
                return hash;
            }
        }
    }
}
