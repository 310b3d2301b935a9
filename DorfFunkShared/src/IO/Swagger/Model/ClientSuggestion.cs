using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Services.Documents.Model;
using Newtonsoft.Json;
using Realms;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace IO.Swagger.Model
{
    /// <summary>
    /// 
    /// </summary>
    [DataContract]
    [Preserve(AllMembers = true)]
    public class ClientSuggestion : RealmObject, IEquatable<ClientSuggestion>, IValidatableObject
    {
        /// <summary>
        /// These fields hold the values only while the object is unmanaged. Once it is managed, the
        /// getters read the database and these fields are no longer consulted. _ImagesList and
        /// _AttachmentsList are the exception: they cache the list handed out, and switch to the
        /// database list once the object is managed.
        /// </summary>
        private string _FilterStatus;
        private string _SuggestionStatus;
        private long? _CommentCount;
        private string _GeoAreaId;
        private long? _Created;
        private GPSLocation _CreatedLocation;
        private ClientPersonReference _Creator;
        private Address _CustomAddress;
        private GPSLocation _CustomLocation;
        private string _GroupId;
        private bool _HiddenForOtherHomeAreas;
        private string _Id;
        private IList<MediaItem> _ImagesList;
        private long? _LastComment;
        private long? _LastModified;
        private ClientSuggestionCategory _SuggestionCategory;
        private string _Text;
        private string _OrganizationId;
        private bool? _Liked;
        private long? _LikeCount;
        private bool? _CommentsAllowed;
        private IList<ClientDocumentItem> _AttachmentsList;

        #region Realm specific persistent properties

        /// <summary>
        /// 
        /// </summary>
        /// <value></value>
        [DataMember(Name = "filterStatus", EmitDefaultValue = false)]
        [Preserve]
        public string FilterStatus
        {
            get
            {
                // Every persisted property follows this split. A managed object reads and writes
                // its database row, and Realm requires those writes to happen inside a write
                // transaction. An unmanaged object uses the private field.
                if (IsManaged)
                {
                    // nameof ties the stored field to the property name, so renaming the property
                    // also renames what Realm reads and writes.
                    return GetStringValue(nameof(FilterStatus));
                }
                else
                {
                    return _FilterStatus;
                }
            }
            set
            {
                if (IsManaged)
                {
                    SetStringValue(nameof(FilterStatus), value);
                }
                else
                {
                    _FilterStatus = value;
                    // Raised by hand only on the unmanaged path, so bindings see changes before
                    // the object is stored. Managed changes are reported through Realm's own
                    // notifications.
                    RaisePropertyChanged(nameof(FilterStatus));
                }
            }
        }

        /// <summary>
        /// /// 
        /// </summary>
        /// <value></value>
        [Ignored]
        public ClientPost.FilterStatusEnum? FilterStatusEnumValue
        {
            get
            {
                // A null FilterStatus yields null without any conversion, and null is also passed
                // as the fallback.
                return FilterStatus?.ToNullableEnum<ClientPost.FilterStatusEnum>(null);
            }
            set
            {
                // Assigning null clears FilterStatus; any other value is stored as the enum member
                // name.
                FilterStatus = value?.ToString();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <value></value>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum SuggestionStatusEnum
        {
            /// Enum OPEN for value: OPEN
            [EnumMember(Value = "OPEN")]
            OPEN = 1,

            /// Enum INPROGRESS for value: IN_PROGRESS
            [EnumMember(Value = "IN_PROGRESS")]
            IN_PROGRESS = 2,

            /// Enum ONHOLD for value: ON_HOLD
            [EnumMember(Value = "ON_HOLD")]
            ON_HOLD = 3,

            /// Enum DONE for value: DONE
            [EnumMember(Value = "DONE")]
            DONE = 4
        }

        /// <summary>
        /// /// The current status of the suggestion
        /// </summary>
        /// <value></value>
        public SuggestionStatusEnum SuggestionStatusEnumValue
        {
            get
            {
                // OPEN is handed to ToEnum as the fallback value for this conversion.
                return SuggestionStatus.ToEnum(SuggestionStatusEnum.OPEN);
            }
            set
            {
                // The stored string is the enum member name. IN_PROGRESS.ToString() gives
                // "IN_PROGRESS", the same text as its EnumMember value, so the string in the
                // database and the one in JSON agree. A member renamed without keeping that match
                // changes what is stored and sent.
                SuggestionStatus = value.ToString();
            }
        }

        /// <summary>
        /// The current status of the suggestion
        /// </summary>
        /// <value>The current status of the suggestion</value>
        [DataMember(Name = "suggestionStatus", EmitDefaultValue = false)]
        [Preserve]
        public string SuggestionStatus
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue(nameof(SuggestionStatus));
                }
                else
                {
                    return _SuggestionStatus;
                }
            }
            set
            {
                if (IsManaged)
                {
                    SetStringValue(nameof(SuggestionStatus), value);
                }
                else
                {
                    _SuggestionStatus = value;
                    RaisePropertyChanged(nameof(SuggestionStatus));
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientSuggestion" /> class.
        /// </summary>
        /// <param name="CommentCount">The number of post comments (used for statistics). (default to 0).</param>
        /// <param name="Created">The time when the post was created (ISO 8601 UTC timestamp in millisecond resolution) (required).</param>
        /// <param name="CreatedLocation">The position where the post was created.</param>
        /// <param name="Creator">The person who created the post&#x27;s text and images.</param>
        /// <param name="CustomAddress">An address that was entered manually when creating the post. Only used if CustomLocation is set..</param>
        /// <param name="CustomLocation">Custom GPS position for a client post. (A client post may belong to a certain area, but the location where it was created might be elsewhere).</param>
        /// <param name="Id">The id of this post. (required).</param>
        /// <param name="Images">An optional list of images.</param>
        /// <param name="LastComment">The latest comment timestamp (ISO 8601 UTC timestamp in millisecond resolution) or null if there is no comment.</param>
        /// <param name="LastModified">The time when the post was last modified (ISO 8601 UTC timestamp in millisecond resolution) or null if the post has never been modified.</param>
        /// <param name="Text">The post&#x27;s text.</param>
        public ClientSuggestion(long? CommentCount = default(long?), long? Created = default(long?), GPSLocation CreatedLocation = default(GPSLocation), ClientPersonReference Creator = default(ClientPersonReference), Address CustomAddress = default(Address), GPSLocation CustomLocation = default(GPSLocation), string Id = default(string), List<MediaItem> Images = default(List<MediaItem>), long? LastComment = default(long?), long? LastModified = default(long?), string Text = default(string))
        {
            // The this. prefix is needed because every parameter has the same name as its
            // property; without it each parameter would be assigned to itself. Each assignment
            // goes through the property setter, which on a new, unmanaged instance writes the
            // private field and raises PropertyChanged. GeoAreaId, GroupId, status, category,
            // organization, like and comment flags and attachments are not set here and keep their
            // defaults.
            this.CommentCount = CommentCount;
            this.Created = Created;
            this.CreatedLocation = CreatedLocation;
            this.Creator = Creator;
            this.CustomAddress = CustomAddress;
            this.CustomLocation = CustomLocation;
            this.Id = Id;
            // The images go into the Realm-ignored Images property, not into ImagesList.
            // PrepareForRealm has to run before they become part of the stored object.
            this.Images = Images;
            this.LastComment = LastComment;
            this.LastModified = LastModified;
            this.Text = Text;
        }
        #endregion

        /// <exclude />
        /// <exclude />
        [Preserve]
        public ClientSuggestion() : base() { }

        /// <summary>
        /// The number of post comments (used for statistics).
        /// </summary>
        /// <value>The number of post comments (used for statistics).</value>
        [DataMember(Name = "commentCount", EmitDefaultValue = false)]
        [Preserve]
        // Realm Property: RealmInteger is broken with their serialization
        public long? CommentCount
        {
            get
            {
                if (IsManaged)
                {
                    // Read as a nullable integer, so a missing count stays null and is not turned
                    // into 0.
                    return GetNullableRealmIntegerValue<long>(nameof(CommentCount));
                }
                else
                {
                    return _CommentCount;
                }
            }
            set
            {
                if (IsManaged)
                {
                    SetNullableRealmIntegerValue<long>(nameof(CommentCount), value);
                }
                else
                {
                    _CommentCount = value;
                    RaisePropertyChanged(nameof(CommentCount));
                }
            }
        }

        /// <summary>
        /// Gets or Sets GeoAreaId
        /// </summary>
        [DataMember(Name = "geoAreaId", EmitDefaultValue = false)]
        [Preserve]
        public string GeoAreaId
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue(nameof(GeoAreaId));
                }
                else
                {
                    return _GeoAreaId;
                }
            }
            set
            {
                if (IsManaged)
                {
                    SetStringValue(nameof(GeoAreaId), value);
                }
                else
                {
                    _GeoAreaId = value;
                    RaisePropertyChanged(nameof(GeoAreaId));
                }
            }
        }

        /// <summary>
        /// The time when the post was created (ISO 8601 UTC timestamp in millisecond resolution)
        /// </summary>
        /// <value>The time when the post was created (ISO 8601 UTC timestamp in millisecond resolution)</value>
        [DataMember(Name = "created", EmitDefaultValue = false)]
        [Preserve]
        // Realm Property: RealmInteger is broken with their serialization
        public long? Created
        {
            get
            {
                if (IsManaged)
                {
                    return GetNullableRealmIntegerValue<long>(nameof(Created));
                }
                else
                {
                    return _Created;
                }
            }
            set
            {
                if (IsManaged)
                {
                    SetNullableRealmIntegerValue<long>(nameof(Created), value);
                }
                else
                {
                    _Created = value;
                    RaisePropertyChanged(nameof(Created));
                }
            }
        }

        /// <summary>
        /// The position where the post was created
        /// </summary>
        /// <value>The position where the post was created</value>
        [DataMember(Name = "createdLocation", EmitDefaultValue = false)]
        [Preserve]
        public GPSLocation CreatedLocation
        {
            get
            {
                if (IsManaged)
                {
                    return GetObjectValue<GPSLocation>(nameof(CreatedLocation));
                }
                else
                {
                    return _CreatedLocation;
                }
            }
            set
            {
                if (IsManaged)
                {
                    SetObjectValue<GPSLocation>(nameof(CreatedLocation), value);
                }
                else
                {
                    _CreatedLocation = value;
                    RaisePropertyChanged(nameof(CreatedLocation));
                }
            }
        }

        /// <summary>
        /// Gets or Sets Creator
        /// </summary>
        [DataMember(Name = "creator", EmitDefaultValue = false)]
        [Preserve]
        public ClientPersonReference Creator
        {
            get
            {
                if (IsManaged)
                {
                    return GetObjectValue<ClientPersonReference>(nameof(Creator));
                }
                else
                {
                    return _Creator;
                }
            }
            set
            {
                if (IsManaged)
                {
                    SetObjectValue<ClientPersonReference>(nameof(Creator), value);
                }
                else
                {
                    _Creator = value;
                    RaisePropertyChanged(nameof(Creator));
                }
            }
        }

        /// <summary>
        /// An address that was entered manually when creating the post. Only used if CustomLocation is set.
        /// </summary>
        /// <value>An address that was entered manually when creating the post. Only used if CustomLocation is set.</value>
        [DataMember(Name = "customAddress", EmitDefaultValue = false)]
        [Preserve]
        public Address CustomAddress
        {
            get
            {
                if (IsManaged)
                {
                    return GetObjectValue<Address>(nameof(CustomAddress));
                }
                else
                {
                    return _CustomAddress;
                }
            }
            set
            {
                if (IsManaged)
                {
                    SetObjectValue<Address>(nameof(CustomAddress), value);
                }
                else
                {
                    _CustomAddress = value;
                    RaisePropertyChanged(nameof(CustomAddress));
                }
            }
        }

        /// <summary>
        /// Custom GPS position for a client post. (A client post may belong to a certain area, but the location where it was created might be elsewhere)
        /// </summary>
        /// <value>Custom GPS position for a client post. (A client post may belong to a certain area, but the location where it was created might be elsewhere)</value>
        [DataMember(Name = "customLocation", EmitDefaultValue = false)]
        [Preserve]
        public GPSLocation CustomLocation
        {
            get
            {
                if (IsManaged)
                {
                    return GetObjectValue<GPSLocation>(nameof(CustomLocation));
                }
                else
                {
                    return _CustomLocation;
                }
            }
            set
            {
                if (IsManaged)
                {
                    SetObjectValue<GPSLocation>(nameof(CustomLocation), value);
                }
                else
                {
                    _CustomLocation = value;
                    RaisePropertyChanged(nameof(CustomLocation));
                }
            }
        }

        /// <summary>
        /// Gets or Sets GroupId
        /// </summary>
        [DataMember(Name = "groupId", EmitDefaultValue = false)]
        [Preserve]
        public string GroupId
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue(nameof(GroupId));
                }
                else
                {
                    return _GroupId;
                }
            }
            set
            {
                if (IsManaged)
                {
                    SetStringValue(nameof(GroupId), value);
                }
                else
                {
                    _GroupId = value;
                    RaisePropertyChanged(nameof(GroupId));
                }
            }
        }

        /// <summary>
        /// Flag indicating if this post should be hidden for people whose main address is in another area than the post's area. Default comes from post category.
        /// </summary>
        /// <value>Flag indicating if this post should be hidden for people whose main address is in another area than the post's area. Default comes from post category.</value>
        [DataMember(Name = "hiddenForOtherHomeAreas", EmitDefaultValue = false)]
        [Preserve]
        public bool HiddenForOtherHomeAreas
        {
            get
            {
                if (IsManaged)
                {
                    // Not nullable. A value absent from JSON leaves it false, and false is never
                    // written back out because of EmitDefaultValue = false.
                    return GetBooleanValue(nameof(HiddenForOtherHomeAreas));
                }
                else
                {
                    return _HiddenForOtherHomeAreas;
                }
            }
            set
            {
                if (IsManaged)
                {
                    SetBooleanValue(nameof(HiddenForOtherHomeAreas), value);
                }
                else
                {
                    _HiddenForOtherHomeAreas = value;
                    RaisePropertyChanged(nameof(HiddenForOtherHomeAreas));
                }
            }
        }

        /// <summary>
        /// The id of this post.
        /// </summary>
        /// <value>The id of this post.</value>
        [PrimaryKey]
        [DataMember(Name = "id", EmitDefaultValue = false)]
        [Preserve]
        public string Id
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue(nameof(Id));
                }
                else
                {
                    return _Id;
                }
            }
            set
            {
                if (IsManaged)
                {
                    // Id is the primary key, so the managed path goes through the unique setter
                    // instead of the plain string setter used by the other properties.
                    SetStringValueUnique(nameof(Id), value);
                }
                else
                {
                    _Id = value;
                    RaisePropertyChanged(nameof(Id));
                }
            }
        }

        // This property is just used to initialize the images list
        /// <summary>
        /// An optional list of images.
        /// </summary>
        /// <value>An optional list of images.</value>
        [Ignored]
        [DataMember(Name = "images", EmitDefaultValue = false)]
        protected List<MediaItem> Images { get; set; }

        /// <exclude />
        public void PrepareForRealm()
        {
            // Images is ignored by Realm, so items deserialized into it are kept only after this
            // copy into ImagesList. Each item is prepared before it is added to the list. A null
            // Images adds nothing. Nothing clears ImagesList first, so every further call appends
            // the same items again.
            Images?.ForEach(i => {
                i.PrepareForRealm();
                ImagesList.Add(i);
            });

            // Attachments
            PrepareAttachmentsForRealm();
        }

        /// <summary>
        /// An optional list of images.
        /// </summary>
        /// <value>An optional list of images.</value>
        [Preserve]
        public IList<MediaItem> ImagesList
        {
            get
            {
                // The list is cached in _ImagesList: the database list if the object is managed,
                // otherwise a plain in-memory list that is replaced by the database list once the
                // object becomes managed.
                if (_ImagesList == null || (IsManaged && _ImagesList is List<MediaItem>))
                {
                    if (IsManaged)
                    {
                        // Returns the list bound to the database. Adding to it changes the stored
                        // object and needs a write transaction.
                        _ImagesList = GetListValue<MediaItem>(nameof(ImagesList));
                    }
                    else
                    {
                        _ImagesList = new List<MediaItem>();
                    }
                }
                return _ImagesList;
            }
        }

        /// <summary>
        /// The latest comment timestamp (ISO 8601 UTC timestamp in millisecond resolution) or null if there is no comment.
        /// </summary>
        /// <value>The latest comment timestamp (ISO 8601 UTC timestamp in millisecond resolution) or null if there is no comment.</value>
        [DataMember(Name = "lastComment", EmitDefaultValue = false)]
        [Preserve]
        // Realm Property: RealmInteger is broken with their serialization
        public long? LastComment
        {
            get
            {
                if (IsManaged)
                {
                    return GetNullableRealmIntegerValue<long>(nameof(LastComment));
                }
                else
                {
                    return _LastComment;
                }
            }
            set
            {
                if (IsManaged)
                {
                    SetNullableRealmIntegerValue<long>(nameof(LastComment), value);
                }
                else
                {
                    _LastComment = value;
                    RaisePropertyChanged(nameof(LastComment));
                }
            }
        }

        /// <summary>
        /// The time when the post was last modified (ISO 8601 UTC timestamp in millisecond resolution) or null if the post has never been modified.
        /// </summary>
        /// <value>The time when the post was last modified (ISO 8601 UTC timestamp in millisecond resolution) or null if the post has never been modified.</value>
        [DataMember(Name = "lastModified", EmitDefaultValue = false)]
        [Preserve]
        // Realm Property: RealmInteger is broken with their serialization
        public long? LastModified
        {
            get
            {
                if (IsManaged)
                {
                    return GetNullableRealmIntegerValue<long>(nameof(LastModified));
                }
                else
                {
                    return _LastModified;
                }
            }
            set
            {
                if (IsManaged)
                {
                    SetNullableRealmIntegerValue<long>(nameof(LastModified), value);
                }
                else
                {
                    _LastModified = value;
                    RaisePropertyChanged(nameof(LastModified));
                }
            }
        }

        /// <summary>
        /// Gets or Sets SuggestionCategory
        /// </summary>
        [DataMember(Name = "suggestionCategory", EmitDefaultValue = false)]
        [Preserve]
        public ClientSuggestionCategory SuggestionCategory
        {
            get
            {
                if (IsManaged)
                {
                    return GetObjectValue<ClientSuggestionCategory>(nameof(SuggestionCategory));
                }
                else
                {
                    return _SuggestionCategory;
                }
            }
            set
            {
                if (IsManaged)
                {
                    SetObjectValue<ClientSuggestionCategory>(nameof(SuggestionCategory), value);
                }
                else
                {
                    _SuggestionCategory = value;
                    RaisePropertyChanged(nameof(SuggestionCategory));
                }
            }
        }

        /// <summary>
        /// The post's text.
        /// </summary>
        /// <value>The post&#x27;s text.</value>
        [DataMember(Name = "text", EmitDefaultValue = false)]
        [Preserve]
        public string Text
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue(nameof(Text));
                }
                else
                {
                    return _Text;
                }
            }
            set
            {
                if (IsManaged)
                {
                    SetStringValue(nameof(Text), value);
                }
                else
                {
                    _Text = value;
                    RaisePropertyChanged(nameof(Text));
                }
            }
        }

        /// <summary>
        /// Gets or Sets OrganizationId
        /// </summary>
        [DataMember(Name = "organizationId", EmitDefaultValue = false)]
        [Preserve]
        public string OrganizationId
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue(nameof(OrganizationId));
                }
                else
                {
                    return _OrganizationId;
                }
            }
            set
            {
                if (IsManaged)
                {
                    SetStringValue(nameof(OrganizationId), value);
                }
                else
                {
                    _OrganizationId = value;
                    RaisePropertyChanged(nameof(OrganizationId));
                }
            }
        }

        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Null values append nothing after their label. Images is a List, so it prints as the
            // list's type name rather than its items. FilterStatus, GeoAreaId, GroupId, category,
            // likes and attachments are not printed.
            var sb = new StringBuilder();
            sb.Append("class ClientSuggestion {\n");
            sb.Append("  CommentCount: ").Append(CommentCount).Append("\n");
            sb.Append("  Created: ").Append(Created).Append("\n");
            sb.Append("  CreatedLocation: ").Append(CreatedLocation).Append("\n");
            sb.Append("  Creator: ").Append(Creator).Append("\n");
            sb.Append("  CustomAddress: ").Append(CustomAddress).Append("\n");
            sb.Append("  CustomLocation: ").Append(CustomLocation).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Images: ").Append(Images).Append("\n");
            sb.Append("  LastComment: ").Append(LastComment).Append("\n");
            sb.Append("  LastModified: ").Append(LastModified).Append("\n");
            sb.Append("  SuggestionStatus: ").Append(SuggestionStatus).Append("\n");
            sb.Append("  Text: ").Append(Text).Append("\n");
            sb.Append("  OrganizationId: ").Append(OrganizationId).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Get the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Newtonsoft honours the DataContract here, so only DataMember properties are written.
            // EmitDefaultValue = false drops nulls and, for HiddenForOtherHomeAreas, a false
            // value. A CommentCount of 0 is still written, because the default of long? is null,
            // not 0. ImagesList and AttachmentsList carry no DataMember, so images and attachments
            // appear in JSON only through Images and Attachments.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return Equals(input as ClientSuggestion);
        }

        /// <summary>
        /// Returns true if ClientSuggestion instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientSuggestion to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientSuggestion input)
        {
            // Also reached from Equals(object) when the argument is not a ClientSuggestion,
            // because the as cast then yields null.
            if (input == null)
                return false;

            // Only twelve fields take part. GeoAreaId, GroupId, HiddenForOtherHomeAreas,
            // SuggestionCategory, OrganizationId, FilterStatus, Liked, LikeCount, CommentsAllowed
            // and both persisted lists are not compared, so two suggestions that differ only there
            // are equal. Images is compared item by item with SequenceEqual. Null on one side and
            // a list on the other counts as different, while two empty lists count as equal.
            return
                (
                    CommentCount == input.CommentCount ||
                    (CommentCount != null &&
                    CommentCount.Equals(input.CommentCount))
                ) &&
                (
                    Created == input.Created ||
                    (Created != null &&
                    Created.Equals(input.Created))
                ) &&
                (
                    CreatedLocation == input.CreatedLocation ||
                    (CreatedLocation != null &&
                    CreatedLocation.Equals(input.CreatedLocation))
                ) &&
                (
                    Creator == input.Creator ||
                    (Creator != null &&
                    Creator.Equals(input.Creator))
                ) &&
                (
                    CustomAddress == input.CustomAddress ||
                    (CustomAddress != null &&
                    CustomAddress.Equals(input.CustomAddress))
                ) &&
                (
                    CustomLocation == input.CustomLocation ||
                    (CustomLocation != null &&
                    CustomLocation.Equals(input.CustomLocation))
                ) &&
                (
                    Id == input.Id ||
                    (Id != null &&
                    Id.Equals(input.Id))
                ) &&
                (
                    Images == input.Images ||
                    (Images != null &&
                    input.Images != null &&
                    Images.SequenceEqual(input.Images))
                ) &&
                (
                    LastComment == input.LastComment ||
                    (LastComment != null &&
                    LastComment.Equals(input.LastComment))
                ) &&
                (
                    LastModified == input.LastModified ||
                    (LastModified != null &&
                    LastModified.Equals(input.LastModified))
                ) &&
                (
                    SuggestionStatus == input.SuggestionStatus ||
                    (SuggestionStatus != null &&
                    SuggestionStatus.Equals(input.SuggestionStatus))
                ) &&
                (
                    Text == input.Text ||
                    (Text != null &&
                    Text.Equals(input.Text))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-add wrap around the int range instead of throwing
            // OverflowException when the project compiles with overflow checking on.
            unchecked // Overflow is fine, just wrap
            {
                // Starts at 41 and folds in each non-null field as hash * 59 + fieldHash. With
                // only Id set, the result is 41 * 59 + Id.GetHashCode(), that is 2419 plus the
                // string hash. Null fields are skipped rather than folded in as zero. The same
                // twelve fields as in Equals are used.
                int hashCode = 41;
                if (CommentCount != null)
                    hashCode = hashCode * 59 + CommentCount.GetHashCode();

                if (Created != null)
                    hashCode = hashCode * 59 + Created.GetHashCode();

                if (CreatedLocation != null)
                    hashCode = hashCode * 59 + CreatedLocation.GetHashCode();

                if (Creator != null)
                    hashCode = hashCode * 59 + Creator.GetHashCode();

                if (CustomAddress != null)
                    hashCode = hashCode * 59 + CustomAddress.GetHashCode();

                if (CustomLocation != null)
                    hashCode = hashCode * 59 + CustomLocation.GetHashCode();

                if (Id != null)
                    hashCode = hashCode * 59 + Id.GetHashCode();

                if (Images != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(Images);

                if (LastComment != null)
                    hashCode = hashCode * 59 + LastComment.GetHashCode();

                if (LastModified != null)
                    hashCode = hashCode * 59 + LastModified.GetHashCode();

                if (SuggestionStatus != null)
                    hashCode = hashCode * 59 + SuggestionStatus.GetHashCode();

                if (Text != null)
                    hashCode = hashCode * 59 + Text.GetHashCode();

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
            // No property is checked, so every instance passes validation.
            yield break;
        }

        #region Realm specific persistent properties

        /// <summary>
        /// Flag indicating if the user has clicked the like button on this post.
        /// </summary>
        /// <value>Flag indicating if the user has clicked the like button on this post.</value>
        [DataMember(Name = "liked", EmitDefaultValue = false)]
        [Preserve]
        public bool? Liked
        {
            get
            {
                if (IsManaged)
                {
                    // Nullable, so "not known" stays null and is kept apart from an explicit
                    // false. A null value is left out of JSON.
                    return GetNullableBooleanValue(nameof(Liked));
                }
                else
                {
                    return _Liked;
                }
            }
            set
            {
                if (IsManaged)
                {
                    SetNullableBooleanValue(nameof(Liked), value);
                }
                else
                {
                    _Liked = value;
                    RaisePropertyChanged(nameof(Liked));
                }
            }
        }

        /// <summary>
        /// Number of users that clicked the like button on this post.
        /// </summary>
        /// <value>Number of users that clicked the like button on this post.</value>
        [DataMember(Name = "likeCount", EmitDefaultValue = false)]
        [Preserve]
        // Realm Property: RealmInteger is broken with their serialization
        public long? LikeCount
        {
            get
            {
                if (IsManaged)
                {
                    return GetNullableRealmIntegerValue<long>(nameof(LikeCount));
                }
                else
                {
                    return _LikeCount;
                }
            }
            set
            {
                if (IsManaged)
                {
                    SetNullableRealmIntegerValue<long>(nameof(LikeCount), value);
                }
                else
                {
                    _LikeCount = value;
                    RaisePropertyChanged(nameof(LikeCount));
                }
            }
        }

        /// <summary>
        /// Flag indicating if comments are still allowed for this post.
        /// </summary>
        /// <value>Flag indicating if comments are still allowed for this post.</value>
        [DataMember(Name = "commentsAllowed", EmitDefaultValue = false)]
        [Preserve]
        public bool? CommentsAllowed
        {
            get
            {
                if (IsManaged)
                {
                    // Nullable like Liked: null is kept apart from false and is omitted when
                    // serialized.
                    return GetNullableBooleanValue(nameof(CommentsAllowed));
                }
                else
                {
                    return _CommentsAllowed;
                }
            }
            set
            {
                if (IsManaged)
                {
                    SetNullableBooleanValue(nameof(CommentsAllowed), value);
                }
                else
                {
                    _CommentsAllowed = value;
                    RaisePropertyChanged(nameof(CommentsAllowed));
                }
            }
        }

        /// <summary>
        /// An optional list of files that are associated with that post.
        /// </summary>
        /// <value>IAn optional list of files that are associated with that post.</value>
        [Ignored]
        [DataMember(Name = "attachments", EmitDefaultValue = false)]
        public List<ClientDocumentItem> Attachments { get; set; }

        /// <summary>
        /// An optional list of files that are associated with that post.   
        /// </summary>
        /// <value></value>
        [Preserve]
        public IList<ClientDocumentItem> AttachmentsList
        {
            get
            {
                // Same caching as ImagesList. A plain list handed out before the object was
                // managed is replaced by the database list afterwards.
                if (_AttachmentsList == null || (IsManaged && _AttachmentsList is List<ClientDocumentItem>))
                {
                    if (IsManaged)
                    {
                        _AttachmentsList = GetListValue<ClientDocumentItem>(nameof(AttachmentsList));
                    }
                    else
                    {
                        _AttachmentsList = new List<ClientDocumentItem>();
                    }
                }
                return _AttachmentsList;
            }
        }

        /// <exclude />
        public void PrepareAttachmentsForRealm()
        {
            // Attachments is ignored by Realm, so this copies its items into the persisted
            // AttachmentsList. A null Attachments adds nothing, and repeated calls append the same
            // items again. Unlike images, the items get no preparation step of their own.
            Attachments?.ForEach(AttachmentsList.Add);
        }
        #endregion
    }
}
