/*
 * Defines the Realm record that stores one page of happening participants, keyed by its Id, plus a
 * comparer that decides whether two such records hold the same data. The comparer checks every
 * stored field and walks both participant lists element by element in order with the
 * person-reference comparer. Its hash is built from the same values, so records it calls equal
 * also hash alike.
 */
using System;
using System.Collections.Generic;
using RENLAVO.PlatformComponents.Service.Base.Util;
using RENLAVO.PlatformComponents.Service.Person.Storage.Comparer;
using RENLAVO.PlatformComponents.Service.Person.Storage.Model;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.BaseComponents.Extensions;
using Realms;

namespace DorfFunkShared.Services.HappeningParticipation.Storage
{
    /// <summary>
    /// Preserve on the class and on each member keeps these properties through linking, so Realm
    /// can still find them at run time.
    /// </summary>
    [Preserve(AllMembers = true)]
    public sealed class StoredHappeningParticipantsPage : RealmObject, IIdentifiable
    {
        /// <summary>
        /// Realm keys records by this value, so two pages cannot share an Id in one realm.
        /// </summary>
        [PrimaryKey]
        [Preserve]
        public string Id { get; set; }

        /// <summary>
        /// Getter only, so callers fill the existing list by adding items, as the mapper does with
        /// AddRange.
        /// </summary>
        [Preserve]
        public IList<StoredPersonReference> Participants { get; } = new List<StoredPersonReference>();

        [Preserve]
        public string HappeningId { get; set; }

        [Preserve]
        public bool? IsLast { get; set; }

        [Preserve]
        public int PageNumber { get; set; }

        [Preserve]
        public int Count { get; set; }
    }

    internal sealed class StoredHappeningParticipantsPageComparer : IEqualityComparer<StoredHappeningParticipantsPage>
    {
        public bool Equals(StoredHappeningParticipantsPage x, StoredHappeningParticipantsPage y)
        {
            if (ReferenceEquals(x, y))
                return true;
            // One side null and the other not is unequal; both null was already caught by the
            // reference check above.
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
                return false;
            // The && chain stops at the first differing scalar, so the participant lists are
            // walked only when every other field matches; lists of different length or order are
            // unequal.
            return x.Id == y.Id &&
                   x.HappeningId == y.HappeningId &&
                   x.IsLast == y.IsLast &&
                   x.Count == y.Count &&
                   x.PageNumber == y.PageNumber &&
                   Enumerables.SequenceEqual(x.Participants, y.Participants, StoredPersonReferenceEqualityComparer.Default);
        }

        // ReSharper disable NonReadonlyMemberInGetHashCode
        public int GetHashCode(StoredHappeningParticipantsPage obj)
        {
            unchecked
            {
                // Uses the same seed, factor and overflow wrapping as the service model's hash;
                // obj must not be null, since its members are read directly.
                var hashCode = -87520560;
                hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(obj.Id);
                hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(obj.HappeningId);
                // The participants are hashed in order, as Equals compares them.
                hashCode = hashCode * -1521134295 + Enumerables.SequenceHashCode(obj.Participants, StoredPersonReferenceEqualityComparer.Default);
                hashCode = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(obj.IsLast);
                hashCode = hashCode * -1521134295 + EqualityComparer<int>.Default.GetHashCode(obj.PageNumber);
                hashCode = hashCode * -1521134295 + EqualityComparer<int>.Default.GetHashCode(obj.Count);
                return hashCode;
            }
        }
        // ReSharper restore NonReadonlyMemberInGetHashCode
    }
}
