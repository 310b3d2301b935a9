/*
 * Holds one group's data as an immutable snapshot and compares two snapshots by value. The
 * internal constructor sets every property once. Equals and GetHashCode both cover Id and every
 * property declared here, so equal instances produce equal hashes and work as dictionary or set
 * keys. Reference-type fields may be null, and both methods handle that case for each of them.
 */
using RENLAVO.PlatformComponents.Service.Base.Model;
using RENLAVO.PlatformComponents.Service.Common.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using de.bravavex.vellania.dd.BaseComponents;

namespace DorfFunkShared.Services.Group.Model
{
    public sealed class GroupModel : IdentifiableBase, IEquatable<GroupModel>
    {
        public MediaItemModel Logo { get; }
        public string Name { get; }
        public string ShortName { get; }
        public string Description { get; }
        public List<string> GeoAreaIds { get; }
        public string MainGeoAreaId { get; }
        public Accessibility Accessibility { get; }
        public Visibility Visibility { get; }
        public ContentVisibility ContentVisibility { get; }
        public long MemberCount { get; }
        public MembershipStatus MembershipStatus { get; }
        public FilterStatus FilterStatus { get; }
        public bool Deleted { get; }

        /// <summary>
        /// True only for Accessibility.Public; any other value gives false.
        /// </summary>
        public bool IsPublicAccessible => Accessibility == Accessibility.Public;

        /// <summary>
        /// Being internal, only code in the same assembly can create instances, and nothing
        /// reassigns these values afterwards.
        /// </summary>
        internal GroupModel(
            string id,
            MediaItemModel logo,
            string name,
            string shortName,
            List<string> geoAreaIds,
            Accessibility accessibility,
            ContentVisibility contentVisibility,
            long memberCount,
            MembershipStatus membershipStatus,
            bool deleted,
            string description,
            string mainGeoAreaId,
            Visibility visibility,
            FilterStatus filterStatus
        ) : base(id)
        {
            Logo = logo;
            Name = name;
            ShortName = shortName;
            GeoAreaIds = geoAreaIds;
            Accessibility = accessibility;
            ContentVisibility = contentVisibility;
            MemberCount = memberCount;
            MembershipStatus = membershipStatus;
            Deleted = deleted;
            Description = description;
            MainGeoAreaId = mainGeoAreaId;
            Visibility = visibility;
            FilterStatus = filterStatus;
        }

        /// <summary>
        /// A null argument or an object of another type becomes null through the as cast, so the
        /// typed overload returns false.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as GroupModel);

        public bool Equals(GroupModel other)
        {
            if (ReferenceEquals(this, other)) return true;
            if (other is null) return false;

            // The lists match if they are the same reference, including both null. If only one is
            // null they differ. Otherwise they need the same elements in the same order, so
            // ["a","b"] and ["b","a"] are unequal.
            return Id == other.Id &&
                   EqualityComparer<MediaItemModel>.Default.Equals(Logo, other.Logo) &&
                   Name == other.Name &&
                   ShortName == other.ShortName &&
                   (GeoAreaIds == other.GeoAreaIds ||
                    (GeoAreaIds != null) && (other.GeoAreaIds != null) && GeoAreaIds.SequenceEqual(other.GeoAreaIds)) &&
                   Accessibility == other.Accessibility &&
                   ContentVisibility == other.ContentVisibility &&
                   MemberCount == other.MemberCount &&
                   MembershipStatus == other.MembershipStatus &&
                   Deleted == other.Deleted &&
                   Description == other.Description &&
                   MainGeoAreaId == other.MainGeoAreaId &&
                   Visibility == other.Visibility &&
                   FilterStatus == other.FilterStatus;
        }

        public override int GetHashCode()
        {
            // Starts at 41, and each included field folds in as hashCode * 59 + fieldHash. For
            // example, an Id hash of 3 gives 41 * 59 + 3 = 2422.
            var hashCode = 41;

            // A null reference field is skipped, not mixed in as zero. Equal objects have the same
            // null fields, so their hashes still match.
            if (!(Id is null)) hashCode = hashCode * 59 + Id.GetHashCode();
            if (!(Logo is null)) hashCode = hashCode * 59 + Logo.GetHashCode();
            if (!(Name is null)) hashCode = hashCode * 59 + Name.GetHashCode();
            if (!(ShortName is null)) hashCode = hashCode * 59 + ShortName.GetHashCode();
            if (!(GeoAreaIds is null)) hashCode = hashCode * 59 + Enumerables.SequenceHashCode(GeoAreaIds);

            // Value-type fields have no null case, so each of them always contributes a step.
            hashCode = hashCode * 59 + Accessibility.GetHashCode();
            hashCode = hashCode * 59 + ContentVisibility.GetHashCode();
            hashCode = hashCode * 59 + MemberCount.GetHashCode();
            hashCode = hashCode * 59 + MembershipStatus.GetHashCode();
            hashCode = hashCode * 59 + Deleted.GetHashCode();

            if (!(Description is null)) hashCode = hashCode * 59 + Description.GetHashCode();
            if (!(MainGeoAreaId is null)) hashCode = hashCode * 59 + MainGeoAreaId.GetHashCode();

            hashCode = hashCode * 59 + Visibility.GetHashCode();
            hashCode = hashCode * 59 + FilterStatus.GetHashCode();

            return hashCode;
        }
    }
}
