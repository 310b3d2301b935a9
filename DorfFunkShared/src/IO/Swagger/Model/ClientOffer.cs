/*
 * Holds one offer record that is exchanged as JSON and also stored in a local Realm database.
 * Every stored property checks IsManaged: an unmanaged instance keeps its values in private
 * backing fields and raises change notifications, while a managed instance reads and writes Realm
 * storage directly. Images and Attachments come from JSON as plain lists that Realm ignores, so
 * PrepareForRealm must copy them into ImagesList and AttachmentsList before the offer is added.
 * The nested RealmHelper creates blank instances, copies backing-field values into storage once
 * the object is managed, and reports Id as the primary key.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Realms;
using static IO.Swagger.Model.ClientPost;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Services.Documents.Model;
using DorfFunkShared.Shared.Service.Model;

namespace IO.Swagger.Model
{
    /// <summary>
    /// DataContract makes JSON mapping opt-in, so only members marked DataMember are serialized.
    /// Woven points Realm at the nested RealmHelper. Preserve with AllMembers keeps every member
    /// from being removed by the linker.
    /// </summary>
    [DataContract]
    [Realms.Woven(typeof(RealmHelper))]
    [Realms.Preserve(AllMembers = true, Conditional = false)]
    public class ClientOffer : RealmObject, IEquatable<ClientOffer>, IValidatableObject
    {
        /// <summary>
        /// Backing fields hold values only while the object is unmanaged. Once it is stored in a
        /// Realm the properties bypass them, and CopyToRealm reads them one last time to move their
        /// contents into storage.
        /// </summary>
        private string _FilterStatus;
        private string _TradingCategory;
        private string _TradingStatus;
        private long? _CommentCount;
        private string _GeoAreaId;
        private long? _Created;
        private GPSLocation _CreatedLocation;
        private ClientPersonReference _Creator;
        private GPSLocation _CustomLocation;
        private string _GroupId;
        private bool _HiddenForOtherHomeAreas;
        private long? _Date;
        private string _Id;
        /// <summary>
        /// Cache for ImagesList: a plain List before the object is managed and the Realm-backed
        /// list afterwards; CopyToRealm resets it to null to force that switch.
        /// </summary>
        private IList<MediaItem> _ImagesList;
        private long? _LastComment;
        private long? _LastModified;
        private string _Text;
        private string _OrganizationId;
        private bool? _Liked;
        private long? _LikeCount;
        private bool? _CommentsAllowed;
        /// <summary>
        /// Cache for AttachmentsList, with the same plain-then-managed life cycle as the images
        /// cache.
        /// </summary>
        private IList<ClientDocumentItem> _AttachmentsList;

        /// <summary>
        /// Every stored property below has this shape: the string is what Realm stores and JSON
        /// carries, and the enum-typed companions translate it.
        /// </summary>
        [DataMember(Name = "filterStatus", EmitDefaultValue = false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public String FilterStatus
        {
            get
            {
                // A managed object goes straight to the Realm column named after the property, so
                // the backing field is stale from then on. Writes on that path have to happen
                // inside a Realm write transaction.
                if (IsManaged)
                    return GetStringValue("FilterStatus");
                return _FilterStatus;
            }
            set
            {
                // Only the unmanaged branch calls RaisePropertyChanged; the managed branch below
                // calls SetStringValue alone.
                if (!IsManaged)
                {
                    _FilterStatus = value;
                    RaisePropertyChanged("FilterStatus");
                    return;
                }
                SetStringValue("FilterStatus", value);
            }
        }

        /// <summary>
        /// Ignored keeps this view out of the Realm schema, and without DataMember it is not
        /// serialized either. A null FilterStatus returns null without calling the converter, and
        /// the converter itself gets null as its fallback. Setting an enum stores that member's
        /// name, and setting null clears FilterStatus.
        /// </summary>
        [Ignored]
        public FilterStatusEnum? FilterStatusEnumValue
        {
            get { return FilterStatus?.ToNullableEnum<FilterStatusEnum>(null); }
            set { FilterStatus = value?.ToString(); }
        }

        /// <summary>
        /// Non-nullable view of TradingCategory. ToEnum is handed GENERAL as its default value, and
        /// the setter always writes an enum name, never null.
        /// </summary>
        [Ignored]
        public TradingCategoryEnum TradingCategoryEnumValue
        {
            get { return TradingCategory.ToEnum(TradingCategoryEnum.GENERAL); }
            set { TradingCategory = value.ToString(); }
        }

        [DataMember(Name = "tradingCategory", EmitDefaultValue = false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public String TradingCategory
        {
            get
            {
                if (IsManaged)
                    return GetStringValue("TradingCategory");
                return _TradingCategory;
            }
            set
            {
                if (!IsManaged)
                {
                    _TradingCategory = value;
                    RaisePropertyChanged("TradingCategory");
                    return;
                }
                SetStringValue("TradingCategory", value);
            }
        }

        /// <summary>
        /// Non-nullable view of TradingStatus with OPEN handed to ToEnum as its default value; the
        /// setter stores the member name.
        /// </summary>
        [Ignored]
        public TradingStatusEnum TradingStatusEnumValue
        {
            get { return TradingStatus.ToEnum( TradingStatusEnum.OPEN); }
            set { TradingStatus = value.ToString(); }
        }

        [DataMember(Name = "tradingStatus", EmitDefaultValue = false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public String TradingStatus
        {
            get
            {
                if (IsManaged)
                    return GetStringValue("TradingStatus");
                return _TradingStatus;
            }
            set
            {
                if (!IsManaged)
                {
                    _TradingStatus = value;
                    RaisePropertyChanged("TradingStatus");
                    return;
                }
                SetStringValue("TradingStatus", value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientOffer" /> class.
        /// </summary>
        /// <param name="CommentCount">CommentCount.</param>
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
        public ClientOffer(long? CommentCount = default(long?), long? Created = default(long?), GPSLocation CreatedLocation = default(GPSLocation), ClientPersonReference Creator = default(ClientPersonReference), GPSLocation CustomLocation = default(GPSLocation), long? Date = default(long?), string Id = default(string), List<MediaItem> Images = default(List<MediaItem>), long? LastComment = default(long?), long? LastModified = default(long?), string Text = default(string)) : base()
        {
            // These assignments run through the property setters on a fresh, unmanaged instance,
            // so they land in backing fields and fire RaisePropertyChanged. Images only fills the
            // JSON-side list, and ImagesList stays empty until PrepareForRealm runs. FilterStatus,
            // TradingCategory, TradingStatus, GeoAreaId, GroupId, OrganizationId, Liked,
            // LikeCount, CommentsAllowed and Attachments are not parameters and keep their
            // defaults.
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
        /// RealmHelper.CreateInstance uses this constructor to build blank instances, with every
        /// field null or false.
        /// </summary>
        [Preserve]
        public ClientOffer()
        {
        }

        /// <summary>
        /// Gets or Sets CommentCount
        /// </summary>
        [DataMember(Name = "commentCount", EmitDefaultValue = false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public long? CommentCount
        {
            get
            {
                if (IsManaged)
                {
                    // The column comes back as a nullable RealmInteger, and the ternary unwraps it
                    // to a plain long?. A stored 7 returns 7, and a null column returns null
                    // rather than 0. The same unwrapping is used by Created, Date, LastComment,
                    // LastModified and LikeCount.
                    var result = GetNullableRealmIntegerValue<long>("CommentCount");
                    return result != null ? (long)result : (long?)null;
                }
                return _CommentCount;
            }
            set
            {
                if (!IsManaged)
                {
                    _CommentCount = value;
                    RaisePropertyChanged("CommentCount");
                    return;
                }
                // The nullable setter lets null clear the column rather than storing zero.
                SetNullableRealmIntegerValue<long>("CommentCount", value);
            }
        }

        [DataMember(Name = "geoAreaId", EmitDefaultValue = false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public String GeoAreaId
        {
            get
            {
                if (IsManaged)
                    return GetStringValue("GeoAreaId");
                return _GeoAreaId;
            }
            set
            {
                if (!IsManaged)
                {
                    _GeoAreaId = value;
                    RaisePropertyChanged("GeoAreaId");
                    return;
                }
                SetStringValue("GeoAreaId", value);
            }
        }

        /// <summary>
        /// Gets or Sets Created
        /// </summary>
        [DataMember(Name = "created", EmitDefaultValue = false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public long? Created
        {
            get
            {
                if (IsManaged)
                {
                    var result = GetNullableRealmIntegerValue<long>("Created");
                    return result != null ? (long)result : (long?)null;
                }
                return _Created;
            }
            set
            {
                if (!IsManaged)
                {
                    _Created = value;
                    RaisePropertyChanged("Created");
                    return;
                }
                SetNullableRealmIntegerValue<long>("Created", value);
            }
        }

        /// <summary>
        /// Gets or Sets CreatedLocation
        /// </summary>
        [DataMember(Name = "createdLocation", EmitDefaultValue = false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public GPSLocation CreatedLocation
        {
            get
            {
                // On a managed offer, an object link returns the linked object from storage, or
                // null when no link is set.
                if (IsManaged)
                    return GetObjectValue<GPSLocation>("CreatedLocation");
                return _CreatedLocation;
            }
            set
            {
                if (!IsManaged)
                {
                    _CreatedLocation = value;
                    RaisePropertyChanged("CreatedLocation");
                    return;
                }
                SetObjectValue<GPSLocation>("CreatedLocation", value);
            }
        }

        /// <summary>
        /// Gets or Sets Creator
        /// </summary>
        [DataMember(Name = "creator", EmitDefaultValue = false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public ClientPersonReference Creator
        {
            get
            {
                if (IsManaged)
                    return GetObjectValue<ClientPersonReference>("Creator");
                return _Creator;
            }
            set
            {
                if (!IsManaged)
                {
                    _Creator = value;
                    RaisePropertyChanged("Creator");
                    return;
                }
                SetObjectValue<ClientPersonReference>("Creator", value);
            }
        }

        /// <summary>
        /// Gets or Sets CustomLocation
        /// </summary>
        [DataMember(Name = "customLocation", EmitDefaultValue = false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public GPSLocation CustomLocation
        {
            get
            {
                if (IsManaged)
                    return GetObjectValue<GPSLocation>("CustomLocation");
                return _CustomLocation;
            }
            set
            {
                if (!IsManaged)
                {
                    _CustomLocation = value;
                    RaisePropertyChanged("CustomLocation");
                    return;
                }
                SetObjectValue<GPSLocation>("CustomLocation", value);
            }
        }

        /// <summary>
        /// Gets or Sets GroupId
        /// </summary>
        [DataMember(Name = "groupId", EmitDefaultValue = false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public String GroupId
        {
            get
            {
                if (IsManaged)
                    return GetStringValue("GroupId");
                return _GroupId;
            }
            set
            {
                if (!IsManaged)
                {
                    _GroupId = value;
                    RaisePropertyChanged("GroupId");
                    return;
                }
                SetStringValue("GroupId", value);
            }
        }

        /// <summary>
        /// Gets or Sets HiddenForOtherHomeAreas
        /// </summary>
        [DataMember(Name = "hiddenForOtherHomeAreas", EmitDefaultValue = false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public bool HiddenForOtherHomeAreas
        {
            // A plain bool has no null state. Because EmitDefaultValue is false, a false value is
            // left out of serialized JSON, and CopyToRealm treats false as a default it may skip.
            get
            {
                if (IsManaged)
                    return GetBooleanValue("HiddenForOtherHomeAreas");
                return _HiddenForOtherHomeAreas;
            }
            set
            {
                if (!IsManaged)
                {
                    _HiddenForOtherHomeAreas = value;
                    RaisePropertyChanged("HiddenForOtherHomeAreas");
                    return;
                }
                SetBooleanValue("HiddenForOtherHomeAreas", value);
            }
        }

        /// <summary>
        /// Gets or Sets Date
        /// </summary>
        [DataMember(Name = "date", EmitDefaultValue = false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public long? Date
        {
            get
            {
                if (IsManaged)
                {
                    var result = GetNullableRealmIntegerValue<long>("Date");
                    return result != null ? (long)result : (long?)null;
                }
                return _Date;
            }
            set
            {
                if (!IsManaged)
                {
                    _Date = value;
                    RaisePropertyChanged("Date");
                    return;
                }
                SetNullableRealmIntegerValue<long>("Date", value);
            }
        }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [Realms.PrimaryKey]
        [DataMember(Name = "id", EmitDefaultValue = false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public string Id
        {
            get
            {
                if (IsManaged)
                    return GetStringValue("Id");
                return _Id;
            }
            set
            {
                if (!IsManaged)
                {
                    _Id = value;
                    RaisePropertyChanged("Id");
                    return;
                }
                // Id is the Realm primary key, so the managed write uses the unique-value setter
                // rather than SetStringValue. CopyToRealm never assigns Id.
                SetStringValueUnique("Id", value);
            }
        }

        /// <summary>
        /// Gets or Sets Images
        /// </summary>
        [Ignored]
        [DataMember(Name = "images", EmitDefaultValue = false)]
        protected List<MediaItem> Images { get; set; }

        /// <summary>
        /// Moves JSON-side data into the Realm-side lists on an unmanaged offer before it is added
        /// to a Realm. Each image first gets its own PrepareForRealm and is then appended to
        /// ImagesList, and attachments follow. Items are appended with no duplicate check, so
        /// calling this twice on an offer with two images leaves four entries. A null Images or
        /// Attachments list is skipped.
        /// </summary>
        public void PrepareForRealm()
        {
            // Reading ImagesList here creates and caches an empty plain List on first access,
            // because the object is not managed yet.
            Images?.ForEach(i => { i.PrepareForRealm(); ImagesList.Add(i); });
            PrepareAttachmentsForRealm();
        }

        /// <summary>
        /// There is no DataMember, so this list never appears in JSON. It exists only for Realm
        /// storage, and with no setter it can be filled only through Add.
        /// </summary>
        [Realms.Preserve]
        [Realms.WovenProperty]
        public IList<MediaItem> ImagesList
        {
            get
            {
                // The first read picks the list kind from IsManaged and caches it. A list created
                // before management therefore stays the plain one until CopyToRealm nulls the
                // field.
                if (_ImagesList == null)
                    _ImagesList = IsManaged ? GetListValue<MediaItem>("ImagesList") : new List<MediaItem>();
                return _ImagesList;
            }
        }

        /// <summary>
        /// Gets or Sets LastComment
        /// </summary>
        [DataMember(Name = "lastComment", EmitDefaultValue = false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public long? LastComment
        {
            get
            {
                if (IsManaged)
                {
                    var result = GetNullableRealmIntegerValue<long>("LastComment");
                    return result != null ? (long)result : (long?)null;
                }
                return _LastComment;
            }
            set
            {
                if (!IsManaged)
                {
                    _LastComment = value;
                    RaisePropertyChanged("LastComment");
                    return;
                }
                SetNullableRealmIntegerValue<long>("LastComment", value);
            }
        }

        /// <summary>
        /// Gets or Sets LastModified
        /// </summary>
        [DataMember(Name = "lastModified", EmitDefaultValue = false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public long? LastModified
        {
            get
            {
                if (IsManaged)
                {
                    var result = GetNullableRealmIntegerValue<long>("LastModified");
                    return result != null ? (long)result : (long?)null;
                }
                return _LastModified;
            }
            set
            {
                if (!IsManaged)
                {
                    _LastModified = value;
                    RaisePropertyChanged("LastModified");
                    return;
                }
                SetNullableRealmIntegerValue<long>("LastModified", value);
            }
        }

        /// <summary>
        /// Gets or Sets Text
        /// </summary>
        [DataMember(Name = "text", EmitDefaultValue = false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public string Text
        {
            get
            {
                if (IsManaged)
                    return GetStringValue("Text");
                return _Text;
            }
            set
            {
                if (!IsManaged)
                {
                    _Text = value;
                    RaisePropertyChanged("Text");
                    return;
                }
                SetStringValue("Text", value);
            }
        }

        [DataMember(Name = "organizationId", EmitDefaultValue = false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public String OrganizationId
        {
            get
            {
                if (IsManaged)
                    return GetStringValue("OrganizationId");
                return _OrganizationId;
            }
            set
            {
                if (!IsManaged)
                {
                    _OrganizationId = value;
                    RaisePropertyChanged("OrganizationId");
                    return;
                }
                SetStringValue("OrganizationId", value);
            }
        }

        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Prints only some properties. FilterStatus, TradingCategory, GeoAreaId, GroupId,
            // HiddenForOtherHomeAreas, Liked, LikeCount, CommentsAllowed, Attachments and the
            // Realm lists are left out. A null value appends nothing, so an unset field shows only
            // its label.
            var sb = new StringBuilder();
            sb.Append("class ClientOffer {\n");
            sb.Append("  CommentCount: ").Append(CommentCount).Append("\n");
            sb.Append("  Created: ").Append(Created).Append("\n");
            sb.Append("  CreatedLocation: ").Append(CreatedLocation).Append("\n");
            sb.Append("  Creator: ").Append(Creator).Append("\n");
            sb.Append("  CustomLocation: ").Append(CustomLocation).Append("\n");
            sb.Append("  Date: ").Append(Date).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            // StringBuilder.Append(object) uses the list's own ToString, so this prints the list's
            // type name, not its items.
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
        /// Gets the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Because of DataContract, only DataMember properties are serialized.
            // EmitDefaultValue=false drops null values and a false HiddenForOtherHomeAreas, and
            // Indented spreads the output over several lines.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast turns any input that is not a ClientOffer, including null, into null,
            // and the typed overload answers null with false.
            return this.Equals(input as ClientOffer);
        }

        /// <summary>
        /// Returns true if ClientOffer instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientOffer to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientOffer input)
        {
            if (input == null)
                return false;

            // Compares twelve properties: CommentCount, Created, CreatedLocation, Creator,
            // CustomLocation, Date, Id, Images, LastComment, LastModified, Text and TradingStatus.
            // Two offers that differ only in other properties count as equal. For each pair, ==
            // handles both-null and equal cases, and the second clause falls back to Equals when
            // this side is non-null. Images must be both null, or both non-null with the same
            // items in the same order under SequenceEqual.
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
                    (this.Creator != null &&
                    this.Creator.Equals(input.Creator))
                ) &&
                (
                    this.CustomLocation == input.CustomLocation ||
                    (this.CustomLocation != null &&
                    this.CustomLocation.Equals(input.CustomLocation))
                ) &&
                (
                    this.Date == input.Date ||
                    (this.Date != null &&
                    this.Date.Equals(input.Date))
                ) &&
                (
                    this.Id == input.Id ||
                    (this.Id != null &&
                    this.Id.Equals(input.Id))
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
                    (this.Text != null &&
                    this.Text.Equals(input.Text))
                ) &&
                (
                    this.TradingStatus == input.TradingStatus ||
                    (this.TradingStatus != null &&
                    this.TradingStatus.Equals(input.TradingStatus))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Combines the same twelve properties as Equals, so equal offers get equal hashes. It
            // starts at 41, and for each non-null property multiplies by 59 and adds that
            // property's hash, wrapping on overflow. With only Id set the result is 41 * 59 +
            // Id.GetHashCode(), which is 2419 plus the string hash. Null properties are skipped
            // entirely. The hash depends on mutable properties, so changing one while the offer is
            // a key in a hash set or dictionary leaves it in the wrong bucket.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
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
        /// Yields no results, so every offer passes DataAnnotations validation.
        /// </summary>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            yield break;
        }

        [DataMember(Name = "liked", EmitDefaultValue = false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public bool? Liked
        {
            // The nullable bool keeps three states. Null is stored as null rather than false, and
            // CopyToRealm writes this value unconditionally.
            get
            {
                if (IsManaged)
                    return GetNullableBooleanValue("Liked");
                return _Liked;
            }
            set
            {
                if (!IsManaged)
                {
                    _Liked = value;
                    RaisePropertyChanged("Liked");
                    return;
                }
                SetNullableBooleanValue("Liked", value);
            }
        }

        /// <summary>
        /// Gets or Sets LikeCount
        /// </summary>
        [DataMember(Name = "likeCount", EmitDefaultValue = false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public long? LikeCount
        {
            get
            {
                if (IsManaged)
                {
                    var result = GetNullableRealmIntegerValue<long>("LikeCount");
                    return result != null ? (long)result : (long?)null;
                }
                return _LikeCount;
            }
            set
            {
                if (!IsManaged)
                {
                    _LikeCount = value;
                    RaisePropertyChanged("LikeCount");
                    return;
                }
                SetNullableRealmIntegerValue<long>("LikeCount", value);
            }
        }

        [DataMember(Name = "commentsAllowed", EmitDefaultValue = false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public bool? CommentsAllowed
        {
            // Also three-state. Null here is a distinct stored value, not the same as false.
            get
            {
                if (IsManaged)
                    return GetNullableBooleanValue("CommentsAllowed");
                return _CommentsAllowed;
            }
            set
            {
                if (!IsManaged)
                {
                    _CommentsAllowed = value;
                    RaisePropertyChanged("CommentsAllowed");
                    return;
                }
                SetNullableBooleanValue("CommentsAllowed", value);
            }
        }

        /// <summary>
        /// Realm ignores this list, and unlike Images it is public. It is filled from the JSON
        /// attachments array and copied into AttachmentsList by PrepareAttachmentsForRealm.
        /// </summary>
        [Ignored]
        [DataMember(Name = "attachments", EmitDefaultValue = false)]
        public List<ClientDocumentItem> Attachments { get; set; }

        /// <summary>
        /// The Realm-side counterpart of Attachments. It is created lazily the same way as
        /// ImagesList and is never serialized.
        /// </summary>
        [Realms.Preserve]
        [Realms.WovenProperty]
        public IList<ClientDocumentItem> AttachmentsList
        {
            get
            {
                if (_AttachmentsList == null)
                    _AttachmentsList = IsManaged ? GetListValue<ClientDocumentItem>("AttachmentsList") : new List<ClientDocumentItem>();
                return _AttachmentsList;
            }
        }

        public void PrepareAttachmentsForRealm()
        {
            // Appends each attachment as is, with no per-item prepare step like images get and no
            // duplicate check. PrepareForRealm already calls this method, so calling it separately
            // as well adds each attachment twice. The method group Add fits List.ForEach because
            // ForEach takes an Action of the item type.
            Attachments?.ForEach(AttachmentsList.Add);
        }

        /// <summary>
        /// Realm reaches this helper through the Woven attribute. CreateInstance builds blank
        /// objects, CopyToRealm moves backing-field values into storage, and TryGetPrimaryKeyValue
        /// reports Id.
        /// </summary>
        private class RealmHelper : Realms.Weaving.IRealmObjectHelper
        {
            public RealmObject CreateInstance()
            {
                // Returns an unmanaged, empty offer; its values come later from storage or from
                // CopyToRealm.
                return new ClientOffer();
            }

            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                // Runs once the instance is attached to a Realm: it uses offer.Realm and relies on
                // the setters taking the managed branch, while the backing fields still hold the
                // earlier values. With skipDefaults true, null strings and a false
                // HiddenForOtherHomeAreas are not written, so an update keeps what the stored row
                // already has. Nullable numbers, nullable bools and the three object links are
                // written every time, so a null there clears the stored value.
                var offer = (ClientOffer)instance;
                if (!skipDefaults || offer._FilterStatus != null)
                    offer.FilterStatus = offer._FilterStatus;
                if (!skipDefaults || offer._TradingCategory != null)
                    offer.TradingCategory = offer._TradingCategory;
                if (!skipDefaults || offer._TradingStatus != null)
                    offer.TradingStatus = offer._TradingStatus;
                // Nullable longs are copied with no skipDefaults check, so a null here overwrites
                // a stored count even on an update that skips defaults.
                offer.CommentCount = offer._CommentCount;
                if (!skipDefaults || offer._GeoAreaId != null)
                    offer.GeoAreaId = offer._GeoAreaId;
                offer.Created = offer._Created;
                // The related object is added to the Realm first with the same update flag, so the
                // link below points at a managed object. A null link is simply assigned as null.
                if (offer._CreatedLocation != null)
                    offer.Realm.Add(offer._CreatedLocation, update);
                offer.CreatedLocation = offer._CreatedLocation;
                if (offer._Creator != null)
                    offer.Realm.Add(offer._Creator, update);
                offer.Creator = offer._Creator;
                if (offer._CustomLocation != null)
                    offer.Realm.Add(offer._CustomLocation, update);
                offer.CustomLocation = offer._CustomLocation;
                if (!skipDefaults || offer._GroupId != null)
                    offer.GroupId = offer._GroupId;
                // False is the bool default, so with skipDefaults true only true is written. An
                // update of that kind cannot turn a stored true into false through this path.
                if (!skipDefaults || offer._HiddenForOtherHomeAreas)
                    offer.HiddenForOtherHomeAreas = offer._HiddenForOtherHomeAreas;
                offer.Date = offer._Date;
                // Lists follow a three-step hand-off. First keep the unmanaged list in a local,
                // then null the field so the next ImagesList read fetches the Realm-backed list,
                // then clear it when not skipping defaults and append each image after adding it
                // to the Realm. For example, updating a row that held three images with two images
                // and skipDefaults false leaves exactly those two.
                if (!skipDefaults || offer._ImagesList != null)
                {
                    var images = offer._ImagesList;
                    // Without this reset, the getter would return the cached plain List and the
                    // images would never reach storage.
                    offer._ImagesList = null;
                    if (!skipDefaults)
                        offer.ImagesList.Clear();
                    // A null local only happens when skipDefaults is false; the stored list is
                    // then left cleared and empty.
                    if (images != null)
                    {
                        foreach (var image in images)
                        {
                            // Adding each image to the Realm before linking it makes it managed,
                            // using the same update flag as the offer.
                            offer.Realm.Add(image, update);
                            offer.ImagesList.Add(image);
                        }
                    }
                }
                offer.LastComment = offer._LastComment;
                offer.LastModified = offer._LastModified;
                if (!skipDefaults || offer._Text != null)
                    offer.Text = offer._Text;
                if (!skipDefaults || offer._OrganizationId != null)
                    offer.OrganizationId = offer._OrganizationId;
                offer.Liked = offer._Liked;
                offer.LikeCount = offer._LikeCount;
                offer.CommentsAllowed = offer._CommentsAllowed;
                // Attachments use the same hand-off as images. Each attachment is added to the
                // Realm with the update flag before it is linked, and without skipDefaults the
                // stored list is cleared first.
                if (!skipDefaults || offer._AttachmentsList != null)
                {
                    var attachments = offer._AttachmentsList;
                    offer._AttachmentsList = null;
                    if (!skipDefaults)
                        offer.AttachmentsList.Clear();
                    if (attachments != null)
                    {
                        foreach (var attachment in attachments)
                        {
                            offer.Realm.Add(attachment, update);
                            offer.AttachmentsList.Add(attachment);
                        }
                    }
                }
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                // Always reports success and returns Id as it stands, even when Id is null.
                value = ((ClientOffer)instance).Id;
                return true;
            }

            /// <summary>
            /// Preserve keeps this public parameterless constructor from being removed by the
            /// linker.
            /// </summary>
            [Preserve]
            public RealmHelper()
            {
            }
        }
    }
}
