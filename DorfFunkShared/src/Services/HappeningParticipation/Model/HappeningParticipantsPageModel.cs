/*
 * Holds one page of a happening's participants as an immutable value: its id, the happening it
 * belongs to, the participant references, whether it is the last page, its page number and its
 * element count. Equality covers all six values, so two pages are equal only when each one
 * matches, and the hash is built from the same values so equal pages hash alike.
 */
using System;
using System.Collections.Generic;
using RENLAVO.PlatformComponents.Service.Base.Model;
using RENLAVO.PlatformComponents.Service.Base.Util;
using RENLAVO.PlatformComponents.Service.Person.Model;

namespace DorfFunkShared.Services.HappeningParticipation.Model
{
    public sealed class HappeningParticipantsPageModel : IdentifiableBase, IEquatable<HappeningParticipantsPageModel>
    {
        /// <summary>
        /// Only happeningId is checked here; the participants list is kept as the same instance the
        /// caller passed in, and pageNumber and count accept any int.
        /// </summary>
        public HappeningParticipantsPageModel(
            string id,
            string happeningId,
            IList<PersonReferenceModel> participants,
            bool? isLast,
            int pageNumber,
            int count)
            : base(id)
        {
            Check.ArgumentIsNotNullAndNotEmpty(happeningId, nameof(happeningId));

            HappeningId = happeningId;
            Participants = participants;
            IsLast = isLast;
            PageNumber = pageNumber;
            Count = count;
        }

        public IList<PersonReferenceModel> Participants { get; }

        public string HappeningId { get; }

        /// <summary>
        /// Nullable, so Equals and GetHashCode treat null as a third value, distinct from both true
        /// and false.
        /// </summary>
        public bool? IsLast { get; }

        public int PageNumber { get; }

        public int Count { get; }

        public bool Equals(HappeningParticipantsPageModel other)
        {
            if (ReferenceEquals(this, other))
                return true;
            // Reached only when the two instances differ; a null argument is never equal.
            if (ReferenceEquals(other, null))
                return false;
            return Id == other.Id &&
                   Equals(HappeningId, other.HappeningId) &&
                   Equals(Participants, other.Participants) &&
                   Equals(IsLast, other.IsLast) &&
                   Equals(PageNumber, other.PageNumber) &&
                   Equals(Count, other.Count);
        }

        public override bool Equals(object obj)
        {
            // The as cast turns an object of any other type into null, which the typed Equals
            // above answers with false.
            return Equals(obj as HappeningParticipantsPageModel);
        }

        // ReSharper disable NonReadonlyMemberInGetHashCode
        public override int GetHashCode()
        {
            unchecked
            {
                // Starts from a fixed seed and, for each field, multiplies by a fixed odd factor
                // and adds that field's hash; unchecked lets the products wrap on overflow instead
                // of throwing. The fields are exactly the ones Equals compares.
                var hashCode = -87520560;
                hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Id);
                hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(HappeningId);
                hashCode = hashCode * -1521134295 + EqualityComparer<IList<PersonReferenceModel>>.Default.GetHashCode(Participants);
                hashCode = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(IsLast);
                hashCode = hashCode * -1521134295 + EqualityComparer<int>.Default.GetHashCode(PageNumber);
                hashCode = hashCode * -1521134295 + EqualityComparer<int>.Default.GetHashCode(Count);
                return hashCode;
            }
        }
        // ReSharper restore NonReadonlyMemberInGetHashCode
    }
}
