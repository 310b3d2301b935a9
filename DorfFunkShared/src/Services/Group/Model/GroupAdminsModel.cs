/*
 * Read-only in-memory model that pairs a group id with its list of admin person references and
 * gives it value equality over Id, GroupId and Admins. The constructor passes groupId to the base
 * class before validating it, and it keeps the admins list it is given without copying it.
 * GetHashCode mixes the same three values that Equals compares, so equal models hash alike.
 */
using System.Collections.Generic;

using RENLAVO.PlatformComponents.Service.Base.Model;
using RENLAVO.PlatformComponents.Service.Base.Util;
using RENLAVO.PlatformComponents.Service.Person.Model;

namespace DorfFunkShared.Services.Group.Model
{
    public sealed class GroupAdminsModel : IdentifiableBase, System.IEquatable<GroupAdminsModel>
    {
        /// <summary>
        /// admins is not checked and may be null; Equals and GetHashCode both accept a null list
        /// through EqualityComparer&lt;T&gt;.Default.
        /// </summary>
        public GroupAdminsModel(string groupId, IList<PersonReferenceModel> admins) : base(groupId)
        {
            Check.ArgumentIsNotNullAndNotEmpty(groupId, nameof(groupId));

            GroupId = groupId;
            Admins = admins;
        }

        /// <summary>
        /// The id of the group for which the admins are listed.
        /// </summary>
        public string GroupId { get; }

        /// <summary>
        /// The list of admins.
        /// </summary>
        public IList<PersonReferenceModel> Admins { get; }

        /// <inheritdoc />
        public bool Equals(GroupAdminsModel other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Admins is compared with the list's own Equals, not element by element. For a List<T>
            // this means two models are equal only when they share the same list instance.
            return other != null &&
                Id == other.Id &&
                EqualityComparer<string>.Default.Equals(GroupId, other.GroupId) &&
                EqualityComparer<IList<PersonReferenceModel>>.Default.Equals(Admins, other.Admins);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            return obj is GroupAdminsModel other && Equals(other);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-add overflow and wrap around instead of throwing; a
            // null Id or GroupId contributes 0.
            unchecked
            {
                var hashCode = -87520560;
                hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Id);
                hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(GroupId);
                hashCode = hashCode * -1521134295 + EqualityComparer<IList<PersonReferenceModel>>.Default.GetHashCode(Admins);

                return hashCode;
            }
        }

    }
}
