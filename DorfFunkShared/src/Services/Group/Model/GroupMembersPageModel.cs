/*
 * Service model for one page of a group's members, with get-only properties and the id held by
 * IdentifiableBase. Equality compares id, group id, member list, last-page flag, page number and
 * count, and GetHashCode combines the same six values, so equal pages produce equal hashes. The
 * member list is compared through the default comparer for IList rather than element by element.
 */
using System;
using System.Collections.Generic;

using RENLAVO.PlatformComponents.Service.Base.Model;
using RENLAVO.PlatformComponents.Service.Base.Util;
using RENLAVO.PlatformComponents.Service.Person.Model;

namespace DorfFunkShared.Services.Group.Model
{
    public sealed class GroupMembersPageModel : IdentifiableBase, IEquatable<GroupMembersPageModel>
    {
        #region Constructors

        public GroupMembersPageModel(string id, 
            string groupId, 
            IList<PersonReferenceModel> members, 
            bool? isLast, 
            int pageNumber, 
            int count) : base(id)
        {
            // Only groupId is validated. members is stored without any check, and isLast may be
            // null.
            Check.ArgumentIsNotNullAndNotEmpty(groupId, nameof(groupId));

            this.GroupId = groupId;
            // The caller's list is kept as is, not copied, so later changes to that list show
            // through Members.
            this.Members = members;
            this.IsLast = isLast;
            this.PageNumber = pageNumber;
            this.Count = count;
        }
        
        #endregion Constructors

        #region Properties

        public IList<PersonReferenceModel> Members { get; }

        public string GroupId { get; }

        public bool? IsLast { get; }

        public int PageNumber { get; }

        public int Count { get; }

        #endregion Properties

        #region Operators

        #region IEquatable

        public bool Equals(GroupMembersPageModel other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return (other != null)
                && Id == other.Id
                && EqualityComparer<string>.Default.Equals(this.GroupId, other.GroupId)
                && EqualityComparer<IList<PersonReferenceModel>>.Default.Equals(this.Members, other.Members)
                && EqualityComparer<bool?>.Default.Equals(this.IsLast, other.IsLast)
                && EqualityComparer<int>.Default.Equals(this.PageNumber, other.PageNumber)
                && EqualityComparer<int>.Default.Equals(this.Count, other.Count);
        }

        public override bool Equals(object obj)
        {
            return (obj is GroupMembersPageModel other)
                && Equals(other);
        }

        public override int GetHashCode()
        {
            // Multiply-and-add hash over the same six fields that Equals uses. In C#'s default
            // unchecked context, overflow wraps around instead of throwing.
            var hashCode = -87520560;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Id);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.GroupId);
            hashCode = hashCode * -1521134295 + EqualityComparer<IList<PersonReferenceModel>>.Default.GetHashCode(this.Members);
            hashCode = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(this.IsLast);
            hashCode = hashCode * -1521134295 + EqualityComparer<int>.Default.GetHashCode(this.PageNumber);
            hashCode = hashCode * -1521134295 + EqualityComparer<int>.Default.GetHashCode(this.Count);

            return hashCode;
        }

        #endregion IEquatable

        #endregion Operators
    }
}
