using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Realms;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Services.Documents.Model;

namespace IO.Swagger.Model
{
    /// <summary>
    /// With DataContract, only members marked DataMember are serialized.
    /// </summary>
    [DataContract]
    [Preserve(AllMembers = true)]
    public class ClientNewsItem : RealmObject, IEquatable<ClientNewsItem>, IValidatableObject
	{
        /// <summary>
        /// Realm and the JSON deserializer create instances through this parameterless constructor.
        /// Preserve keeps the linker from removing it.
        /// </summary>
        [Preserve]
        public ClientNewsItem()
        {
        }

        /// <summary>
        /// Gets or Sets CommentCount
        /// </summary>
        [DataMember(Name="commentCount", EmitDefaultValue=false)]
        [Preserve]
        public long? CommentCount { get; set; }

        /// <summary>
        /// Gets or Sets Created
        /// </summary>
        [DataMember(Name="created", EmitDefaultValue=false)]
        [Preserve]
        public long? Created { get; set; }

        /// <summary>
        /// Gets or Sets LastModified
        /// </summary>
        [DataMember(Name="lastModified", EmitDefaultValue=false)]
        [Preserve]
        public long? LastModified { get; set; }

        /// <summary>
        /// Gets or Sets LastComment
        /// </summary>
        [DataMember(Name="lastComment", EmitDefaultValue=false)]
        [Preserve]
        public long? LastComment { get; set; }

        /// <summary>
        /// Gets or Sets Categories
        /// </summary>
        [DataMember(Name="categories", EmitDefaultValue=false)]
        [Preserve]
        public string Categories { get; set; }

        /// <summary>
        /// Gets or Sets AuthorName
        /// </summary>
        [DataMember(Name="authorName", EmitDefaultValue=false)]
        [Preserve]
        public string AuthorName { get; set; }

        /// <summary>
        /// Gets or Sets ExternalId
        /// </summary>
        [DataMember(Name="externalId", EmitDefaultValue=false)]
        [Preserve]
        public string ExternalId { get; set; }

        /// <summary>
        /// Gets or Sets Url
        /// </summary>
        [DataMember(Name="url", EmitDefaultValue=false)]
        [Preserve]
        public string Url { get; set; }

        /// <summary>
        /// Gets or Sets CreatedLocation
        /// </summary>
        [DataMember(Name="createdLocation", EmitDefaultValue=false)]
        [Preserve]
        public GPSLocation CreatedLocation { get; set; }

        /// <summary>
        /// Gets or Sets GroupId
        /// </summary>
        [DataMember(Name="groupId", EmitDefaultValue=false)]
        [Preserve]
        public string GroupId { get; set; }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        [Preserve]
        public string Id { get; set; }

        /// <summary>
        /// Gets or Sets Images
        /// </summary>
        [DataMember(Name="images", EmitDefaultValue=false)]
        [Ignored]
        protected List<MediaItem> Images { get; set; }

        /// <summary>
        /// Images is not stored by Realm, so this copies it into the persisted ImagesList. Each
        /// call appends without clearing first, so calling it twice stores every image twice. A
        /// null Images adds nothing.
        /// </summary>
        public void PrepareForRealm()
        {
            Images?.ForEach((i) =>
            {
                // Each image runs its own preparation before it joins the list.
                i.PrepareForRealm();
                ImagesList.Add(i);
            });
            // Attachments go through the same step, so one call prepares both lists.
            PrepareAttachmentsForRealm();
        }
        
        /// <summary>
        /// Gets ImagesList
        /// </summary>
        [Preserve]
        [WovenProperty]
        public IList<MediaItem> ImagesList => imagesList != null && !(IsManaged && imagesList is List<MediaItem>) ? imagesList :
            (imagesList = IsManaged ? GetListValue<MediaItem>("ImagesList") : new List<MediaItem>());
        private IList<MediaItem> imagesList;

        /// <summary>
        /// Gets or Sets Text
        /// </summary>
        [DataMember(Name="text", EmitDefaultValue=false)]
        [Preserve]
        public string Text { get; set; }

        /// <summary>
        /// Gets or Sets GeoAreaId
        /// </summary>
        [DataMember(Name="geoAreaId", EmitDefaultValue=false)]
        [Preserve]
        public string GeoAreaId { get; set; }

        /// <summary>
        /// Gets or Sets SiteName
        /// </summary>
        [DataMember(Name="siteName", EmitDefaultValue=false)]
        [Preserve]
        public string SiteName { get; set; }

        /// <summary>
        /// Gets or Sets SitePicture
        /// </summary>
        [DataMember(Name="sitePicture", EmitDefaultValue=false)]
        [Preserve]
        public MediaItem SitePicture { get; set; }

