using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Realms;
using Realms.Weaving;
using DorfFunkShared.Services.Documents.Model;
using DorfFunkShared.Shared.Service.Model;
using de.bravavex.vellania.dd.BaseComponents;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ClientSeeking extends TradingGood and represents a \&quot;seeking\&quot; post in a community. People can create seeking posts to create a “wanted ad”, i.e. look for something and describe their wishes. This type has a trading status to track if the wish was granted or not.
    /// </summary>
    [DataContract]
    [Preserve(AllMembers = true)]
    [Woven(typeof(RealmHelper))]
    public class ClientSeeking : RealmObject, IEquatable<ClientSeeking>, IValidatableObject
    {
        /// <summary>
        /// These fields hold the values only while the object is unmanaged. Once it is managed,
        /// every property reads and writes Realm directly, and CopyToRealm copies these fields
        /// across.
        /// </summary>
        private string _filterStatus;
        private string _tradingCategory;
        private string _tradingStatus;
        private long? _commentCount;
        private string _geoAreaId;
        private long? _created;
        private GPSLocation _createdLocation;
        private ClientPersonReference _creator;
        private GPSLocation _customLocation;
        private long? _date;
        private string _groupId;
        private bool _hiddenForOtherHomeAreas;
        private string _id;
        private IList<MediaItem> _imagesList;
        private long? _lastComment;
        private long? _lastModified;
        private string _text;
        private string _organizationId;
        private bool? _liked;
        private long? _likeCount;
        private bool? _commentsAllowed;
        private IList<ClientDocumentItem> _attachmentsList;

        /// <summary>
        /// Ignored by Realm and filled only from JSON. The persisted copy is AttachmentsList, which
        /// PrepareAttachmentsForRealm fills from this list.
        /// </summary>
        [Ignored]
        [DataMember(Name = "attachments", EmitDefaultValue = false)]
        public List<ClientDocumentItem> Attachments { get; set; }

        /// <summary>
        /// Gets or Sets FilterStatus
        /// </summary>
        [DataMember(Name = "filterStatus", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public string FilterStatus
        {
            // Every stored property follows this pattern: a managed instance goes to the Realm
            // column named after the property, and an unmanaged one uses the backing field. Only
            // the unmanaged branch raises PropertyChanged here.
            get => this.IsManaged ? this.GetStringValue(nameof(FilterStatus)) : _filterStatus;
            set
            {
                if (!this.IsManaged)
                {
                    _filterStatus = value;
                    this.RaisePropertyChanged("FilterStatus");
                }
                else
                {
                    this.SetStringValue(nameof(FilterStatus), value);
                }
            }
        }

        [Ignored]
        public ClientPost.FilterStatusEnum? FilterStatusEnumValue
        {
            // A null FilterStatus reads as null without calling ToNullableEnum. Setting null
            // stores null; any other value stores the enum member's name. The column kept is the
            // string; this wrapper is not stored.
            get => FilterStatus?.ToNullableEnum(new ClientPost.FilterStatusEnum?());
            set => FilterStatus = value?.ToString();
        }

        [Ignored]
        public TradingCategoryEnum TradingCategoryEnumValue
        {
            // GENERAL is the fallback handed to ToEnum for the stored string. The setter stores
            // the member's name, so setting GENERAL stores "GENERAL".
            get => TradingCategory.ToEnum(TradingCategoryEnum.GENERAL);
            set => TradingCategory = value.ToString();
        }

        /// <summary>
        /// Gets or Sets TradingCategory
        /// </summary>
        [DataMember(Name = "tradingCategory", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public string TradingCategory
        {
            get => this.IsManaged ? this.GetStringValue(nameof(TradingCategory)) : _tradingCategory;
            set
            {
                if (!this.IsManaged)
                {
                    _tradingCategory = value;
                    this.RaisePropertyChanged("TradingCategory");
                }
                else
                {
                    this.SetStringValue(nameof(TradingCategory), value);
                }
            }
        }

        [Ignored]
        public TradingStatusEnum TradingStatusEnumValue
        {
            // OPEN is the fallback handed to ToEnum. Equals and GetHashCode use the string
            // TradingStatus, not this value.
            get => TradingStatus.ToEnum(TradingStatusEnum.OPEN);
            set => TradingStatus = value.ToString();
        }

        /// <summary>
        /// Gets or Sets TradingStatus
        /// </summary>
        [DataMember(Name = "tradingStatus", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public string TradingStatus
        {
            get => this.IsManaged ? this.GetStringValue(nameof(TradingStatus)) : _tradingStatus;
            set
            {
                if (!this.IsManaged)
                {
                    _tradingStatus = value;
                    this.RaisePropertyChanged("TradingStatus");
                }
                else
                {
                    this.SetStringValue(nameof(TradingStatus), value);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientSeeking" /> class.
        /// </summary>
        /// <param name="CommentCount">CommentCount.</param>
        /// <param name="CommunityId">CommunityId.</param>
        /// <param name="Created">Created.</param>
        /// <param name="CreatedLocation">CreatedLocation.</param>
        /// <param name="Creator">Creator.</param>
        /// <param name="CustomLocation">CustomLocation.</param>
        /// <param name="Date">Date.</param>
        /// <param name="Id">Id.</param>
        /// <param name="Images">Images.</param>
        /// <param name="LastComment">LastComment.</param>
        /// <param name="LastModified">LastModified.</param>
        /// <param name="Text">Text.</param>
        public ClientSeeking(long? CommentCount = default, string CommunityId = default, long? Created = default, GPSLocation CreatedLocation = default, ClientPersonReference Creator = default, GPSLocation CustomLocation = default, long? Date = default, string Id = default, List<MediaItem> Images = default, long? LastComment = default, long? LastModified = default, string Text = default)
        {
            // Images goes to the JSON-only list, and nothing reaches ImagesList until
            // PrepareForRealm runs. GeoAreaId, GroupId, OrganizationId and the trading fields keep
            // their defaults.
            this.CommentCount = CommentCount;
            this.Created = Created;
            this.CreatedLocation = CreatedLocation;
            this.Creator = Creator;
            this.CustomLocation = CustomLocation;
            this.Date = Date;
            this.Id = Id;
            this.Images = Images;
            this.LastComment = LastComment;
            this.LastModified = LastModified;
            this.Text = Text;
        }

        /// <summary>
        /// RealmHelper.CreateInstance depends on this parameterless constructor.
        /// </summary>
        [Preserve]
        public ClientSeeking() {}

        /// <summary>
        /// number of comments to this seeking post
        /// </summary>
        /// <value>number of comments to this seeking post</value>
        [DataMember(Name = "commentCount", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public long? CommentCount
        {
            // Counts are nullable: null means the value is unknown and is kept as null, not turned
            // into 0.
            get => this.IsManaged ? (long?) this.GetNullableRealmIntegerValue<long>(nameof(CommentCount)) : _commentCount;
            set
            {
                if (!this.IsManaged)
                {
                    _commentCount = value;
                    this.RaisePropertyChanged("CommentCount");
                }
                else
                {
                    // A null count is passed as a null RealmInteger, so the column is cleared
                    // rather than set to 0.
                    this.SetNullableRealmIntegerValue(nameof(CommentCount), value != null ? (RealmInteger<long>?) value : null);
                }
            }
        }

        /// <summary>
        /// The area where this page is located
        /// </summary>
        /// <value>The area where this page is located</value>
        [DataMember(Name = "geoAreaId", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public string GeoAreaId
        {
            get => this.IsManaged ? this.GetStringValue(nameof(GeoAreaId)) : _geoAreaId;
            set
            {
                if (!this.IsManaged)
                {
                    _geoAreaId = value;
                    this.RaisePropertyChanged("GeoAreaId");
                }
                else
                {
                    this.SetStringValue(nameof(GeoAreaId), value);
                }
            }
        }

        /// <summary>
        /// time of creation. UTC in milliseconds.
        /// </summary>
        /// <value>time of creation. UTC in milliseconds.</value>
        [DataMember(Name = "created", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public long? Created
        {
            // Milliseconds since the Unix epoch in UTC. For example, 86,400,000 is exactly one day
            // after the epoch, and 1,000 is one second.
            get => this.IsManaged ? (long?) this.GetNullableRealmIntegerValue<long>(nameof(Created)) : _created;
            set
            {
                if (!this.IsManaged)
                {
                    _created = value;
                    this.RaisePropertyChanged("Created");
                }
                else
                {
                    this.SetNullableRealmIntegerValue(nameof(Created), value != null ? (RealmInteger<long>?) value : null);
                }
            }
        }

        /// <summary>
        /// The location where this page was created
        /// </summary>
        /// <value>The location where this page was created</value>
        [DataMember(Name = "createdLocation", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public GPSLocation CreatedLocation
        {
            get => this.IsManaged ? this.GetObjectValue<GPSLocation>(nameof(CreatedLocation)) : _createdLocation;
            set
            {
                if (!this.IsManaged)
                {
                    _createdLocation = value;
                    this.RaisePropertyChanged("CreatedLocation");
                }
                else
                {
                    this.SetObjectValue<GPSLocation>(nameof(CreatedLocation), value);
                }
            }
        }

        /// <summary>
        /// The person that created and owns this page.
        /// </summary>
        /// <value>The person that created and owns this page.</value>
        [DataMember(Name = "creator", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public ClientPersonReference Creator
        {
            get => this.IsManaged ? this.GetObjectValue<ClientPersonReference>(nameof(Creator)) : _creator;
            set
            {
                if (!this.IsManaged)
                {
                    _creator = value;
                    this.RaisePropertyChanged("Creator");
                }
                else
                {
                    this.SetObjectValue<ClientPersonReference>(nameof(Creator), value);
                }
            }
        }

        /// <summary>
        /// Optional custom location of the offer. If set will be shown in addition to the creation location.
        /// </summary>
        /// <value>Optional custom location of the offer. If set will be shown in addition to the creation location.</value>
        [DataMember(Name = "customLocation", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public GPSLocation CustomLocation
        {
            get => this.IsManaged ? this.GetObjectValue<GPSLocation>(nameof(CustomLocation)) : _customLocation;
            set
            {
                if (!this.IsManaged)
                {
                    _customLocation = value;
                    this.RaisePropertyChanged("CustomLocation");
                }
                else
                {
                    this.SetObjectValue<GPSLocation>(nameof(CustomLocation), value);
                }
            }
        }

        /// <summary>
        /// Date when the offer is realized. UTC milliseconds
        /// </summary>
        /// <value>Date when the offer is realized. UTC milliseconds</value>
        [DataMember(Name = "date", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public long? Date
        {
            get => this.IsManaged ? (long?) this.GetNullableRealmIntegerValue<long>(nameof(Date)) : _date;
            set
            {
                if (!this.IsManaged)
                {
                    _date = value;
                    this.RaisePropertyChanged("Date");
                }
                else
                {
                    this.SetNullableRealmIntegerValue(nameof(Date), value != null ? (RealmInteger<long>?) value : null);
                }
            }
        }

        /// <summary>
        /// id of the group this page belongs to
        /// </summary>
        /// <value>id of the group this page belongs to</value>
        [DataMember(Name = "groupId", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public string GroupId
        {
            get => this.IsManaged ? this.GetStringValue(nameof(GroupId)) : _groupId;
            set
            {
                if (!this.IsManaged)
                {
                    _groupId = value;
                    this.RaisePropertyChanged("GroupId");
                }
                else
                {
                    this.SetStringValue(nameof(GroupId), value);
                }
            }
        }

        /// <summary>
        /// EmitDefaultValue is false, so a false value is left out of the JSON entirely and the
        /// receiver sees the field missing rather than false.
        /// </summary>
        [DataMember(Name = "hiddenForOtherHomeAreas", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public bool HiddenForOtherHomeAreas
        {
            get => this.IsManaged ? this.GetBooleanValue(nameof(HiddenForOtherHomeAreas)) : _hiddenForOtherHomeAreas;
            set
            {
                if (!this.IsManaged)
                {
                    _hiddenForOtherHomeAreas = value;
                    this.RaisePropertyChanged("HiddenForOtherHomeAreas");
                }
                else
                {
                    this.SetBooleanValue(nameof(HiddenForOtherHomeAreas), value);
                }
            }
        }

        /// <summary>
        /// The id of this page. This attribute is set by the server when attempting to create a new page and sending it to the server. If the call was successfull, the ID is set and can be stored in the DataStore implementation or wherever possible. If a page is resent with the same ID, the server updates (overrides) the existing page. If no ID is sent with a new page, the server assigns a new ID and sets it upon success. Therefore the client should always save and override the ID given by the server upon success. To ensure GDPR-compliance, the ID must not contain sensitive user information and should be generated using UUID or any other random generator. UUID is encouraged. In specific circumstances this can be disabled, for example, to facilitate the migration from an old data store.
        /// </summary>
        /// <value>The id of this page. This attribute is set by the server when attempting to create a new page and sending it to the server. If the call was successfull, the ID is set and can be stored in the DataStore implementation or wherever possible. If a page is resent with the same ID, the server updates (overrides) the existing page. If no ID is sent with a new page, the server assigns a new ID and sets it upon success. Therefore the client should always save and override the ID given by the server upon success. To ensure GDPR-compliance, the ID must not contain sensitive user information and should be generated using UUID or any other random generator. UUID is encouraged. In specific circumstances this can be disabled, for example, to facilitate the migration from an old data store.</value>
        [PrimaryKey]
        [DataMember(Name = "id", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public string Id
        {
            get => this.IsManaged ? this.GetStringValue(nameof(Id)) : _id;
            set
            {
                if (!this.IsManaged)
                {
                    _id = value;
                    this.RaisePropertyChanged("Id");
                }
                else
                {
                    // Id is the primary key, so managed writes go through the unique-value setter
                    // instead of the plain string setter.
                    this.SetStringValueUnique(nameof(Id), value);
                }
            }
        }

        /// <summary>
        /// optional media details. Used as full realm object collection (other PageElements inherit from MediaItem)
        /// </summary>
        /// <value>optional media details. Used as full realm object collection (other PageElements inherit from MediaItem)</value>
        [Ignored]
        [DataMember(Name = "images", EmitDefaultValue = false)]
        protected List<MediaItem> Images { get; set; }

        /// <summary>
        /// Moves the JSON-only Images and Attachments into the lists that Realm persists. Call it
        /// once, on an unmanaged instance, before adding it to a Realm. The target lists are
        /// appended to, not replaced, so a second call adds every item again. A null Images or
        /// Attachments list is skipped.
        /// </summary>
        public void PrepareForRealm()
        {
            Images?.ForEach(i =>
            {
                // Each image gets its own preparation before it joins the persisted list.
                i.PrepareForRealm();
                ImagesList.Add(i);
            });
            PrepareAttachmentsForRealm();
        }

        /// <summary>
        /// Created on first access and cached in the field: an unmanaged instance gets a plain
        /// List, a managed one the list stored in Realm. It has no DataMember, so it never appears
        /// in JSON; images arrive through Images instead.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public IList<MediaItem> ImagesList => _imagesList ?? (_imagesList = this.IsManaged ? this.GetListValue<MediaItem>(nameof(ImagesList)) : new List<MediaItem>());

        /// <summary>
        /// time of latest comment. UTC in milliseconds.
        /// </summary>
        /// <value>time of latest comment. UTC in milliseconds.</value>
        [DataMember(Name = "lastComment", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public long? LastComment
        {
            get => this.IsManaged ? (long?) this.GetNullableRealmIntegerValue<long>(nameof(LastComment)) : _lastComment;
            set
            {
                if (!this.IsManaged)
                {
                    _lastComment = value;
                    this.RaisePropertyChanged("LastComment");
                }
                else
                {
                    this.SetNullableRealmIntegerValue(nameof(LastComment), value != null ? (RealmInteger<long>?) value : null);
                }
            }
        }

        /// <summary>
        /// time of last modification. UTC in milliseconds.
        /// </summary>
        /// <value>time of last modification. UTC in milliseconds.</value>
        [DataMember(Name = "lastModified", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public long? LastModified
        {
            get => this.IsManaged ? (long?) this.GetNullableRealmIntegerValue<long>(nameof(LastModified)) : _lastModified;
            set
            {
                if (!this.IsManaged)
                {
                    _lastModified = value;
                    this.RaisePropertyChanged("LastModified");
                }
                else
                {
                    this.SetNullableRealmIntegerValue(nameof(LastModified), value != null ? (RealmInteger<long>?) value : null);
                }
            }
        }

        /// <summary>
        /// The text of this page
        /// </summary>
        /// <value>The text of this page</value>
        [DataMember(Name = "text", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public string Text
        {
            get => this.IsManaged ? this.GetStringValue(nameof(Text)) : _text;
            set
            {
                if (!this.IsManaged)
                {
                    _text = value;
                    this.RaisePropertyChanged("Text");
                }
                else
                {
                    this.SetStringValue(nameof(Text), value);
                }
            }
        }

        /// <summary>
        /// The organization, the user belongs to
        /// </summary>
        /// <value>The organization, the user belongs to</value>
        [DataMember(Name = "organizationId", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public string OrganizationId
        {
            get => this.IsManaged ? this.GetStringValue(nameof(OrganizationId)) : _organizationId;
            set
            {
                if (!this.IsManaged)
                {
                    _organizationId = value;
                    this.RaisePropertyChanged("OrganizationId");
                }
                else
                {
                    this.SetStringValue(nameof(OrganizationId), value);
                }
            }
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Lists only a subset of the fields. Images is printed with the List's own ToString,
            // and a null value appends nothing after its label.
            var sb = new StringBuilder();
            sb.Append("class ClientSeeking {\n");
            sb.Append("  CommentCount: ").Append(CommentCount).Append("\n");
            sb.Append("  Created: ").Append(Created).Append("\n");
            sb.Append("  CreatedLocation: ").Append(CreatedLocation).Append("\n");
            sb.Append("  Creator: ").Append(Creator).Append("\n");
            sb.Append("  CustomLocation: ").Append(CustomLocation).Append("\n");
            sb.Append("  Date: ").Append(Date).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Images: ").Append(Images).Append("\n");
            sb.Append("  LastComment: ").Append(LastComment).Append("\n");
            sb.Append("  LastModified: ").Append(LastModified).Append("\n");
            sb.Append("  Text: ").Append(Text).Append("\n");
            sb.Append("  TradingStatus: ").Append(TradingStatus).Append("\n");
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
            // Because the class carries [DataContract], Json.NET writes only [DataMember]
            // properties. ImagesList, AttachmentsList and the enum wrappers are therefore left
            // out, and EmitDefaultValue = false drops nulls and a false HiddenForOtherHomeAreas.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any argument that is not a ClientSeeking becomes null here and compares unequal.
            return this.Equals(input as ClientSeeking);
        }

        /// <summary>
        /// Returns true if ClientSeeking instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientSeeking to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientSeeking input)
        {
            if (input == null)
                return false;

            // Only these twelve fields take part. FilterStatus, TradingCategory, GeoAreaId,
            // GroupId, HiddenForOtherHomeAreas, OrganizationId, Liked, LikeCount, CommentsAllowed,
            // Attachments and both persisted lists are ignored, so two posts that differ only
            // there compare equal. For Images, two null lists are equal, one null list is unequal,
            // and otherwise the lists are compared element by element using MediaItem equality.
            return
                 (
                     this.CommentCount == input.CommentCount ||
                     (this.CommentCount != null &&
                     this.CommentCount.Equals(input.CommentCount))
                 ) &&
                 (
                     this.Created == input.Created ||
                     (this.Created != null &&
                     this.Created.Equals(input.Created))
                 ) &&
                 (
                     this.CreatedLocation == input.CreatedLocation ||
                     (this.CreatedLocation != null &&
                     this.CreatedLocation.Equals(input.CreatedLocation))
                 ) &&
                 (
                     this.Creator == input.Creator ||
                     this.Creator != null &&
                     this.Creator.Equals(input.Creator)
                 ) &&
                 (
                     this.CustomLocation == input.CustomLocation ||
                     this.CustomLocation != null &&
                     this.CustomLocation.Equals(input.CustomLocation)
                 ) &&
                 (
                     this.Date == input.Date ||
                     (this.Date != null &&
                     this.Date.Equals(input.Date))
                 ) &&
                 (
                     this.Id == input.Id ||
                     this.Id != null &&
                     this.Id.Equals(input.Id)
                 ) &&
                 (
                     this.Images == input.Images ||
                     this.Images != null &&
                     input.Images != null &&
                     this.Images.SequenceEqual(input.Images)
                 ) &&
                 (
                     this.LastComment == input.LastComment ||
                     (this.LastComment != null &&
                     this.LastComment.Equals(input.LastComment))
                 ) &&
                 (
                     this.LastModified == input.LastModified ||
                     (this.LastModified != null &&
                     this.LastModified.Equals(input.LastModified))
                 ) &&
                 (
                     this.Text == input.Text ||
                     this.Text != null &&
                     this.Text.Equals(input.Text)
                 ) &&
                 (
                     this.TradingStatus == input.TradingStatus ||
                     this.TradingStatus != null &&
                     this.TradingStatus.Equals(input.TradingStatus)
                 );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Seed 41 and multiplier 59, unchecked so that overflow wraps instead of throwing.
            // Null fields are skipped and leave the hash unchanged. It covers the same fields as
            // Equals. Example: with only CommentCount = 3 set, the hash is 41 * 59 + 3 = 2422.
            var hashCode = 41;
            unchecked
            {
                if (this.CommentCount != null)
                    hashCode = hashCode * 59 + this.CommentCount.GetHashCode();
                if (this.Created != null)
                    hashCode = hashCode * 59 + this.Created.GetHashCode();
                if (this.CreatedLocation != null)
                    hashCode = hashCode * 59 + this.CreatedLocation.GetHashCode();
                if (this.Creator != null)
                    hashCode = hashCode * 59 + this.Creator.GetHashCode();
                if (this.CustomLocation != null)
                    hashCode = hashCode * 59 + this.CustomLocation.GetHashCode();
                if (this.Date != null)
                    hashCode = hashCode * 59 + this.Date.GetHashCode();
                if (this.Id != null)
                    hashCode = hashCode * 59 + this.Id.GetHashCode();
                if (this.Images != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.Images);
                if (this.LastComment != null)
                    hashCode = hashCode * 59 + this.LastComment.GetHashCode();
                if (this.LastModified != null)
                    hashCode = hashCode * 59 + this.LastModified.GetHashCode();
                if (this.Text != null)
                    hashCode = hashCode * 59 + this.Text.GetHashCode();
                if (this.TradingStatus != null)
                    hashCode = hashCode * 59 + this.TradingStatus.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No rules are checked, so validation always passes.
            yield break;
        }

        [DataMember(Name = "liked", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public bool? Liked
        {
            get => this.IsManaged ? this.GetNullableBooleanValue(nameof(Liked)) : _liked;
            set
            {
                if (!this.IsManaged)
                {
                    _liked = value;
                    this.RaisePropertyChanged("Liked");
                }
                else
                {
                    this.SetNullableBooleanValue(nameof(Liked), value);
                }
            }
        }

        [DataMember(Name = "likeCount", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public long? LikeCount
        {
            get => this.IsManaged ? (long?) this.GetNullableRealmIntegerValue<long>(nameof(LikeCount)) : _likeCount;
            set
            {
                if (!this.IsManaged)
                {
                    _likeCount = value;
                    this.RaisePropertyChanged("LikeCount");
                }
                else
                {
                    this.SetNullableRealmIntegerValue(nameof(LikeCount), value != null ? (RealmInteger<long>?) value : null);
                }
            }
        }

        [DataMember(Name = "commentsAllowed", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public bool? CommentsAllowed
        {
            get => this.IsManaged ? this.GetNullableBooleanValue(nameof(CommentsAllowed)) : _commentsAllowed;
            set
            {
                if (!this.IsManaged)
                {
                    _commentsAllowed = value;
                    this.RaisePropertyChanged("CommentsAllowed");
                }
                else
                {
                    this.SetNullableBooleanValue(nameof(CommentsAllowed), value);
                }
            }
        }

        /// <summary>
        /// Same caching rule as ImagesList. It is not serialized, and JSON carries attachments
        /// through Attachments.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public IList<ClientDocumentItem> AttachmentsList => _attachmentsList ?? (_attachmentsList = this.IsManaged ? this.GetListValue<ClientDocumentItem>(nameof(AttachmentsList)) : new List<ClientDocumentItem>());

        /// <summary>
        /// Appends without clearing, so repeated calls duplicate entries. Unlike images, the
        /// attachment items get no preparation of their own.
        /// </summary>
        public void PrepareAttachmentsForRealm() => Attachments?.ForEach(AttachmentsList.Add);

        private class RealmHelper : IRealmObjectHelper
        {
            public RealmObject CreateInstance()
            {
                return new ClientSeeking();
            }
            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                var typedInstance = (ClientSeeking) instance;

                // The object is already attached to a Realm here (Realm.Add is called on it
                // below), so each setter writes to the database while the private fields still
                // hold the values gathered while unmanaged. With skipDefaults set, a null string
                // is not written, which keeps the value already stored for that column on update.
                if (!skipDefaults || typedInstance._filterStatus != null)
                {
                    typedInstance.FilterStatus = typedInstance._filterStatus;
                }

                if (!skipDefaults || typedInstance._tradingCategory != null)
                {
                    typedInstance.TradingCategory = typedInstance._tradingCategory;
                }

                if (!skipDefaults || typedInstance._tradingStatus != null)
                {
                    typedInstance.TradingStatus = typedInstance._tradingStatus;
                }

                // Nullable numbers and booleans are written even when skipDefaults is set, so a
                // null here clears a value already stored in the database.
                typedInstance.CommentCount = typedInstance._commentCount;
                if (!skipDefaults || typedInstance._geoAreaId != null)
                {
                    typedInstance.GeoAreaId = typedInstance._geoAreaId;
                }

                typedInstance.Created = typedInstance._created;
                // A linked object is added to the Realm first, with the update flag passed on, and
                // only then assigned. The assignment runs even when the field is null, which
                // removes an existing link.
                if (typedInstance._createdLocation != null)
                {
                    typedInstance.Realm.Add(typedInstance._createdLocation, update);
                }

                typedInstance.CreatedLocation = typedInstance._createdLocation;
                if (typedInstance._creator != null)
                {
                    typedInstance.Realm.Add(typedInstance._creator, update);
                }

                typedInstance.Creator = typedInstance._creator;
                if (typedInstance._customLocation != null)
                {
                    typedInstance.Realm.Add(typedInstance._customLocation, update);
                }

                typedInstance.CustomLocation = typedInstance._customLocation;
                typedInstance.Date = typedInstance._date;
                if (!skipDefaults || typedInstance._groupId != null)
                {
                    typedInstance.GroupId = typedInstance._groupId;
                }

                // Only true counts as a non-default value here, so with skipDefaults a false never
                // overwrites a stored true.
                if (!skipDefaults || typedInstance._hiddenForOtherHomeAreas != false)
                {
                    typedInstance.HiddenForOtherHomeAreas = typedInstance._hiddenForOtherHomeAreas;
                }

                if (!skipDefaults || typedInstance._imagesList != null)
                {
                    var collection = typedInstance._imagesList;
                    // The cached unmanaged list is set aside and the field cleared, so the next
                    // ImagesList access fetches the list stored in Realm instead of the cached
                    // plain list. Without this step the items would go back into the same
                    // in-memory list and never be persisted.
                    typedInstance._imagesList = null;
                    // The stored list is emptied only when defaults are not skipped. With
                    // skipDefaults the items are appended to whatever the Realm list already
                    // holds. Each item is added to the Realm before it is put in the list.
                    if (!skipDefaults)
                    {
                        typedInstance.ImagesList.Clear();
                    }
                    if (collection != null)
                    {
                        for (var i = 0; i < collection.Count; ++i)
                        {
                            typedInstance.Realm.Add(collection[i], update);
                            typedInstance.ImagesList.Add(collection[i]);
                        }
                    }
                }

                typedInstance.LastComment = typedInstance._lastComment;
                typedInstance.LastModified = typedInstance._lastModified;
                if (!skipDefaults || typedInstance._text != null)
                {
                    typedInstance.Text = typedInstance._text;
                }

                if (!skipDefaults || typedInstance._organizationId != null)
                {
                    typedInstance.OrganizationId = typedInstance._organizationId;
                }

                typedInstance.Liked = typedInstance._liked;
                typedInstance.LikeCount = typedInstance._likeCount;

                typedInstance.CommentsAllowed = typedInstance._commentsAllowed;
                if (!skipDefaults || typedInstance._attachmentsList != null)
                {
                    var collection = typedInstance._attachmentsList;
                    // As with images, clearing the cache makes AttachmentsList resolve to the
                    // Realm-backed list before the saved items are added to it.
                    typedInstance._attachmentsList = null;
                    if (!skipDefaults)
                    {
                        typedInstance.AttachmentsList.Clear();
                    }
                    if (collection != null)
                    {
                        for (var i = 0; i < collection.Count; ++i)
                        {
                            typedInstance.Realm.Add( collection[i], update );
                            typedInstance.AttachmentsList.Add( collection[i] );
                        }
                    }

                }

            }
            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                var typedInstance = (ClientSeeking) instance;

                // The Id is reported as the key even when it is null, and success is always
                // returned.
                value = typedInstance.Id;
                return true;
            }
            [Preserve]
            public RealmHelper() {}
        }
    }
}
