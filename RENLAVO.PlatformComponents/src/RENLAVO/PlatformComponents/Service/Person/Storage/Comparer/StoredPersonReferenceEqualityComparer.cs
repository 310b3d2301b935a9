/*
 * Decides whether two stored person references hold the same data, comparing field by field
 * instead of by instance. Equals matches the id, both status values, first and last name, and the
 * profile picture. GetHashCode mixes those same six fields, so references that Equals treats as
 * equal hash alike as long as the media item comparer keeps that rule too. The profile picture is
 * compared and hashed through the media item comparer's singleton, not by reference.
 */
using System;
using System.Collections.Generic;

using RENLAVO.PlatformComponents.Service.Person.Storage.Model;

namespace RENLAVO.PlatformComponents.Service.Person.Storage.Comparer
{
    /// <summary>
    /// Implements an IEqualityComparer that can be used to compare StoredPersonReferences.
    /// </summary>
    public sealed class StoredPersonReferenceEqualityComparer : IEqualityComparer<StoredPersonReference>
    {
        /// <summary>
        /// Singleton instance of te comparer.
        /// </summary>
        public static IEqualityComparer<StoredPersonReference> Default { get; } = new StoredPersonReferenceEqualityComparer();

        /// <inheritdoc />
        public bool Equals(StoredPersonReference x, StoredPersonReference y)
        {
            // The same instance, or both null, counts as equal before any field is read.
            if (ReferenceEquals(x, y))
                return true;
            // Exactly one null side is unequal, and this stops the field reads below from touching
            // a null reference.
            if ((x == null) || (y == null))
                return false;

            return 
                x.Id == y.Id && 
                x.PersonStatus == y.PersonStatus && 
                x.FilterStatus == y.FilterStatus && 
                x.FirstName == y.FirstName && 
                x.LastName == y.LastName && 
                Common.Storage.Comparer.StoredMediaItemEqualityComparer.Default.Equals(x.ProfilePicture, y.ProfilePicture);
        }

        /// <inheritdoc />
        public int GetHashCode(StoredPersonReference obj)
        {
            // Unchecked lets each multiply-add wrap around on overflow instead of throwing when
            // overflow checking is on.
            unchecked
            {
                const int seed = 2081595179;
                const int modifier = -1521134295;
                int hash = seed;

                // EqualityComparer<string>.Default gives 0 for a null string, so a missing id or
                // name still hashes.
                hash = hash * modifier + EqualityComparer<string>.Default.GetHashCode(obj.Id);
                hash = hash * modifier + obj.PersonStatus.GetHashCode();
                hash = hash * modifier + obj.FilterStatus.GetHashCode();
                hash = hash * modifier + EqualityComparer<string>.Default.GetHashCode(obj.FirstName);
                hash = hash * modifier + EqualityComparer<string>.Default.GetHashCode(obj.LastName);
                hash = hash * modifier + Common.Storage.Comparer.StoredMediaItemEqualityComparer.Default.GetHashCode(obj.ProfilePicture);

                return hash;
            }
        }
    }
}