        /// <summary>
        /// Gets or Sets OrganizationId
        /// </summary>
        [DataMember(Name="organizationId", EmitDefaultValue=false)]
        [Preserve]
        public string OrganizationId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientNewsItem {\n");
            sb.Append("  CommentCount: ").Append(CommentCount).Append("\n");
            sb.Append("  Created: ").Append(Created).Append("\n");
            sb.Append("  CreatedLocation: ").Append(CreatedLocation).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            // Appending the list writes its type name, not its items. Only a subset of fields is
            // listed here.
            sb.Append("  Images: ").Append(Images).Append("\n");
            sb.Append("  Text: ").Append(Text).Append("\n");
            sb.Append("  OrganizationId: ").Append(OrganizationId).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // JSON names come from the DataMember attributes. Members without one, such as
            // ImagesList and AttachmentsList, are left out.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as ClientNewsItem);
        }

        /// <summary>
        /// Returns true if ClientNewsItem instances are equal
        /// </summary>
        /// <param name="other">Instance of ClientNewsItem to be compared</param>
        /// <returns>Boolean</returns>
		public bool Equals(ClientNewsItem other)
		{
			if (other == null)
				return false;

			// Only CommentCount, Created, CreatedLocation, Id, Images and Text take part. Two
			// nulls count as equal, and Images is compared item by item.
			return 
                (
                    CommentCount == other.CommentCount ||
                    CommentCount != null &&
                    CommentCount.Equals(other.CommentCount)
                ) && 
                (
                    Created == other.Created ||
                    Created != null &&
                    Created.Equals(other.Created)
                ) && 
                (
                    CreatedLocation == other.CreatedLocation ||
                    CreatedLocation != null &&
                    CreatedLocation.Equals(other.CreatedLocation)
                ) && 
                (
                    Id == other.Id ||
                    Id != null &&
                    Id.Equals(other.Id)
                ) && 
                (
                    Images == other.Images ||
                    Images != null &&
                    other.Images != null && Images.SequenceEqual(other.Images)
                ) && 
                (
                    Text == other.Text ||
                    Text != null &&
                    Text.Equals(other.Text)
                );
		}

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // This hashes the same fields Equals compares, skipping nulls. With only Id set, the
            // result is 41 * 59 + Id.GetHashCode(), which is 2419 plus that hash, and it may wrap.
            unchecked // Overflow is fine, just wrap
            {
                int hash = 41;
                if (CommentCount != null)
                    hash = hash * 59 + CommentCount.GetHashCode();
                if (Created != null)
                    hash = hash * 59 + Created.GetHashCode();
                if (CreatedLocation != null)
                    hash = hash * 59 + CreatedLocation.GetHashCode();
                if (Id != null)
                    hash = hash * 59 + Id.GetHashCode();
                if (Images != null)
                    hash = hash * 59 + Enumerables.SequenceHashCode(Images);
                if (Text != null)
                    hash = hash * 59 + Text.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // Validation never reports an error, whatever the field values.
            yield break;
        }

		/// <summary>
		/// This is computed from Categories on every read and is not stored by Realm.
		/// </summary>
		[Ignored]
		public string FirstCategory
		{
			get {
				// A null value or one without a comma comes back unchanged. For example, "a,b"
				// gives "a" and ",b" gives an empty string.
				if (Categories == null || !Categories.Contains(","))
				{
					return Categories;
				}

				return Categories.Substring(0, Categories.IndexOf(",", StringComparison.Ordinal));
			}
		}

        [DataMember(Name = "filterStatus", EmitDefaultValue = false)]
        [Preserve]
        public string FilterStatus { get; set; }

        [Ignored]
        public ClientPost.FilterStatusEnum? FilterStatusEnumValue
        {
            // The enum view is kept only as its string form. Setting null clears FilterStatus.
            get { return FilterStatus?.ToNullableEnum<ClientPost.FilterStatusEnum>(); }
            set { FilterStatus = value?.ToString(); }
        }

        /// <summary>
        /// Gets or Sets Liked
        /// </summary>
        [DataMember(Name="liked", EmitDefaultValue=false)]
        [Preserve]
        public bool? Liked { get; set; }

        /// <summary>
        /// Gets or Sets LikeCount
        /// </summary>
        [DataMember(Name="likeCount", EmitDefaultValue=false)]
        [Preserve]
        public long? LikeCount { get; set; }

        /// <summary>
        /// Gets or Sets CommentsAllowed
        /// </summary>
        [DataMember(Name="commentsAllowed", EmitDefaultValue=false)]
        [Preserve]
        public bool? CommentsAllowed { get; set; }

        /// <summary>
        /// Gets or Sets Attachments
        /// </summary>
        [DataMember(Name="attachments", EmitDefaultValue=false)]
        [Ignored]
        public List<ClientDocumentItem> Attachments { get; set; }

        /// <summary>
        /// Gets AttachmentsList
        /// </summary>
        [Preserve]
        [WovenProperty]
        public IList<ClientDocumentItem> AttachmentsList => attachmentsList != null && !(IsManaged && attachmentsList is List<ClientDocumentItem>) ? attachmentsList :
            (attachmentsList = IsManaged ? GetListValue<ClientDocumentItem>("AttachmentsList") : new List<ClientDocumentItem>());
        private IList<ClientDocumentItem> attachmentsList;

        public void PrepareAttachmentsForRealm()
        {
            // This appends each attachment to the persisted list without clearing it. A null
            // Attachments adds nothing.
            Attachments?.ForEach(AttachmentsList.Add);
        }
    }
}
