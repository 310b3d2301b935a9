/*
 * Value equality for stored groups over all fourteen persisted fields. Strings are compared by
 * ordinal equality, the logo through the media-item comparer, and the geo-area ids as ordered
 * sequences. GetHashCode folds in the same fields, starting from a seed of 41 and multiplying by
 * 59 at each step.
 */
using System.Collections.Generic;
using System.Linq;

using DorfFunkShared.Services.Group.Storage.Model;

using RENLAVO.PlatformComponents.Service.Common.Storage.Comparer;
using de.bravavex.vellania.dd.BaseComponents;

namespace DorfFunkShared.Services.Group.Storage.Comparer
{
    internal class StoredGroupEqualityComparer : IEqualityComparer<StoredGroup>
    {
        /// <summary>
        /// Neither argument may be null: the first member access on a null argument throws
        /// NullReferenceException.
        /// </summary>
        public bool Equals(StoredGroup x, StoredGroup y)
        {
            return x.Id == y.Id &&
                   StoredMediaItemEqualityComparer.Default.Equals(x.Logo, y.Logo) &&
                   x.Name == y.Name &&
                   x.Description == y.Description &&
                   x.ShortName == y.ShortName &&
                   x.MainGeoAreaId == y.MainGeoAreaId &&
                   (ReferenceEquals(x.GeoAreaIds, y.GeoAreaIds) ||
                    (x.GeoAreaIds != null && y.GeoAreaIds != null && x.GeoAreaIds.SequenceEqual(y.GeoAreaIds))) &&
                   x.Accessibility == y.Accessibility &&
                   x.Visibility == y.Visibility &&
                   x.ContentVisibility == y.ContentVisibility &&
                   x.MemberCount == y.MemberCount &&
                   x.MembershipStatus == y.MembershipStatus &&
                   x.FilterStatus == y.FilterStatus &&
                   x.Deleted == y.Deleted;
        }

        public int GetHashCode(StoredGroup obj)
        {
            unchecked
            {
                // Null strings and a null logo are skipped rather than folded in as zero. Example:
                // if Id is null and Name is set, the hash becomes 41 * 59 + Name.GetHashCode(),
                // that is 2419 plus the name's hash, before the remaining fields are mixed in.
                var hashCode = 41;

                if (obj.Id != null)
                {
                    hashCode = hashCode * 59 + obj.Id.GetHashCode();
                }
                if (obj.Name != null)
                {
                    hashCode = hashCode * 59 + obj.Name.GetHashCode();
                }
                if (obj.ShortName != null)
                {
                    hashCode = hashCode * 59 + obj.ShortName.GetHashCode();
                }
                if (obj.GeoAreaIds != null)
                {
                    // Hashes the list elements, which fits the sequence check in Equals.
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(obj.GeoAreaIds);
                }
                if (obj.Logo != null)
                {
                    hashCode = hashCode * 59 + obj.Logo.GetHashCode();
                }
                // Value-type fields are mixed in unconditionally, since they cannot be null.
                hashCode = hashCode * 59 + obj.Accessibility.GetHashCode();
                hashCode = hashCode * 59 + obj.ContentVisibility.GetHashCode();
                hashCode = hashCode * 59 + obj.MemberCount.GetHashCode();
                hashCode = hashCode * 59 + obj.MembershipStatus.GetHashCode();
                hashCode = hashCode * 59 + obj.Deleted.GetHashCode();
                if (obj.Description != null)
                {
                    hashCode = hashCode * 59 + obj.Description.GetHashCode();
                }
                if (obj.MainGeoAreaId != null)
                {
                    hashCode = hashCode * 59 + obj.MainGeoAreaId.GetHashCode();
                }
                hashCode = hashCode * 59 + obj.Visibility.GetHashCode();
                hashCode = hashCode * 59 + obj.FilterStatus.GetHashCode();

                return hashCode;
            }
        }
    }
}
