/*
 * Equality comparer for stored admin lists. Two entries match when Id, GroupId and the admins all
 * agree; the admins are taken in order and matched with the person-reference comparer. The hash
 * mixes the same three parts.
 */
using System.Linq;
using System.Collections.Generic;

using RENLAVO.PlatformComponents.Service.Person.Storage.Comparer;
using RENLAVO.PlatformComponents.Service.Person.Storage.Model;

using DorfFunkShared.Services.Group.Storage.Model;

using de.bravavex.vellania.dd.BaseComponents;

namespace DorfFunkShared.Services.Group.Storage.Comparer
{
    /// <summary>
    /// A comparer comparing two Admins pages.
    /// </summary>
    internal sealed class StoredGroupAdminsComparer : IEqualityComparer<StoredGroupAdmins>
    {

        /// <inheritdoc />
        public bool Equals(StoredGroupAdmins x, StoredGroupAdmins y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            // Past the reference check, one null entry and one non-null entry are never equal.
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
            {
                return false;
            }

            return x.Id == y.Id &&
                x.GroupId == y.GroupId &&
                x.Admins.SequenceEqual(y.Admins, StoredPersonReferenceEqualityComparer.Default);
        }

        /// <summary>
        /// obj must not be null, because its members are read directly. A null Id or GroupId hashes
        /// as 0, and overflow wraps inside unchecked.
        /// </summary>
        public int GetHashCode(StoredGroupAdmins obj)
        {
            unchecked
            {
                var hashCode = -87520560;
                hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(obj.Id);
                hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(obj.GroupId);
                // The admins are hashed in order, as Equals compares them.
                hashCode = hashCode * -1521134295 + Enumerables.SequenceHashCode(obj.Admins, StoredPersonReferenceEqualityComparer.Default);

                return hashCode;
            }
        }

    }
}
