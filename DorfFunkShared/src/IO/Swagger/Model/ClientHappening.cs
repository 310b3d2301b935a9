/*
 * Defines a happening record that is both serialized as JSON and stored in a Realm. Each property
 * works in two modes. While the object is unmanaged, its value lives in a private backing field
 * and setters raise PropertyChanged. Once IsManaged is true, getters and setters go to the Realm
 * accessors named by the property. The JSON collections Images and Attachments reach storage only
 * after PrepareForRealm copies them into ImagesList and AttachmentsList before the object is
 * added. The nested RealmHelper then moves the backing fields into the Realm, adds linked objects
 * first, and reports Id as the primary key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Realms;
using Realms.Weaving;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Services.Documents.Model;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Woven names the nested RealmHelper as the helper that creates instances and transfers
    /// unmanaged state into the Realm. Preserve(true, false) keeps all members of the type.
    /// </summary>
    [DataContract]
    [Preserve(true, false)]
    [Woven(typeof(RealmHelper))]
    public class ClientHappening : RealmObject, IEquatable<ClientHappening>, IValidatableObject
    {
        /// <summary>
        /// These fields hold property values only while the object is unmanaged. After it is added,
        /// the properties read and write the Realm instead, and CopyToRealm reads these fields to
        /// transfer their contents. The fields themselves are not cleared afterwards, except the
        /// two list caches.
        /// </summary>
        private string _backingFilterStatus;
        private bool? _backingAllDayEvent;
        private string _backingAuthorName;
        private string _backingCategories;
        private long? _backingCommentCount;
        private string _backingGeoAreaId;
        private long? _backingCreated;
        private GPSLocation _backingCreatedLocation;
        private long? _backingEndTime;
        private string _backingExternalId;
        private string _backingGroupId;
        private string _backingId;
        /// <summary>
        /// Cache for ImagesList. It holds a plain List while the object is unmanaged, or the
        /// Realm-backed list once fetched on a managed object. Null means the list has not been
        /// created yet.
        /// </summary>
        private IList<MediaItem> _backingImagesList;
        private long? _backingLastComment;
        private long? _backingLastModified;
        private string _backingOrganizer;
        private string _backingSiteName;
        private MediaItem _backingSitePicture;
        private long? _backingStartTime;
        private string _backingText;
        private string _backingUrl;
        private string _backingVenue;
        private Address _backingVenueAddress;
        private string _backingOrganizationId;
        private bool? _backingLiked;
        private long? _backingLikeCount;
        private long? _backingParticipantCount;
        private bool? _backingParticipated;
        private bool? _backingCommentsAllowed;
        /// <summary>
        /// Cache for AttachmentsList, with the same life cycle as the images cache above.
        /// </summary>
        private IList<ClientDocumentItem> _backingAttachmentsList;
        private ClientPersonReference _backingCreator;
        private Address _backingCustomAddress;
        /// <summary>
        /// This is a plain bool, unlike the nullable fields. Its default false is therefore treated
        /// as an unset value, which CopyToRealm skips when skipDefaults is true.
        /// </summary>
        private bool _backingHiddenForOtherHomeAreas;

        /// <summary>
        /// Gets or Sets FilterStatus
        /// All: All advertisements of current home
        ///Permanent: All giveaway advertisements of current home
        ///Temporary: All request advertisements of current home
        ///FromMyGeoLocations: All giveaway advertisements of people from the same town as current home
        ///WithFilterValues: All advertisements with current set filter values e.g. typeFilter, date etc.
        ///Unresolved: All unresolved advertisement (after report or monitoring)
        ///Geocaching: Only matching advertisements of a Geocachig user; giveaways in same zip code as request otherwise only requests
        ///WithOfferCount: Number of offers made for the advertisement
        ///Matches: Matching advertisements for geocache user
        ///MatchesLimited: CURRENTLY NOT WORKING!; Matches not yet deleted, limited to 3 per advertisement
        ///Mine: All advertisement for which current person is creator
        ///Upcoming: All advertisements with event date today or later; Status = Event only
        ///TimeframePlus: All advertisements with timeframe date today or later; Status not Event only
        ///CappedByHomeArea: All advertisements with timeframe date today or later; Status not Event only; no type, category etc. filter but with home area of current person
        ///CappedByHomeAreaAndText: All advertisements with timeframe date today or later; Status not Event only; no type, category etc. filter but with home area of current person and text filter (but without filtering for Offer/Request/Giveaway)
        ///Assigned: CURRENTLY NOT WORKING!; All advertisements assigned to offers from logged in person
        /// </summary>
        [DataMember(Name="filterStatus", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public string FilterStatus
        {
            get
            {
                // Every persisted scalar property below follows this shape. The managed branch
                // reads the Realm property named by the string, which matches the C# property
                // name. The unmanaged branch returns the backing field.
                if (IsManaged)
                {
                    return GetStringValue("FilterStatus");
                }
                else
                {
                    return _backingFilterStatus;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingFilterStatus = value;
                    // PropertyChanged is raised here only in the unmanaged case. The managed
                    // branch below raises nothing itself.
                    RaisePropertyChanged("FilterStatus");
                }
                else
                {
                    // Writes through the Realm accessor. Realm rejects such writes on a managed
                    // object outside a write transaction, so callers must open one first.
                    SetStringValue("FilterStatus", value);

                }
            }
        }
        
        /// <summary>
        /// Neither persisted ([Ignored]) nor serialized (it has no DataMember). It is a typed view
        /// over the FilterStatus string.
        /// </summary>
        [Ignored]
        public ClientPost.FilterStatusEnum? FilterStatusEnumValue
        {
            // Parses the stored name into ClientPost.FilterStatusEnum through ToNullableEnum. A
            // null FilterStatus short-circuits to null without calling it.
            get => FilterStatus?.ToNullableEnum<ClientPost.FilterStatusEnum>();
            // Stores the enum member name, so Upcoming becomes "Upcoming", and null clears
            // FilterStatus. Because the write goes through the FilterStatus setter, the
            // managed/unmanaged split applies to it as well.
            set => FilterStatus = value?.ToString();
        }

        /// <summary>
        /// Gets or Sets AllDayEvent
        /// </summary>
        [DataMember(Name="allDayEvent", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public bool? AllDayEvent
        {
            get
            {
                if (IsManaged)
                {
                    // Nullable bools use the nullable accessor, so null can be stored and read
                    // back as distinct from false.
                    return GetNullableBooleanValue("AllDayEvent");
                }
                else
                {
                    return _backingAllDayEvent;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingAllDayEvent = value;
                    RaisePropertyChanged("AllDayEvent");
                }
                else
                {
                    SetNullableBooleanValue("AllDayEvent", value);

                }
            }
        }

        /// <summary>
        /// Gets or Sets AuthorName
        /// </summary>
        [DataMember(Name="authorName", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public string AuthorName
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("AuthorName");
                }
                else
                {
                    return _backingAuthorName;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingAuthorName = value;
                    RaisePropertyChanged("AuthorName");
                }
                else
                {
                    SetStringValue("AuthorName", value);

                }
            }
        }

        /// <summary>
        /// Gets or Sets Categories
        /// </summary>
        [DataMember(Name="categories", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public string Categories
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("Categories");
                }
                else
                {
                    return _backingCategories;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingCategories = value;
                    RaisePropertyChanged("Categories");
                }
                else
                {
                    SetStringValue("Categories", value);

                }
            }
        }

        /// <summary>
        /// Gets or Sets CommentCount
        /// </summary>
        [DataMember(Name="commentCount", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public long? CommentCount
        {
            get
            {
                if (IsManaged)
                {
                    // Counters and timestamps are stored as RealmInteger<long>. The value is
                    // unwrapped to long? so callers see plain numbers, and null is kept as null.
                    var val = GetNullableRealmIntegerValue<long>("CommentCount");
                    return val is null ? (long?) null : val.Value;
                }
                else
                {
                    return _backingCommentCount;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingCommentCount = value;
                    RaisePropertyChanged("CommentCount");
                }
                else
                {
                    // Wraps the number back into RealmInteger<long>: 5 becomes RealmInteger 5, and
                    // null stays null, so the column can hold both.
                    SetNullableRealmIntegerValue<long>("CommentCount", value is null ? (long?) null : new RealmInteger<long>(value.Value));

                }
            }
        }

        /// <summary>
        /// ID of geo area of the author
        /// </summary>
        /// <value>ID of geo area of the author</value>
        [DataMember(Name="geoAreaId", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public string GeoAreaId
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("GeoAreaId");
                }
                else
                {
                    return _backingGeoAreaId;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingGeoAreaId = value;
                    RaisePropertyChanged("GeoAreaId");
                }
                else
                {
                    SetStringValue("GeoAreaId", value);

                }
            }
        }

        /// <summary>
        /// Created time in ms since 1970
        /// </summary>
        /// <value>Created time in ms since 1970</value>
        [DataMember(Name="created", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public long? Created
        {
            get
            {
                if (IsManaged)
                {
                    var val = GetNullableRealmIntegerValue<long>("Created");
                    return val is null ? (long?) null : val.Value;
                }
                else
                {
                    return _backingCreated;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingCreated = value;
                    RaisePropertyChanged("Created");
                }
                else
                {
                    SetNullableRealmIntegerValue<long>("Created", value is null ? (long?) null : new RealmInteger<long>(value.Value));

                }
            }
        }

        /// <summary>
        /// Gets or Sets CreatedLocation
        /// </summary>
        [DataMember(Name="createdLocation", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public GPSLocation CreatedLocation
        {
            get
            {
                if (IsManaged)
                {
                    // Linked object. On a managed instance it is read from the Realm by name
                    // rather than from the backing field.
                    return GetObjectValue<GPSLocation>("CreatedLocation");
                }
                else
                {
                    return _backingCreatedLocation;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingCreatedLocation = value;
                    RaisePropertyChanged("CreatedLocation");
                }
                else
                {
                    // CopyToRealm adds the location to the Realm before this setter is reached
                    // during the first transfer.
                    SetObjectValue<GPSLocation>("CreatedLocation", value);

                }
            }
        }

        /// <summary>
        /// The end time as 64-bit timstamp in milliseconds since 1970
        /// </summary>
        /// <value>The end time as 64-bit timstamp in milliseconds since 1970</value>
        [DataMember(Name="endTime", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public long? EndTime
        {
            get
            {
                if (IsManaged)
                {
                    var val = GetNullableRealmIntegerValue<long>("EndTime");
                    return val is null ? (long?) null : val.Value;
                }
                else
                {
                    return _backingEndTime;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingEndTime = value;
                    RaisePropertyChanged("EndTime");
                }
                else
                {
                    SetNullableRealmIntegerValue<long>("EndTime", value is null ? (long?) null : new RealmInteger<long>(value.Value));

                }
            }
        }

        /// <summary>
        /// External unique ID for this object
        /// </summary>
        /// <value>External unique ID for this object</value>
        [DataMember(Name="externalId", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public string ExternalId
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("ExternalId");
                }
                else
                {
                    return _backingExternalId;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingExternalId = value;
                    RaisePropertyChanged("ExternalId");
                }
                else
                {
                    SetStringValue("ExternalId", value);

                }
            }
        }

        /// <summary>
        /// Gets or Sets GroupId
        /// </summary>
        [DataMember(Name="groupId", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public string GroupId
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("GroupId");
                }
                else
                {
                    return _backingGroupId;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingGroupId = value;
                    RaisePropertyChanged("GroupId");
                }
                else
                {
                    SetStringValue("GroupId", value);

                }
            }
        }

        /// <summary>
        /// Unique (generated) ID of this object
        /// </summary>
        /// <value>Unique (generated) ID of this object</value>
        [PrimaryKey]
        [DataMember(Name="id", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public string Id
        {
            get
            {
                if (IsManaged)
                {
                    // Id is the [PrimaryKey] and is also what TryGetPrimaryKeyValue reports.
                    return GetStringValue("Id");
                }
                else
                {
                    return _backingId;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingId = value;
                    RaisePropertyChanged("Id");
                }
                else
                {
                    // Because Id is the primary key, the managed setter uses the unique-value
                    // variant instead of SetStringValue.
                    SetStringValueUnique("Id", value);

                }
            }
        }

        /// <summary>
        /// Gets or Sets Images
        /// </summary>
        [DataMember(Name="images", EmitDefaultValue=false)]
        [Ignored]
        protected List<MediaItem> Images { get; set; }

        /// <summary>
        /// Copies the JSON-side collections into the persisted lists. It must run on the unmanaged
        /// object before it is added to a Realm, because RealmHelper copies only ImagesList and
        /// AttachmentsList. Nothing is cleared first, so each call appends again: a second call
        /// duplicates every image and attachment.
        /// </summary>
        public void PrepareForRealm()
        {
            // A null Images list is skipped. Each MediaItem runs its own PrepareForRealm before it
            // is appended.
            Images?.ForEach(i =>
            {
                i.PrepareForRealm();
                // On an unmanaged object this creates and fills the local cached list, which
                // CopyToRealm later transfers.
                ImagesList.Add(i);
            });
            
            PrepareAttachmentsForRealm();
        }

        [Preserve]
        [WovenProperty]
        public IList<MediaItem> ImagesList 
        {
            // Get-only property. The list is created lazily and reused, so callers add or remove
            // items instead of replacing it.
            get
            {
                if (_backingImagesList is null)
                {
                    // The choice is made at first access. A managed object gets the Realm list,
                    // whose changes are stored directly. An unmanaged object gets an empty local
                    // list.
                    if (IsManaged)
                    {
                        _backingImagesList = GetListValue<MediaItem>("ImagesList");
                    }
                    else
                    {
                        _backingImagesList = new List<MediaItem>();
                    }
                }

                return _backingImagesList;        
            }
        }

        /// <summary>
        /// Gets or Sets LastComment
        /// </summary>
        [DataMember(Name="lastComment", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public long? LastComment
        {
            get
            {
                if (IsManaged)
                {
                    var val = GetNullableRealmIntegerValue<long>("LastComment");
                    return val is null ? (long?) null : val.Value;
                }
                else
                {
                    return _backingLastComment;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingLastComment = value;
                    RaisePropertyChanged("LastComment");
                }
                else
                {
                    SetNullableRealmIntegerValue<long>("LastComment", value is null ? (long?) null : new RealmInteger<long>(value.Value));

                }
            }
        }

        /// <summary>
        /// Last modified (e.g. by a new attached comment; -1 if not modified)
        /// </summary>
        /// <value>Last modified (e.g. by a new attached comment; -1 if not modified)</value>
        [DataMember(Name="lastModified", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public long? LastModified
        {
            get
            {
                if (IsManaged)
                {
                    var val = GetNullableRealmIntegerValue<long>("LastModified");
                    return val is null ? (long?) null : val.Value;
                }
                else
                {
                    return _backingLastModified;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingLastModified = value;
                    RaisePropertyChanged("LastModified");
                }
                else
                {
                    SetNullableRealmIntegerValue<long>("LastModified", value is null ? (long?) null : new RealmInteger<long>(value.Value));

                }
            }
        }

        /// <summary>
        /// Gets or Sets Organizer
        /// </summary>
        [DataMember(Name="organizer", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public string Organizer
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("Organizer");
                }
                else
                {
                    return _backingOrganizer;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingOrganizer = value;
                    RaisePropertyChanged("Organizer");
                }
                else
                {
                    SetStringValue("Organizer", value);

                }
            }
        }

        /// <summary>
        /// Gets or Sets SiteName
        /// </summary>
        [DataMember(Name="siteName", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public string SiteName
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("SiteName");
                }
                else
                {
                    return _backingSiteName;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingSiteName = value;
                    RaisePropertyChanged("SiteName");
                }
                else
                {
                    SetStringValue("SiteName", value);

                }
            }
        }

        /// <summary>
        /// Gets or Sets SitePicture
        /// </summary>
        [DataMember(Name="sitePicture", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public MediaItem SitePicture
        {
            get
            {
                if (IsManaged)
                {
                    return GetObjectValue<MediaItem>("SitePicture");
                }
                else
                {
                    return _backingSitePicture;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingSitePicture = value;
                    RaisePropertyChanged("SitePicture");
                }
                else
                {
                    SetObjectValue<MediaItem>("SitePicture", value);

                }
            }
        }

        /// <summary>
        /// The start time as 64-bit timestamp in milliseconds since 1970
        /// </summary>
        /// <value>The start time as 64-bit timestamp in milliseconds since 1970</value>
        [DataMember(Name="startTime", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public long? StartTime
        {
            get
            {
                if (IsManaged)
                {
                    var val = GetNullableRealmIntegerValue<long>("StartTime");
                    return val is null ? (long?) null : val.Value;
                }
                else
                {
                    return _backingStartTime;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingStartTime = value;
                    RaisePropertyChanged("StartTime");
                }
                else
                {
                    SetNullableRealmIntegerValue<long>("StartTime", value is null ? (long?) null : new RealmInteger<long>(value.Value));

                }
            }
        }

        /// <summary>
        /// Gets or Sets Text
        /// </summary>
        [DataMember(Name="text", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public string Text
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("Text");
                }
                else
                {
                    return _backingText;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingText = value;
                    RaisePropertyChanged("Text");
                }
                else
                {
                    SetStringValue("Text", value);

                }
            }
        }

        /// <summary>
        /// Gets or Sets Url
        /// </summary>
        [DataMember(Name="url", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public string Url
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("Url");
                }
                else
                {
                    return _backingUrl;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingUrl = value;
                    RaisePropertyChanged("Url");
                }
                else
                {
                    SetStringValue("Url", value);

                }
            }
        }

        /// <summary>
        /// Gets or Sets Venue
        /// </summary>
        [DataMember(Name="venue", EmitDefaultValue=false)]
        [Obsolete("Use CustomAddress.Name instead")]
        [Preserve]
        [WovenProperty]
        public string Venue
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("Venue");
                }
                else
                {
                    return _backingVenue;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingVenue = value;
                    RaisePropertyChanged("Venue");
                }
                else
                {
                    SetStringValue("Venue", value);

                }
            }
        }

        /// <summary>
        /// Gets or Sets VenueAddress
        /// </summary>
        [DataMember(Name="venueAddress", EmitDefaultValue=false)]
        [Obsolete("Use CustomAddress instead")]
        [Preserve]
        [WovenProperty]
        public Address VenueAddress
        {
            get
            {
                if (IsManaged)
                {
                    // VenueAddress and CustomAddress are two independent links to Address objects.
                    // CopyToRealm adds each one to the Realm separately.
                    return GetObjectValue<Address>("VenueAddress");
                }
                else
                {
                    return _backingVenueAddress;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingVenueAddress = value;
                    RaisePropertyChanged("VenueAddress");
                }
                else
                {
                    SetObjectValue<Address>("VenueAddress", value);

                }
            }
        }

        /// <summary>
        /// Gets or Sets OrganizationId
        /// </summary>
        [DataMember(Name="organizationId", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public string OrganizationId
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("OrganizationId");
                }
                else
                {
                    return _backingOrganizationId;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingOrganizationId = value;
                    RaisePropertyChanged("OrganizationId");
                }
                else
                {
                    SetStringValue("OrganizationId", value);

                }
            }
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Lists 22 members. This is the 21 members Equals compares plus OrganizationId;
            // FilterStatus, GeoAreaId, GroupId, VenueAddress, Liked, LikeCount, CommentsAllowed,
            // the attachments, Creator, CustomAddress and HiddenForOtherHomeAreas do not appear.
            var sb = new StringBuilder();
            sb.Append("class ClientHappening {\n");
            // The cast to object selects Append(object). A null value appends nothing, and a value
            // appends its ToString, for example True.
            sb.Append("  AllDayEvent: ").Append((object) AllDayEvent).Append("\n");
            sb.Append("  AuthorName: ").Append(AuthorName).Append("\n");
            sb.Append("  Categories: ").Append(Categories).Append("\n");
            sb.Append("  CommentCount: ").Append((object) CommentCount).Append("\n");
            sb.Append("  Created: ").Append((object) Created).Append("\n");
            sb.Append("  CreatedLocation: ").Append(CreatedLocation).Append("\n");
            sb.Append("  EndTime: ").Append((object) EndTime).Append("\n");
            sb.Append("  ExternalId: ").Append(ExternalId).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            // Images is a List, so Append(object) writes the list's type name rather than its
            // items.
            sb.Append("  Images: ").Append(Images).Append("\n");
            sb.Append("  LastComment: ").Append((object) LastComment).Append("\n");
            sb.Append("  LastModified: ").Append((object) LastModified).Append("\n");
            sb.Append("  Organizer: ").Append(Organizer).Append("\n");
            sb.Append("  SiteName: ").Append(SiteName).Append("\n");
            sb.Append("  SitePicture: ").Append(SitePicture).Append("\n");
            sb.Append("  StartTime: ").Append((object) StartTime).Append("\n");
            sb.Append("  Text: ").Append(Text).Append("\n");
            sb.Append("  Url: ").Append(Url).Append("\n");
            sb.Append("  Venue: ").Append(Venue).Append("\n");
            sb.Append("  ParticipantCount: ").Append((object) ParticipantCount).Append("\n");
            sb.Append("  Participated: ").Append((object) Participated).Append("\n");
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
            // Newtonsoft honours [DataContract] here. Only DataMember members are written, under
            // their Name values, and EmitDefaultValue=false omits nulls and a false
            // HiddenForOtherHomeAreas. ImagesList, AttachmentsList and FilterStatusEnumValue have
            // no DataMember and never appear; Images and Attachments carry the list content
            // instead.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast turns any argument that is not a ClientHappening, including null, into
            // null, which the typed overload then rejects.
            return Equals(input as ClientHappening);
        }

        /// <summary>
        /// Returns true if ClientHappening instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientHappening to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientHappening input)
        {
            if (input == null)
                return false;

            // Compares 21 members. FilterStatus, GeoAreaId, GroupId, VenueAddress, OrganizationId,
            // Liked, LikeCount, CommentsAllowed, Attachments, ImagesList, Creator, CustomAddress
            // and HiddenForOtherHomeAreas are not compared, so two records differing only there
            // count as equal. Each clause holds when == succeeds (including both null) or the left
            // side is non-null and its Equals agrees. Images matches when both are null, or both
            // hold equal items in the same order.
            return 
                (
                    AllDayEvent == input.AllDayEvent ||
                    AllDayEvent != null &&
                    AllDayEvent.Equals(input.AllDayEvent)
                ) && 
                (
                    AuthorName == input.AuthorName ||
                    AuthorName != null &&
                    AuthorName.Equals(input.AuthorName)
                ) && 
                (
                    Categories == input.Categories ||
                    Categories != null &&
                    Categories.Equals(input.Categories)
                ) && 
                (
                    CommentCount == input.CommentCount ||
                    CommentCount != null &&
                    CommentCount.Equals(input.CommentCount)
                ) && 
                (
                    Created == input.Created ||
                    Created != null &&
                    Created.Equals(input.Created)
                ) && 
                (
                    CreatedLocation == input.CreatedLocation ||
                    CreatedLocation != null &&
                    CreatedLocation.Equals(input.CreatedLocation)
                ) && 
                (
                    EndTime == input.EndTime ||
                    EndTime != null &&
                    EndTime.Equals(input.EndTime)
                ) && 
                (
                    ExternalId == input.ExternalId ||
                    ExternalId != null &&
                    ExternalId.Equals(input.ExternalId)
                ) && 
                (
                    Id == input.Id ||
                    Id != null &&
                    Id.Equals(input.Id)
                ) && 
                (
                    Images == input.Images ||
                    Images != null && input.Images != null &&
                    Images.SequenceEqual(input.Images)
                ) && 
                (
                    LastComment == input.LastComment ||
                    LastComment != null &&
                    LastComment.Equals(input.LastComment)
                ) && 
                (
                    LastModified == input.LastModified ||
                    LastModified != null &&
                    LastModified.Equals(input.LastModified)
                ) && 
                (
                    Organizer == input.Organizer ||
                    Organizer != null &&
                    Organizer.Equals(input.Organizer)
                ) && 
                (
                    SiteName == input.SiteName ||
                    SiteName != null &&
                    SiteName.Equals(input.SiteName)
                ) && 
                (
                    SitePicture == input.SitePicture ||
                    SitePicture != null &&
                    SitePicture.Equals(input.SitePicture)
                ) && 
                (
                    StartTime == input.StartTime ||
                    StartTime != null &&
                    StartTime.Equals(input.StartTime)
                ) && 
                (
                    Text == input.Text ||
                    Text != null &&
                    Text.Equals(input.Text)
                ) && 
                (
                    Url == input.Url ||
                    Url != null &&
                    Url.Equals(input.Url)
                ) && 
                (
                    Venue == input.Venue ||
                    Venue != null &&
                    Venue.Equals(input.Venue)
                ) && 
                (
                    ParticipantCount == input.ParticipantCount ||
                    ParticipantCount != null &&
                    ParticipantCount.Equals(input.ParticipantCount)
                ) && 
                (
                    Participated == input.Participated ||
                    Participated != null &&
                    Participated.Equals(input.Participated)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // unchecked lets the repeated multiply-and-add wrap around the int range instead of
            // throwing when checked arithmetic is enabled.
            unchecked // Overflow is fine, just wrap
            {
                // Starts at 41, then sets hash = hash * 59 + member hash for each non-null member,
                // in the same set and order Equals compares. Null members are skipped, not mixed
                // in as zero. Example: with only Id set, hashing to 7, the result is 41 * 59 + 7 =
                // 2426.
                var hashCode = 41;
                if (AllDayEvent != null)
                    hashCode = hashCode * 59 + AllDayEvent.GetHashCode();
                if (AuthorName != null)
                    hashCode = hashCode * 59 + AuthorName.GetHashCode();
                if (Categories != null)
                    hashCode = hashCode * 59 + Categories.GetHashCode();
                if (CommentCount != null)
                    hashCode = hashCode * 59 + CommentCount.GetHashCode();
                if (Created != null)
                    hashCode = hashCode * 59 + Created.GetHashCode();
                if (CreatedLocation != null)
                    hashCode = hashCode * 59 + CreatedLocation.GetHashCode();
                if (EndTime != null)
                    hashCode = hashCode * 59 + EndTime.GetHashCode();
                if (ExternalId != null)
                    hashCode = hashCode * 59 + ExternalId.GetHashCode();
                if (Id != null)
                    hashCode = hashCode * 59 + Id.GetHashCode();
                // Images contributes through Enumerables.SequenceHashCode over the list, not
                // through List's own GetHashCode.
                if (Images != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(Images);
                if (LastComment != null)
                    hashCode = hashCode * 59 + LastComment.GetHashCode();
                if (LastModified != null)
                    hashCode = hashCode * 59 + LastModified.GetHashCode();
                if (Organizer != null)
                    hashCode = hashCode * 59 + Organizer.GetHashCode();
                if (SiteName != null)
                    hashCode = hashCode * 59 + SiteName.GetHashCode();
                if (SitePicture != null)
                    hashCode = hashCode * 59 + SitePicture.GetHashCode();
                if (StartTime != null)
                    hashCode = hashCode * 59 + StartTime.GetHashCode();
                if (Text != null)
                    hashCode = hashCode * 59 + Text.GetHashCode();
                if (Url != null)
                    hashCode = hashCode * 59 + Url.GetHashCode();
                if (Venue != null)
                    hashCode = hashCode * 59 + Venue.GetHashCode();
                if (ParticipantCount != null)
                    hashCode = hashCode * 59 + ParticipantCount.GetHashCode();
                if (Participated != null)
                    hashCode = hashCode * 59 + Participated.GetHashCode();
                // The result depends on mutable properties. Changing any compared member while the
                // object sits in a hash-based collection changes its hash.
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
            // Declares no rules: it always yields an empty sequence, so every instance passes
            // validation.
            yield break;
        }
        
        /// <summary>
        /// Gets or Sets Liked
        /// </summary>
        [DataMember(Name="liked", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public bool? Liked
        {
            get
            {
                if (IsManaged)
                {
                    // Liked, LikeCount and CommentsAllowed are persisted and serialized, but take
                    // no part in Equals, GetHashCode or ToString.
                    return GetNullableBooleanValue("Liked");
                }
                else
                {
                    return _backingLiked;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingLiked = value;
                    RaisePropertyChanged("Liked");
                }
                else
                {
                    SetNullableBooleanValue("Liked", value);

                }
            }
        }
        

        /// <summary>
        /// Gets or Sets LikeCount
        /// </summary>
        [DataMember(Name="likeCount", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public long? LikeCount
        {
            get
            {
                if (IsManaged)
                {
                    var val = GetNullableRealmIntegerValue<long>("LikeCount");
                    return val is null ? (long?) null : val.Value;
                }
                else
                {
                    return _backingLikeCount;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingLikeCount = value;
                    RaisePropertyChanged("LikeCount");
                }
                else
                {
                    SetNullableRealmIntegerValue<long>("LikeCount", value is null ? (long?) null : new RealmInteger<long>(value.Value));

                }
            }
        }
        

        /// <summary>
        /// Gets or Sets ParticipantCount
        /// </summary>
        [DataMember(Name="participantCount", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public long? ParticipantCount
        {
            get
            {
                if (IsManaged)
                {
                    var val = GetNullableRealmIntegerValue<long>("ParticipantCount");
                    return val is null ? (long?) null : val.Value;
                }
                else
                {
                    return _backingParticipantCount;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingParticipantCount = value;
                    RaisePropertyChanged("ParticipantCount");
                }
                else
                {
                    SetNullableRealmIntegerValue<long>("ParticipantCount", value is null ? (long?) null : new RealmInteger<long>(value.Value));

                }
            }
        }
        

        /// <summary>
        /// Gets or Sets Participated
        /// </summary>
        [DataMember(Name="participated", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public bool? Participated
        {
            get
            {
                if (IsManaged)
                {
                    return GetNullableBooleanValue("Participated");
                }
                else
                {
                    return _backingParticipated;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingParticipated = value;
                    RaisePropertyChanged("Participated");
                }
                else
                {
                    SetNullableBooleanValue("Participated", value);

                }
            }
        }

        /// <summary>
        /// Gets or Sets CommentsAllowed
        /// </summary>
        [DataMember(Name="commentsAllowed", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public bool? CommentsAllowed
        {
            get
            {
                if (IsManaged)
                {
                    return GetNullableBooleanValue("CommentsAllowed");
                }
                else
                {
                    return _backingCommentsAllowed;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingCommentsAllowed = value;
                    RaisePropertyChanged("CommentsAllowed");
                }
                else
                {
                    SetNullableBooleanValue("CommentsAllowed", value);

                }
            }
        }
        
        /// <summary>
        /// Gets or Sets Attachments
        /// </summary>
        [DataMember(Name="attachments", EmitDefaultValue=false)]
        [Ignored]
        public List<ClientDocumentItem> Attachments { get; set; }

        /// <summary>
        /// Persisted counterpart of Attachments. Like ImagesList it is get-only and cached, so
        /// items are changed through the list itself.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public IList<ClientDocumentItem> AttachmentsList 
        {
            get
            {
                if (_backingAttachmentsList is null)
                {
                    if (IsManaged)
                    {
                        _backingAttachmentsList = GetListValue<ClientDocumentItem>("AttachmentsList");
                    }
                    else
                    {
                        _backingAttachmentsList = new List<ClientDocumentItem>();
                    }
                }

                return _backingAttachmentsList;        
            }
        }
        
        /// <summary>
        /// Appends each element of Attachments to AttachmentsList as is; unlike the images, no
        /// per-item preparation is done. A null Attachments adds nothing, and a repeated call
        /// appends the same items again.
        /// </summary>
        public void PrepareAttachmentsForRealm()
        {
            Attachments?.ForEach(AttachmentsList.Add);
        }
        
        /// <summary>
        /// Gets or Sets Creator
        /// </summary>
        [DataMember(Name="creator", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public ClientPersonReference Creator
        {
            get
            {
                if (IsManaged)
                {
                    return GetObjectValue<ClientPersonReference>("Creator");
                }
                else
                {
                    return _backingCreator;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingCreator = value;
                    RaisePropertyChanged("Creator");
                }
                else
                {
                    SetObjectValue<ClientPersonReference>("Creator", value);

                }
            }
        }
                
        /// <summary>
        /// Gets or Sets CustomAddress
        /// </summary>
        [DataMember(Name="customAddress", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public Address CustomAddress
        {
            get
            {
                if (IsManaged)
                {
                    return GetObjectValue<Address>("CustomAddress");
                }
                else
                {
                    return _backingCustomAddress;
                }
            }
            set
            {
                if (!IsManaged)
                {
                    _backingCustomAddress = value;
                    RaisePropertyChanged("CustomAddress");
                }
                else
                {
                    SetObjectValue<Address>("CustomAddress", value);

                }
            }
        }
        /// <summary>
        /// Gets or Sets HiddenForOtherHomeAreas
        /// </summary>
        [DataMember(Name="hiddenForOtherHomeAreas", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public bool HiddenForOtherHomeAreas {
            get {
                if (IsManaged)
                {
                    // Non-nullable, so the plain Boolean accessor is used. Unlike the bool?
                    // members, this flag has no null state.
                    return GetBooleanValue("HiddenForOtherHomeAreas");
                }
                else
                {
                    return _backingHiddenForOtherHomeAreas;
                }
            }
            set {
                if (!IsManaged)
                {
                    _backingHiddenForOtherHomeAreas = value;
                    RaisePropertyChanged("HiddenForOtherHomeAreas");
                }
                else
                {
                    SetBooleanValue("HiddenForOtherHomeAreas", value);

                }}
        }
        

#pragma warning disable 108,114

        /// <summary>
        /// Parameterless constructor, kept by Preserve, that RealmHelper.CreateInstance calls.
        /// Every property starts at its type's default, so Images and Attachments are null and the
        /// list caches are empty.
        /// </summary>
        [Preserve]
        public ClientHappening() : base() {}

        /// <summary>
        /// Helper named by the Woven attribute. It creates ClientHappening instances and moves
        /// unmanaged state into storage.
        /// </summary>
        private class RealmHelper : IRealmObjectHelper
        {
            [Preserve]
            public RealmHelper() {}

            /// <summary>
            /// Returns a fresh unmanaged instance built with the parameterless constructor.
            /// </summary>
            public RealmObject CreateInstance() => new ClientHappening();

            /// <summary>
            /// Transfers each persisted member from its backing field to the Realm, roughly in
            /// field order. update is passed to every Realm.Add for linked objects and list items.
            /// skipDefaults decides whether unset members overwrite stored values.
            /// </summary>
            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                // The instance is already attached to a Realm at this point, as the Realm.Add
                // calls below rely on. Each setter call therefore writes to the Realm, while the
                // backing fields still hold the values set before adding.
                var typedInstance = (ClientHappening) instance;
                // With skipDefaults true, a null string leaves the stored FilterStatus untouched.
                // With false, null is written and clears it. The same guard applies to every
                // string member below.
                if (!skipDefaults || typedInstance._backingFilterStatus != null) {
                    typedInstance.FilterStatus = typedInstance._backingFilterStatus;
                }
                // Nullable value-type members have no guard and are written even when null. Under
                // skipDefaults, a null AllDayEvent still overwrites a stored value with null.
                typedInstance.AllDayEvent = typedInstance._backingAllDayEvent;
                if (!skipDefaults || typedInstance._backingAuthorName != null) {
                    typedInstance.AuthorName = typedInstance._backingAuthorName;
                }
                if (!skipDefaults || typedInstance._backingCategories != null) {
                    typedInstance.Categories = typedInstance._backingCategories;
                }
                typedInstance.CommentCount = typedInstance._backingCommentCount;
                if (!skipDefaults || typedInstance._backingGeoAreaId != null) {
                    typedInstance.GeoAreaId = typedInstance._backingGeoAreaId;
                }
                typedInstance.Created = typedInstance._backingCreated;
                // The linked object is added to the Realm first, with the same update flag, so the
                // assignment below links to an object the Realm holds. With update true, an
                // existing object with a matching primary key is updated instead of rejected.
                if(typedInstance._backingCreatedLocation != null)
                    typedInstance.Realm.Add<GPSLocation>(typedInstance._backingCreatedLocation, update);

                // This assignment runs even when the field is null, so a null location clears the
                // link whatever skipDefaults is.
                typedInstance.CreatedLocation = typedInstance._backingCreatedLocation;
                typedInstance.EndTime = typedInstance._backingEndTime;
                if (!skipDefaults || typedInstance._backingExternalId != null) {
                    typedInstance.ExternalId = typedInstance._backingExternalId;
                }
                if (!skipDefaults || typedInstance._backingGroupId != null) {
                    typedInstance.GroupId = typedInstance._backingGroupId;
                }
                // Skipped only when skipDefaults is true and no local list was ever created, for
                // example when neither PrepareForRealm nor ImagesList was touched; the stored list
                // then stays unchanged.
                if (!skipDefaults || typedInstance._backingImagesList != null)
                {
                    // Takes the local list out and nulls the cache, so the ImagesList reads below
                    // fetch the Realm-backed list instead of returning the local one.
                    var __unmanagedList = typedInstance._backingImagesList;
                    typedInstance._backingImagesList = null;
                    // Only a full copy clears existing entries first. With skipDefaults, the local
                    // images are appended after whatever the stored list already holds.
                    if (!skipDefaults)
                    {
                        typedInstance.ImagesList.Clear();
                    }
                    // A null local list counts as empty. With skipDefaults false and no images,
                    // the net effect is an emptied stored list.
                    foreach (var value in __unmanagedList ?? new MediaItem[0])
                    {
                        // Each image is added to the Realm before it is linked into the list,
                        // mirroring the single linked members.
                        typedInstance.Realm.Add<MediaItem>(value, update);
                        typedInstance.ImagesList.Add(value);
                    }
                }
                // LastComment, LastModified and StartTime are nullable longs and are written
                // unconditionally, like Created and EndTime.
                typedInstance.LastComment = typedInstance._backingLastComment;
                typedInstance.LastModified = typedInstance._backingLastModified;
                if (!skipDefaults || typedInstance._backingOrganizer != null) {
                    typedInstance.Organizer = typedInstance._backingOrganizer;
                }
                if (!skipDefaults || typedInstance._backingSiteName != null) {
                    typedInstance.SiteName = typedInstance._backingSiteName;
                }
                // SitePicture follows the linked-object pattern: add when present, then assign, so
                // a null field clears the link.
                if(typedInstance._backingSitePicture != null)
                    typedInstance.Realm.Add<MediaItem>(typedInstance._backingSitePicture, update);

                typedInstance.SitePicture = typedInstance._backingSitePicture;
                typedInstance.StartTime = typedInstance._backingStartTime;
                if (!skipDefaults || typedInstance._backingText != null) {
                    typedInstance.Text = typedInstance._backingText;
                }
                if (!skipDefaults || typedInstance._backingUrl != null) {
                    typedInstance.Url = typedInstance._backingUrl;
                }
                if (!skipDefaults || typedInstance._backingVenue != null) {
                    typedInstance.Venue = typedInstance._backingVenue;
                }
                // VenueAddress is added and assigned on its own, separately from CustomAddress
                // further down.
                if(typedInstance._backingVenueAddress != null)
                    typedInstance.Realm.Add<Address>(typedInstance._backingVenueAddress, update);

                typedInstance.VenueAddress = typedInstance._backingVenueAddress;
                if (!skipDefaults || typedInstance._backingOrganizationId != null) {
                    typedInstance.OrganizationId = typedInstance._backingOrganizationId;
                }
                // Liked through CommentsAllowed are nullable value types, so they too are written
                // even when null.
                typedInstance.Liked = typedInstance._backingLiked;
                typedInstance.LikeCount = typedInstance._backingLikeCount;
                typedInstance.ParticipantCount = typedInstance._backingParticipantCount;
                typedInstance.Participated = typedInstance._backingParticipated;
                typedInstance.CommentsAllowed = typedInstance._backingCommentsAllowed;
                // Performs the same transfer as for images: take the local attachments list, reset
                // the cache, clear on a full copy, then add and link each item.
                if (!skipDefaults || typedInstance._backingAttachmentsList != null)
                {
                    var __unmanagedList = typedInstance._backingAttachmentsList;
                    typedInstance._backingAttachmentsList = null;
                    if (!skipDefaults)
                    {
                        typedInstance.AttachmentsList.Clear();
                    }
                    foreach (var value in __unmanagedList ?? new ClientDocumentItem[0])
                    {
                        typedInstance.Realm.Add<ClientDocumentItem>(value, update);
                        typedInstance.AttachmentsList.Add(value);
                    }
                }
                // Creator and CustomAddress use the linked-object pattern: add when non-null, then
                // assign, so null clears the link.
                if(typedInstance._backingCreator != null)
                    typedInstance.Realm.Add<ClientPersonReference>(typedInstance._backingCreator, update);

                typedInstance.Creator = typedInstance._backingCreator;
                if(typedInstance._backingCustomAddress != null)
                    typedInstance.Realm.Add<Address>(typedInstance._backingCustomAddress, update);

                typedInstance.CustomAddress = typedInstance._backingCustomAddress;
                // Here false counts as the default. Under skipDefaults only true is written, and a
                // false value leaves the stored flag as it is.
                if (!skipDefaults || typedInstance._backingHiddenForOtherHomeAreas != false) {
                    typedInstance.HiddenForOtherHomeAreas = typedInstance._backingHiddenForOtherHomeAreas;
                }
            }
        
            /// <summary>
            /// Reports Id as the primary key value and always returns true, even when Id is null.
            /// </summary>
            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                var typedInstance = (ClientHappening) instance;
                value = typedInstance.Id;
                return true;
            }
        }
    }
}
