/*
 * MediaItem is a Realm-stored, JSON-mapped media record keyed by Id, holding per-size URLs and an
 * optional crop definition. Before the item goes into Realm, PrepareForRealm copies the Id into
 * the child URL object and the crop definition, so their records share the parent's key. Equality
 * and hashing look at Id alone. GetUrlForMediaItemSize maps one size to its URL, and
 * GetLargestAvailableUrlForMediaItemSize builds on it to pick a usable URL near a requested size.
 */
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using Realms;
using Realms.Weaving;
using Logger = de.bravavex.vellania.dd.BaseComponents.Logger;

namespace IO.Swagger.Model
{
    [DataContract]
    public partial class MediaItem : RealmObject, IEquatable<MediaItem>, IValidatableObject
    {

        [Obsolete]
        public MediaItem(string Id = null, string Location = null, string ThumbnailLocation = null)
        {
            this.Id = Id;
            this.Location = Location;
            this.ThumbnailLocation = ThumbnailLocation;
        }

        [Preserve]
        public MediaItem()
        {
        }

        public void PrepareForRealm()
        {
            // Delegates entirely to the method below, so Id must already be set when this is
            // called, since its value is copied into the children.
            populateRealmCompatibleListsAndEnums();
        }

        public void populateRealmCompatibleListsAndEnums()
        {
            Urls?.PrepareForRealm(Id);
            // The crop definition's primary key is set to this item's Id, so the crop and its item
            // share one key; a null Id leaves the crop without a key.
            if (RelativeImageCropDefinition != null)
            {
                RelativeImageCropDefinition.Id = this.Id;
            }
        }

        /// <summary>
        /// The same value serves as the JSON "id" and as the Realm primary key.
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        [PrimaryKey]
        public string Id { get; set; }

        [DataMember(Name = "location", EmitDefaultValue = false)]
        [Obsolete("Use Urls.Original instead")]
        public string Location { get; set; }

        [DataMember(Name = "thumbnailLocation", EmitDefaultValue = false)]
        [Obsolete("Use Urls.Thumbnail instead")]
        public string ThumbnailLocation { get; set; }

        /// <summary>
        /// Gets or Sets Urls
        /// </summary>
        [DataMember(Name="urls", EmitDefaultValue=false)]
        public MediaItemUrls Urls { get; set; }

        /// <summary>
        /// Gets or Sets RelativeImageCropDefinition
        /// </summary>
        [DataMember(Name = "relativeImageCropDefinition", EmitDefaultValue = false)]
        public ClientRelativeImageCropDefinition RelativeImageCropDefinition { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class MediaItem {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Urls: ").Append(Urls).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as MediaItem);
        }

        /// <summary>
        /// Returns true if MediaItem instances are equal
        /// </summary>
        /// <param name="other">Instance of MediaItem to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(MediaItem other)
        {
            if (other == null)
                return false;

            // Only Id is compared, so two items with equal Ids but different Urls count as equal,
            // and two items with null Ids are equal too.
            return 
                (
                    this.Id == other.Id ||
                    this.Id != null &&
                    this.Id.Equals(other.Id)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                // Matches Equals by hashing Id alone; a null Id gives the seed value 41.
                if (this.Id != null)
                    hashCode = hashCode * 59 + this.Id.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        public IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> Validate(ValidationContext validationContext)
        {
            yield break;
        }

        public string GetUrlForMediaItemSize(MediaItemSize mediaItemSize)
        {
            // A null Urls, a missing URL for the size, or a size with no case here all yield null.
            switch (mediaItemSize)
            {
                case MediaItemSize.THUMBNAIL:
                    return this.Urls?.Thumbnail;
                case MediaItemSize.XS:
                    return this.Urls?.ExtraSmall;
                case MediaItemSize.S:
                    return this.Urls?.Small;
                case MediaItemSize.M:
                    return this.Urls?.Medium;
                case MediaItemSize.L:
                    return this.Urls?.Large;
                case MediaItemSize.XL:
                    return this.Urls?.ExtraLarge;
                case MediaItemSize.Original:
                    return this.Urls?.Original;
                default:
                    return null;
            }
        }

        public string GetLargestAvailableUrlForMediaItemSize(MediaItemSize mediaItemSize, bool avoidThumbnail)
        {
            // The query is lazy, so each Any, LastOrDefault and FirstOrDefault below enumerates it
            // again and calls GetUrlForMediaItemSize again for every size.
            var availableSizes =
                MediaItemSizeExtensions.GetOrderedMediaItemSizes().Where(s => this.GetUrlForMediaItemSize(s) != null);

            // Picks the last size, in the order given by GetOrderedMediaItemSizes, that compares
            // at or below the request; when none qualifies, LastOrDefault returns the enum's
            // default, which is why the Any check guards its use.
            var largestSmallerToBeOutputted = availableSizes.LastOrDefault(s => s.CompareToSize(mediaItemSize) <= 0);
            if (availableSizes.Any(s => s.CompareToSize(mediaItemSize) <= 0))
            {

                // When avoidThumbnail is true and the candidate is THUMBNAIL, this branch is
                // skipped and the search falls through to larger sizes; for example, if only
                // THUMBNAIL and L have URLs and M is requested, L is returned.
                if (!avoidThumbnail || largestSmallerToBeOutputted != MediaItemSize.THUMBNAIL)
                {
                    return this.GetUrlForMediaItemSize(largestSmallerToBeOutputted);
                }

            }

            // Returns the first available size, in the ordered sequence, that is greater than the
            // request.
            if (availableSizes.Any(s => s.GreaterThan(mediaItemSize)))
            {
                return this.GetUrlForMediaItemSize(availableSizes.FirstOrDefault(s => s.GreaterThan(mediaItemSize)));
            }

            // Reached when no size has a URL, or when the only qualifying smaller size is a
            // thumbnail that must be avoided and no larger size exists.
            Logger.Fatal(
                "[MediaItem.GetLargestAvailableUrlForMediaItemSize] Could not determine a suitable image size, seems like all urls are null!");
            return null;
        }
    }
}
