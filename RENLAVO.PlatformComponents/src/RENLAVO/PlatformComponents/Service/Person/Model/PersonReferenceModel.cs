/*
 * Holds an immutable, service-side view of a person, built by the reference mapper. Derived
 * properties hide data based on status: a deleted person shows a fixed name instead of their own,
 * and a blocked person exposes no profile picture. Equality and hashing compare every public value
 * and read the picture through its filtering getter.
 */
using System;
using System.Collections.Generic;
using RENLAVO.PlatformComponents.Service.Base.Model;
using RENLAVO.PlatformComponents.Service.Base.Util;
using RENLAVO.PlatformComponents.Service.Common.Model;

namespace RENLAVO.PlatformComponents.Service.Person.Model
{
    public sealed class PersonReferenceModel : IdentifiableBase, IEquatable<PersonReferenceModel>
    {
        public string PersonId => Id;
        public bool IsCurrentUser { get; }
        public PersonStatus PersonStatus { get; }
        public bool IsDeleted => PersonStatus == PersonStatus.Deleted;
        public FilterStatus FilterStatus { get; }
        public bool IsBlocked => FilterStatus == FilterStatus.Blocked;
        public string FirstName { get; }
        public string LastName { get; }

        /// <summary>
        /// For a deleted person, FullName ignores both names; otherwise FirstName "A" and LastName
        /// "B" give "A B", joined by a single space.
        /// </summary>
        private const string DeletedName = "gelöschter Nutzer";
        public string FullName => IsDeleted ? DeletedName : FirstName + " " + LastName;

        private MediaItemModel _profilePicture;
        public MediaItemModel ProfilePicture
        {
            // While the person is blocked, the picture stays in the field but reads as null, so
            // Equals and GetHashCode, which use this getter, treat two blocked models with
            // different pictures alike.
            get => IsBlocked ? null : _profilePicture;
            private set => _profilePicture = value;
        }

        public PersonReferenceModel(
            string id,
            bool isCurrentUser,
            PersonStatus personStatus,
            FilterStatus filterStatus,
            string firstName,
            string lastName,
            MediaItemModel profilePicture
            ) : base(id)
        {
            // Only the names are checked here, which lets FullName concatenate them; the id goes
            // to the base constructor.
            Check.ArgumentIsNotNull(firstName, nameof(firstName));
            Check.ArgumentIsNotNull(lastName, nameof(lastName));

            IsCurrentUser = isCurrentUser;
            PersonStatus = personStatus;
            FilterStatus = filterStatus;
            FirstName = firstName;
            LastName = lastName;
            ProfilePicture = profilePicture;
        }

        public bool Equals(PersonReferenceModel other)
        {
            return other != null
                   && Id == other.Id
                   && IsCurrentUser == other.IsCurrentUser
                   && PersonStatus == other.PersonStatus
                   && FilterStatus == other.FilterStatus
                   && FirstName == other.FirstName
                   && LastName == other.LastName
                   && EqualityComparer<MediaItemModel>.Default.Equals(ProfilePicture, other.ProfilePicture);
        }

        public override bool Equals(object obj)
        {
            return obj is PersonReferenceModel model && Equals(model);
        }

        public override int GetHashCode()
        {
            // Combines the same seven values that Equals compares, so equal models get equal
            // hashes; multiplication overflow wraps in the default unchecked context.
            var hashCode = -362694904;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Id);
            hashCode = hashCode * -1521134295 + IsCurrentUser.GetHashCode();
            hashCode = hashCode * -1521134295 + PersonStatus.GetHashCode();
            hashCode = hashCode * -1521134295 + FilterStatus.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(FirstName);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(LastName);
            hashCode = hashCode * -1521134295 + EqualityComparer<MediaItemModel>.Default.GetHashCode(ProfilePicture);
            return hashCode;
        }
    }
}
