/*
 * Holds one client group both as a JSON model and as a Realm object. Every stored property checks
 * IsManaged. Before the object belongs to a realm, values live in the private backing fields and
 * setters raise PropertyChanged. Afterwards, getters and setters go through Realm's accessor
 * calls. Enum-valued facets are stored as strings, with Ignored typed wrappers converting on each
 * access. The geo-area ids arrive in a plain list that PrepareForRealm copies into the persisted
 * list, and the nested RealmHelper's CopyToRealm moves the backing-field values into a managed
 * instance.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using Realms;
using de.bravavex.vellania.dd.BaseComponents;

namespace IO.Swagger.Model {
    /// <summary>
    /// A group of clients. A client can request to join a group.
    /// </summary>
    [DataContract, Preserve(AllMembers = true, Conditional=false )]
    [Woven(typeof(ClientGroup.RealmHelper))]public class ClientGroup : RealmObject, IEquatable<ClientGroup>, IValidatableObject
    {
        /// <summary>
        /// Gets or Sets Accessibility
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum AccessibilityEnum
        {
            /// <summary>
            /// Enum PUBLIC for "PUBLIC"
            /// </summary>
            [EnumMember(Value = "PUBLIC")]
            PUBLIC = 1,
            /// <summary>
            /// Enum APPROVALREQUIRED for "APPROVAL_REQUIRED"
            /// </summary>
            [EnumMember(Value = "APPROVAL_REQUIRED")]
            APPROVAL_REQUIRED = 2        }
        /// <summary>
        /// Gets or sets <see cref="AccessibilityEnum"/> for the <see cref="Accessibility"/> property
        /// </summary>
        [Realms.Ignored]
        public AccessibilityEnum? AccessibilityEnumValue
        {
            // Returns null without parsing when nothing is stored; otherwise it hands the stored
            // text to EnumExtensions.ToNullableEnum with null as the second argument. This wrapper
            // is Ignored and has no DataMember, so neither Realm nor JSON sees it; only the
            // Accessibility string is stored and serialized.
            get => Accessibility == null ? null : EnumExtensions.ToNullableEnum<AccessibilityEnum>(Accessibility, null);
            // ToString yields the member name, e.g. APPROVAL_REQUIRED becomes "APPROVAL_REQUIRED",
            // which equals its EnumMember wire value because each member name here matches it.
            // Assigning null clears the string. The write goes through the Accessibility setter,
            // so on a managed object it lands in the realm.
            set => Accessibility = value?.ToString();
        }


        /// <summary>
        /// Gets or Sets ContentVisibility
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum ContentVisibilityEnum
        {
            /// <summary>
            /// Enum ANYONE for "ANYONE"
            /// </summary>
            [EnumMember(Value = "ANYONE")]
            ANYONE = 1,
            /// <summary>
            /// Enum SAMEHOMEAREA for "SAME_HOME_AREA"
            /// </summary>
            [EnumMember(Value = "SAME_HOME_AREA")]
            SAME_HOME_AREA = 2,
            /// <summary>
            /// Enum MEMBERS for "MEMBERS"
            /// </summary>
            [EnumMember(Value = "MEMBERS")]
            MEMBERS = 3        }
        /// <summary>
        /// Gets or sets <see cref="ContentVisibilityEnum"/> for the <see cref="ContentVisibility"/> property
        /// </summary>
        [Realms.Ignored]
        public ContentVisibilityEnum? ContentVisibilityEnumValue
        {
            // Parses ContentVisibility on every read and keeps no cached enum, so on a managed
            // object it always reflects the value currently in the realm.
            get => ContentVisibility == null ? null : EnumExtensions.ToNullableEnum<ContentVisibilityEnum>(ContentVisibility, null);
            // MEMBERS is stored as "MEMBERS"; null clears the stored text.
            set => ContentVisibility = value?.ToString();
        }


        /// <summary>
        /// Gets or Sets FilterStatus
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum FilterStatusEnum
        {
            /// <summary>
            /// Enum BLOCKED for "BLOCKED"
            /// </summary>
            [EnumMember(Value = "BLOCKED")]
            BLOCKED = 1,
            /// <summary>
            /// Enum FLAGGED for "FLAGGED"
            /// </summary>
            [EnumMember(Value = "FLAGGED")]
            FLAGGED = 2        }
        /// <summary>
        /// Gets or sets <see cref="FilterStatusEnum"/> for the <see cref="FilterStatus"/> property
        /// </summary>
        [Realms.Ignored]
        public FilterStatusEnum? FilterStatusEnumValue
        {
            // FilterStatus has no zero member either, so a stored null is the only way to express
            // "no filter state" through this wrapper.
            get => FilterStatus == null ? null : EnumExtensions.ToNullableEnum<FilterStatusEnum>(FilterStatus, null);
            // FLAGGED is stored as "FLAGGED"; the string property carries it to JSON as
            // "filterStatus".
            set => FilterStatus = value?.ToString();
        }


        /// <summary>
        /// Gets or Sets MembershipStatus
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum MembershipStatusEnum
        {
            /// <summary>
            /// Enum PENDING for "PENDING"
            /// </summary>
            [EnumMember(Value = "PENDING")]
            PENDING = 1,
            /// <summary>
            /// Enum APPROVED for "APPROVED"
            /// </summary>
            [EnumMember(Value = "APPROVED")]
            APPROVED = 2,
            /// <summary>
            /// Enum REJECTED for "REJECTED"
            /// </summary>
            [EnumMember(Value = "REJECTED")]
            REJECTED = 3,
            /// <summary>
            /// Enum NOTMEMBER for "NOT_MEMBER"
            /// </summary>
            [EnumMember(Value = "NOT_MEMBER")]
            NOT_MEMBER = 4        }
        /// <summary>
        /// Gets or sets <see cref="MembershipStatusEnum"/> for the <see cref="MembershipStatus"/> property
        /// </summary>
        [Realms.Ignored]
        public MembershipStatusEnum? MembershipStatusEnumValue
        {
            // A null string yields null here, which is separate from NOT_MEMBER: null means no
            // status was stored, NOT_MEMBER is an explicit value.
            get => MembershipStatus == null ? null : EnumExtensions.ToNullableEnum<MembershipStatusEnum>(MembershipStatus, null);
            // Writes through MembershipStatus, so inside a realm this needs the same write
            // transaction as any other managed property change.
            set => MembershipStatus = value?.ToString();
        }


        /// <summary>
        /// Gets or Sets Visibility
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum VisibilityEnum
        {
            /// <summary>
            /// Enum ANYONE for "ANYONE"
            /// </summary>
            [EnumMember(Value = "ANYONE")]
            ANYONE = 1,
            /// <summary>
            /// Enum SAMEHOMEAREA for "SAME_HOME_AREA"
            /// </summary>
            [EnumMember(Value = "SAME_HOME_AREA")]
            SAME_HOME_AREA = 2,
            /// <summary>
            /// Enum MEMBERS for "MEMBERS"
            /// </summary>
            [EnumMember(Value = "MEMBERS")]
            MEMBERS = 3        }
        /// <summary>
        /// Gets or sets <see cref="VisibilityEnum"/> for the <see cref="Visibility"/> property
        /// </summary>
        [Realms.Ignored]
        public VisibilityEnum? VisibilityEnumValue
        {
            // Visibility and ContentVisibility share the same three member names but are separate
            // enum types, so values are not interchangeable without conversion.
            get => Visibility == null ? null : EnumExtensions.ToNullableEnum<VisibilityEnum>(Visibility, null);
            // SAME_HOME_AREA is stored as "SAME_HOME_AREA", matching its EnumMember value.
            set => Visibility = value?.ToString();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientGroup" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        [Preserve]
        protected ClientGroup ()
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientGroup" /> class.
        /// </summary>
        /// <param name="Accessibility">Accessibility.</param>
        /// <param name="ContentVisibility">ContentVisibility.</param>
        /// <param name="Deleted">Deleted (required).</param>
        /// <param name="Description">Description of the client group. Supports markdown..</param>
        /// <param name="FilterStatus">FilterStatus.</param>
        /// <param name="GeoAreaIds">ids of GeoAreas this group is associated with. If empty, the group is global and has no geo area.</param>
        /// <param name="Id">Id (required).</param>
        /// <param name="Logo">Logo.</param>
        /// <param name="MainGeoAreaId">Id of primary GeoArea this group is associated with. This GeoArea must be in the list of geoAreas..</param>
        /// <param name="MemberCount">Number of clients who are members of this group. (required).</param>
        /// <param name="MembershipStatus">MembershipStatus.</param>
        /// <param name="Name">Name of the client group (required).</param>
        /// <param name="ShortName">Short name of the client group (required).</param>
        /// <param name="Visibility">Visibility.</param>
        public ClientGroup(AccessibilityEnum Accessibility = default(AccessibilityEnum), ContentVisibilityEnum ContentVisibility = default(ContentVisibilityEnum), bool? Deleted = default(bool?), string Description = default(string), FilterStatusEnum? FilterStatus = default(FilterStatusEnum?), List<string> GeoAreaIds = default(List<string>), string Id = default(string), MediaItem Logo = default(MediaItem), string MainGeoAreaId = default(string), long? MemberCount = default(long?), MembershipStatusEnum? MembershipStatus = default(MembershipStatusEnum?), string Name = default(string), string ShortName = default(string), VisibilityEnum Visibility = default(VisibilityEnum))
        {
            // The parameter is not nullable. default(AccessibilityEnum) is 0, which names no
            // member, so it is stored as null instead of the text "0".
            this.Accessibility = Accessibility == default(AccessibilityEnum) ? null : Accessibility.ToString();
            // ContentVisibility gets the same zero-to-null mapping as Accessibility, so passing
            // (ContentVisibilityEnum)0 and omitting the argument both store null, while ANYONE (1)
            // is stored as "ANYONE".
            this.ContentVisibility = ContentVisibility == default(ContentVisibilityEnum) ? null : ContentVisibility.ToString();
            // to ensure "Deleted" is required (not null)
            if (Deleted == null)
            {
                // The required checks run in the order Deleted, Id, MemberCount, Name, ShortName,
                // and the first null one throws. For example, new ClientGroup(Id: "g1") fails on
                // Deleted even though Name and ShortName are also missing.
                throw new InvalidDataException("Deleted is a required property for ClientGroup and cannot be null");
            }
            else
            {
                // Only null is rejected; Deleted = false passes.
                this.Deleted = Deleted;
            }
            // to ensure "Id" is required (not null)
            if (Id == null)
            {
                throw new InvalidDataException("Id is a required property for ClientGroup and cannot be null");
            }
            else
            {
                // Only null is rejected; an empty Id string passes this check.
                this.Id = Id;
            }
            // to ensure "MemberCount" is required (not null)
            if (MemberCount == null)
            {
                throw new InvalidDataException("MemberCount is a required property for ClientGroup and cannot be null");
            }
            else
            {
                // There is no range check, so 0 or a negative count is accepted; only null throws.
                this.MemberCount = MemberCount;
            }
            // to ensure "Name" is required (not null)
            if (Name == null)
            {
                throw new InvalidDataException("Name is a required property for ClientGroup and cannot be null");
            }
            else
            {
                // An empty Name passes; only null is rejected.
                this.Name = Name;
            }
            // to ensure "ShortName" is required (not null)
            if (ShortName == null)
            {
                throw new InvalidDataException("ShortName is a required property for ClientGroup and cannot be null");
            }
            else
            {
                this.ShortName = ShortName;
            }
            // Same zero-to-null rule as ContentVisibility: default(VisibilityEnum) stores null.
            this.Visibility = Visibility == default(VisibilityEnum) ? null : Visibility.ToString();
            this.Description = Description;
            // These two parameters are nullable, so here null, not zero, means absent; FLAGGED
            // becomes "FLAGGED" and null stays null.
            this.FilterStatus = FilterStatus?.ToString();
            // The caller's list reference is kept as is, so later changes to that list show up
            // here. GeoAreaIdsList stays empty until PrepareForRealm runs.
            this.GeoAreaIds = GeoAreaIds;
            // The logo is only referenced here; it is added to a realm later, in CopyToRealm.
            this.Logo = Logo;
            this.MainGeoAreaId = MainGeoAreaId;
            this.MembershipStatus = MembershipStatus?.ToString();
        }

        /// <summary>
        /// Gets or Sets Deleted
        /// </summary>
        [DataMember(Name="deleted", EmitDefaultValue=false)]
        [Realms.Preserve, Realms.WovenProperty()] public bool? Deleted
        {
            get
            {
                if (IsManaged)
                {
                    // GetNullableBooleanValue keeps all three states true, false and null once the
                    // object is managed.
                    return GetNullableBooleanValue("Deleted");
                }

                return _deleted;
            }
            set
            {
                // Unmanaged writes go to _deleted and raise PropertyChanged explicitly. Managed
                // writes go straight to the realm, which Realm only allows inside a write
                // transaction.
                if (!IsManaged)
                {
                    _deleted = value;
                    RaisePropertyChanged("Deleted");
                }
                else
                {
                    SetNullableBooleanValue("Deleted", value);
                }
            }
        }

        /// <summary>
        /// Description of the client group. Supports markdown.
        /// </summary>
        /// <value>Description of the client group. Supports markdown.</value>
        [DataMember(Name="description", EmitDefaultValue=false)]
        [Realms.Preserve, Realms.WovenProperty()] public string Description
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("Description");
                }

                // Unmanaged objects return the backing field, so a value set before adding to a
                // realm is visible immediately.
                return _description;
            }
            set
            {
                if (!IsManaged)
                {
                    _description = value;
                    RaisePropertyChanged("Description");
                }
                else
                {
                    SetStringValue("Description", value);
                }
            }
        }

        /// <summary>
        /// ids of GeoAreas this group is associated with. If empty, the group is global and has no geo area
        /// </summary>
        /// <value>ids of GeoAreas this group is associated with. If empty, the group is global and has no geo area</value>
        [DataMember(Name="geoAreaIds", EmitDefaultValue=false)]
        [Realms.Ignored] public List<string> GeoAreaIds { get; set; }

        /// <summary>
        /// Persisted counterpart of GeoAreaIds. Realm stores this list, while GeoAreaIds is Ignored
        /// and exists only on the instance. It has only a getter, so callers change its contents,
        /// never its reference.
        /// </summary>
        [Realms.Preserve, Realms.WovenProperty()] public IList<string> GeoAreaIdsList
        {
            // The first access caches a list in _geoAreaIdsList: the realm-backed list when
            // managed, a new empty List otherwise. Because of this cache, CopyToRealm nulls the
            // field before touching the property; otherwise the unmanaged list would keep being
            // returned after the object became managed.
            get { return _geoAreaIdsList ?? (_geoAreaIdsList = IsManaged ? GetListValue<string>("GeoAreaIdsList") : new List<string>()); }
        }

        /// <summary>
        /// Turns JSON-only data into Realm-stored form and must run before the object is added to a
        /// realm. Without it, ids that exist only in GeoAreaIds would not be persisted, since Realm
        /// ignores that property.
        /// </summary>
        public void PrepareForRealm()
        {
            // Each call appends. Calling it twice with ["a","b"] leaves GeoAreaIdsList as a, b, a,
            // b, because Add does not skip existing entries. A null GeoAreaIds does nothing.
            GeoAreaIds?.ForEach(GeoAreaIdsList.Add);
            // Recurses into the logo so its own Realm-specific preparation also happens; a null
            // logo is skipped.
            Logo?.PrepareForRealm();
        }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        [Realms.Preserve, Realms.WovenProperty()] public string Id
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("Id");
                }

                return _id;
            }
            set
            {
                if (!IsManaged)
                {
                    _id = value;
                    RaisePropertyChanged("Id");
                }
                else
                {
                    SetStringValue("Id", value);
                }
            }
        }

        /// <summary>
        /// Gets or Sets Logo
        /// </summary>
        [DataMember(Name="logo", EmitDefaultValue=false)]
        [Realms.Preserve, Realms.WovenProperty()] public MediaItem Logo
        {
            get
            {
                if (IsManaged)
                {
                    // When managed, the logo is read through GetObjectValue as a link to another
                    // realm object; null means no link is stored.
                    return GetObjectValue<MediaItem>("Logo");
                }

                return _logo;
            }
            set
            {
                if (!IsManaged)
                {
                    _logo = value;
                    RaisePropertyChanged("Logo");
                }
                else
                {
                    // Stores a link to the MediaItem. CopyToRealm calls Realm.Add on the logo
                    // before this setter runs on a freshly managed object.
                    SetObjectValue<MediaItem>("Logo", value);
                }
            }
        }

        /// <summary>
        /// Id of primary GeoArea this group is associated with. This GeoArea must be in the list of geoAreas.
        /// </summary>
        /// <value>Id of primary GeoArea this group is associated with. This GeoArea must be in the list of geoAreas.</value>
        [DataMember(Name="mainGeoAreaId", EmitDefaultValue=false)]
        [Realms.Preserve, Realms.WovenProperty()] public string MainGeoAreaId
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("MainGeoAreaId");
                }

                return _mainGeoAreaId;
            }
            set
            {
                if (!IsManaged)
                {
                    _mainGeoAreaId = value;
                    RaisePropertyChanged("MainGeoAreaId");
                }
                else
                {
                    SetStringValue("MainGeoAreaId", value);
                }
            }
        }

        /// <summary>
        /// Number of clients who are members of this group.
        /// </summary>
        /// <value>Number of clients who are members of this group.</value>
        [DataMember(Name="memberCount", EmitDefaultValue=false)]
        [Realms.Preserve, Realms.WovenProperty()] public long? MemberCount
        {
            get
            {
                if (IsManaged)
                {
                    // Realm keeps the count as RealmInteger<long>; the getter unwraps it. A stored
                    // 12 comes back as (long?)12, and an unset value as null.
                    var val = GetNullableRealmIntegerValue<long>("MemberCount");
                    return val.HasValue ? (long?)val.GetValueOrDefault() : null;
                }

                return _memberCount;
            }
            set
            {
                if (!IsManaged)
                {
                    _memberCount = value;
                    RaisePropertyChanged("MemberCount");
                }
                else
                {
                    // Wraps the other way, so null is stored as null rather than being turned into
                    // 0.
                    SetNullableRealmIntegerValue<long>("MemberCount", value.HasValue ? (Realms.RealmInteger<long>?)value.GetValueOrDefault() : null);
                }
            }
        }

        /// <summary>
        /// Name of the client group
        /// </summary>
        /// <value>Name of the client group</value>
        [DataMember(Name="name", EmitDefaultValue=false)]
        [Realms.Preserve, Realms.WovenProperty()] public string Name
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("Name");
                }

                return _name;
            }
            set
            {
                if (!IsManaged)
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
                else
                {
                    SetStringValue("Name", value);
                }
            }
        }

        /// <summary>
        /// Short name of the client group
        /// </summary>
        /// <value>Short name of the client group</value>
        [DataMember(Name="shortName", EmitDefaultValue=false)]
        [Realms.Preserve, Realms.WovenProperty()] public string ShortName
        {
            get
            {
                if (IsManaged)
                {
                    // Name and ShortName are plain stored strings with no length or format checks
                    // in this class.
                    return GetStringValue("ShortName");
                }

                return _shortName;
            }
            set
            {
                if (!IsManaged)
                {
                    _shortName = value;
                    RaisePropertyChanged("ShortName");
                }
                else
                {
                    SetStringValue("ShortName", value);
                }
            }
        }

        /// <summary>
        /// Backing store for the unmanaged state. CopyToRealm reads these fields directly, because
        /// once the object is managed the property getters read from the realm instead.
        /// </summary>
        string _accessibility;
        string _contentVisibility;
        string _filterStatus;
        string _membershipStatus;
        string _visibility;
        bool? _deleted;
        string _description;
        /// <summary>
        /// Getter cache for GeoAreaIdsList, holding either the unmanaged List or the realm list
        /// depending on when it was first read.
        /// </summary>
        IList<string> _geoAreaIdsList;
        string _id;
        MediaItem _logo;
        string _mainGeoAreaId;
        long? _memberCount;
        string _name;
        string _shortName;

        /// <summary>
        /// Stored and serialized form of AccessibilityEnumValue. Being a plain string, it accepts
        /// any text, including values that no AccessibilityEnum member names.
        /// </summary>
        [DataMember(Name="accessibility", EmitDefaultValue=false)]
        [Realms.Preserve, Realms.WovenProperty()] public string Accessibility
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("Accessibility");
                }

                return _accessibility;
            }
            set
            {
                if (!IsManaged)
                {
                    _accessibility = value;
                    RaisePropertyChanged("Accessibility");
                }
                else
                {
                    SetStringValue("Accessibility", value);
                }
            }
        }

        /// <summary>
        /// Serialized as "contentVisibility"; null is left out of the JSON because EmitDefaultValue
        /// is false.
        /// </summary>
        [DataMember(Name="contentVisibility", EmitDefaultValue=false)]
        [Realms.Preserve, Realms.WovenProperty()] public string ContentVisibility
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("ContentVisibility");
                }

                return _contentVisibility;
            }
            set
            {
                if (!IsManaged)
                {
                    _contentVisibility = value;
                    RaisePropertyChanged("ContentVisibility");
                }
                else
                {
                    SetStringValue("ContentVisibility", value);
                }
            }
        }

        /// <summary>
        /// Text form of FilterStatusEnum; null when the group carries no filter state.
        /// </summary>
        [DataMember(Name="filterStatus", EmitDefaultValue=false)]
        [Realms.Preserve, Realms.WovenProperty()] public string FilterStatus
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("FilterStatus");
                }

                return _filterStatus;
            }
            set
            {
                if (!IsManaged)
                {
                    _filterStatus = value;
                    RaisePropertyChanged("FilterStatus");
                }
                else
                {
                    SetStringValue("FilterStatus", value);
                }
            }
        }

        /// <summary>
        /// Text form of MembershipStatusEnum, written as "membershipStatus" in JSON.
        /// </summary>
        [DataMember(Name="membershipStatus", EmitDefaultValue=false)]
        [Realms.Preserve, Realms.WovenProperty()] public string MembershipStatus
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("MembershipStatus");
                }

                return _membershipStatus;
            }
            set
            {
                if (!IsManaged)
                {
                    _membershipStatus = value;
                    RaisePropertyChanged("MembershipStatus");
                }
                else
                {
                    SetStringValue("MembershipStatus", value);
                }
            }
        }

        /// <summary>
        /// Text form of VisibilityEnum; the constructor leaves it null when the default enum value
        /// is passed.
        /// </summary>
        [DataMember(Name="visibility", EmitDefaultValue=false)]
        [Realms.Preserve, Realms.WovenProperty()] public string Visibility
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("Visibility");
                }

                return _visibility;
            }
            set
            {
                if (!IsManaged)
                {
                    _visibility = value;
                    RaisePropertyChanged("Visibility");
                }
                else
                {
                    SetStringValue("Visibility", value);
                }
            }
        }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Builds a multi-line dump. Each property is read through its getter, so a managed
            // object shows its realm values. Null values append nothing, leaving a line such as "
            // Description: " with nothing after it.
            var sb = new StringBuilder();
            sb.Append("class ClientGroup {\n");
            sb.Append("  Accessibility: ").Append(Accessibility).Append("\n");
            sb.Append("  ContentVisibility: ").Append(ContentVisibility).Append("\n");
            sb.Append("  Deleted: ").Append(Deleted).Append("\n");
            sb.Append("  Description: ").Append(Description).Append("\n");
            sb.Append("  FilterStatus: ").Append(FilterStatus).Append("\n");
            // GeoAreaIds is appended through object.ToString, which for a List<string> prints the
            // type name rather than the ids. GeoAreaIdsList is not printed at all.
            sb.Append("  GeoAreaIds: ").Append(GeoAreaIds).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Logo: ").Append(Logo).Append("\n");
            sb.Append("  MainGeoAreaId: ").Append(MainGeoAreaId).Append("\n");
            sb.Append("  MemberCount: ").Append(MemberCount).Append("\n");
            sb.Append("  MembershipStatus: ").Append(MembershipStatus).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  ShortName: ").Append(ShortName).Append("\n");
            sb.Append("  Visibility: ").Append(Visibility).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Only DataMember properties are written, and nulls are skipped because of
            // EmitDefaultValue=false. The default of a nullable type is null, so Deleted false and
            // MemberCount 0 still appear in the output.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as-cast gives null for any input that is not a ClientGroup, so such comparisons
            // return false.
            return this.Equals(input as ClientGroup);
        }

        /// <summary>
        /// Returns true if ClientGroup instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientGroup to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientGroup input)
        {
            if (input == null)
                return false;

            // Compares property by property through the getters; a pair matches when both values
            // are null, both are reference-equal, or Equals holds. GeoAreaIds is compared in
            // order, so [a, b] and [b, a] differ, while a null list only matches another null
            // list. The typed enum wrappers and GeoAreaIdsList are not compared, so two groups
            // differing only in GeoAreaIdsList count as equal.
            return 
                (
                    this.Accessibility == input.Accessibility ||
                    (this.Accessibility != null &&
                        this.Accessibility.Equals(input.Accessibility))
                ) && 
                (
                    this.ContentVisibility == input.ContentVisibility ||
                    (this.ContentVisibility != null &&
                        this.ContentVisibility.Equals(input.ContentVisibility))
                ) && 
                (
                    this.Deleted == input.Deleted ||
                    (this.Deleted != null &&
                        this.Deleted.Equals(input.Deleted))
                ) && 
                (
                    this.Description == input.Description ||
                    (this.Description != null &&
                        this.Description.Equals(input.Description))
                ) && 
                (
                    this.FilterStatus == input.FilterStatus ||
                    (this.FilterStatus != null &&
                        this.FilterStatus.Equals(input.FilterStatus))
                ) && 
                (
                    this.GeoAreaIds == input.GeoAreaIds ||
                    this.GeoAreaIds != null &&
                    input.GeoAreaIds != null &&
                    this.GeoAreaIds.SequenceEqual(input.GeoAreaIds)
                ) && 
                (
                    this.Id == input.Id ||
                    (this.Id != null &&
                        this.Id.Equals(input.Id))
                ) && 
                (
                    this.Logo == input.Logo ||
                    (this.Logo != null &&
                        this.Logo.Equals(input.Logo))
                ) && 
                (
                    this.MainGeoAreaId == input.MainGeoAreaId ||
                    (this.MainGeoAreaId != null &&
                        this.MainGeoAreaId.Equals(input.MainGeoAreaId))
                ) && 
                (
                    this.MemberCount == input.MemberCount ||
                    (this.MemberCount != null &&
                        this.MemberCount.Equals(input.MemberCount))
                ) && 
                (
                    this.MembershipStatus == input.MembershipStatus ||
                    (this.MembershipStatus != null &&
                        this.MembershipStatus.Equals(input.MembershipStatus))
                ) && 
                (
                    this.Name == input.Name ||
                    (this.Name != null &&
                        this.Name.Equals(input.Name))
                ) && 
                (
                    this.ShortName == input.ShortName ||
                    (this.ShortName != null &&
                        this.ShortName.Equals(input.ShortName))
                ) && 
                (
                    this.Visibility == input.Visibility ||
                    (this.Visibility != null &&
                        this.Visibility.Equals(input.Visibility))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Starts at 41 and folds in each non-null property as hash*59 plus its hash, with
            // overflow wrapping instead of throwing. With only Id set, the result is 41*59 +
            // Id.GetHashCode() = 2419 + Id.GetHashCode(). Every property is settable, so the hash
            // changes when the object is mutated.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                if (this.Accessibility != null)
                    hashCode = hashCode * 59 + this.Accessibility.GetHashCode();
                if (this.ContentVisibility != null)
                    hashCode = hashCode * 59 + this.ContentVisibility.GetHashCode();
                // A null Deleted is skipped, not mixed in as zero, so null and false give
                // different hashes.
                if (this.Deleted != null)
                    hashCode = hashCode * 59 + this.Deleted.GetHashCode();
                if (this.Description != null)
                    hashCode = hashCode * 59 + this.Description.GetHashCode();
                if (this.FilterStatus != null)
                    hashCode = hashCode * 59 + this.FilterStatus.GetHashCode();
                // GeoAreaIds contributes through Enumerables.SequenceHashCode. GeoAreaIdsList
                // never contributes, which keeps the hash consistent with Equals.
                if (this.GeoAreaIds != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.GeoAreaIds);
                if (this.Id != null)
                    hashCode = hashCode * 59 + this.Id.GetHashCode();
                if (this.Logo != null)
                    hashCode = hashCode * 59 + this.Logo.GetHashCode();
                if (this.MainGeoAreaId != null)
                    hashCode = hashCode * 59 + this.MainGeoAreaId.GetHashCode();
                if (this.MemberCount != null)
                    hashCode = hashCode * 59 + this.MemberCount.GetHashCode();
                if (this.MembershipStatus != null)
                    hashCode = hashCode * 59 + this.MembershipStatus.GetHashCode();
                if (this.Name != null)
                    hashCode = hashCode * 59 + this.Name.GetHashCode();
                if (this.ShortName != null)
                    hashCode = hashCode * 59 + this.ShortName.GetHashCode();
                if (this.Visibility != null)
                    hashCode = hashCode * 59 + this.Visibility.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <return>Validation Result</return>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // Reports no errors for any instance. The required-property checks exist only in the
            // public constructor, and JSON deserialization uses the protected JsonConstructor,
            // which skips them.
            yield break;
        }

        /// <summary>
        /// Realm's weaving hook for this type, tied to the class by the Woven attribute.
        /// </summary>
        private class RealmHelper : global::Realms.Weaving.IRealmObjectHelper
        {
            [Preserve]
            public RealmHelper()
            {
            }

            public global::Realms.RealmObject CreateInstance()
            {
                // Uses the protected constructor, so instances created here skip the
                // required-property checks.
                return new ClientGroup();
            }

            /// <summary>
            /// Copies the backing-field values into the realm through the property setters, which
            /// write to the realm once target is managed. With skipDefaults true, null strings, a
            /// null list and a null description are left untouched, so values already stored
            /// survive. With skipDefaults false, every field is written, nulls included.
            /// </summary>
            [Preserve]
            public void CopyToRealm(global::Realms.RealmObject instance, bool update, bool skipDefaults)
            {
                var target = (ClientGroup)instance;

                if (!skipDefaults || target._accessibility != null)
                {
                    target.Accessibility = target._accessibility;
                }

                if (!skipDefaults || target._contentVisibility != null)
                {
                    target.ContentVisibility = target._contentVisibility;
                }

                if (!skipDefaults || target._filterStatus != null)
                {
                    target.FilterStatus = target._filterStatus;
                }

                if (!skipDefaults || target._membershipStatus != null)
                {
                    target.MembershipStatus = target._membershipStatus;
                }

                if (!skipDefaults || target._visibility != null)
                {
                    target.Visibility = target._visibility;
                }

                // Deleted and MemberCount are written unconditionally, even when skipDefaults is
                // true, so a null backing value overwrites whatever was stored.
                target.Deleted = target._deleted;
                if (!skipDefaults || target._description != null)
                {
                    target.Description = target._description;
                }

                if (!skipDefaults || target._geoAreaIdsList != null)
                {
                    var existingCollection = target._geoAreaIdsList;
                    // Clearing the cache makes the next GeoAreaIdsList access fetch the realm list
                    // instead of returning the unmanaged list, which existingCollection still
                    // holds.
                    target._geoAreaIdsList = null;
                    if (!skipDefaults)
                    {
                        // Without skipDefaults, the realm list is emptied first so it ends up
                        // equal to the unmanaged list rather than appended to.
                        target.GeoAreaIdsList.Clear();
                    }

                    if (existingCollection != null)
                    {
                        // For example, an unmanaged list [a, b] with skipDefaults false leaves the
                        // managed list as exactly a, b. With skipDefaults true, the entries are
                        // appended after any already stored.
                        for (var i = 0; i < existingCollection.Count; i++)
                        {
                            target.GeoAreaIdsList.Add(existingCollection[i]);
                        }
                    }
                }

                if (!skipDefaults || target._id != null)
                {
                    target.Id = target._id;
                }

                // The logo is added to the same realm first, with the same update flag, so the
                // link set on the next line refers to a realm object.
                if (target._logo != null)
                {
                    target.Realm.Add(target._logo, update);
                }

                // Assigned even when null, which removes any stored logo link regardless of
                // skipDefaults.
                target.Logo = target._logo;
                if (!skipDefaults || target._mainGeoAreaId != null)
                {
                    target.MainGeoAreaId = target._mainGeoAreaId;
                }

                target.MemberCount = target._memberCount;
                if (!skipDefaults || target._name != null)
                {
                    target.Name = target._name;
                }

                if (!skipDefaults || target._shortName != null)
                {
                    target.ShortName = target._shortName;
                }
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                // Returns false with value null for every instance, meaning this type reports no
                // primary key to Realm.
                value = default(object);
                return false;
            }
        }
    }
}
