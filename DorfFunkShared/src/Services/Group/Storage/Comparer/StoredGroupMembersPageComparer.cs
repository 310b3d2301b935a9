/*
 * Equality comparer for stored member pages. Pages match when Id, GroupId, IsLast, Count,
 * PageNumber and the members all agree; the members are compared in order using the
 * person-reference comparer. The hash mixes the same six values.
 */
using System.Linq;
using System.Collections.Generic;

using DorfFunkShared.Services.Group.Storage.Model;

using RENLAVO.PlatformComponents.Service.Person.Storage.Comparer;

using de.bravavex.vellania.dd.BaseComponents;

namespace DorfFunkShared.Services.Group.Storage.Comparer
{
    /// <summary>
    /// A comparer comparing two members pages.
    /// </summary>
    internal sealed class StoredGroupMembersPageComparer : IEqualityComparer<StoredGroupMembersPage>
    {

        /// <inheritdoc />
        public bool Equals(StoredGroupMembersPage x, StoredGroupMembersPage y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            // After the reference check, a single null side means the pages differ.
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
            {
                return false;
            }

            // IsLast is nullable and null equals only null, so a page with an unknown IsLast
            // differs from one marked false.
            return x.Id == y.Id &&
                x.GroupId == y.GroupId &&
                x.IsLast == y.IsLast &&
                x.Count == y.Count &&
                x.PageNumber == y.PageNumber &&
                x.Members.SequenceEqual(y.Members, StoredPersonReferenceEqualityComparer.Default);
        }

        /// <summary>
        /// obj must not be null. An unset IsLast hashes as 0, the same as false, while Equals still
        /// tells them apart, so null and false pages only collide in the hash.
        /// </summary>
        public int GetHashCode(StoredGroupMembersPage obj)
        {
            unchecked
            {
                var hashCode = -87520560;
                hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(obj.Id);
                hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(obj.GroupId);
                // The members are hashed in order, as Equals compares them.
                hashCode = hashCode * -1521134295 + Enumerables.SequenceHashCode(obj.Members, StoredPersonReferenceEqualityComparer.Default);
                hashCode = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(obj.IsLast);
                hashCode = hashCode * -1521134295 + EqualityComparer<int>.Default.GetHashCode(obj.PageNumber);
                hashCode = hashCode * -1521134295 + EqualityComparer<int>.Default.GetHashCode(obj.Count);

                return hashCode;
            }
        }

    }
}
