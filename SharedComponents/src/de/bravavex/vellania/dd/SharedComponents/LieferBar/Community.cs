/*
 * Community is a record that the Realm database can store and that is also read and written as
 * JSON under the DataMember names. Each property has two modes. While the object is unmanaged, it
 * reads and writes a private backing field and raises a change notification. Once the object is
 * managed, it reads and writes through the RealmObject storage accessors instead. The nested
 * RealmHelper creates blank instances and, in CopyToRealm, moves the backing-field values into
 * managed storage. Nested objects are added to the realm before they are linked. The public
 * constructor requires seven values to be non-null. Equality and the hash code cover all nine
 * properties.
 */
namespace de.bravavex.vellania.dd.SharedComponents.LieferBar
{
    using System;
    using System.Linq;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using OpenAPIDateConverter = IO.Swagger.Client.OpenAPIDateConverter;

    /// <summary>
    /// Community
    /// </summary>
    [DataContract]
    [Realms.Preserve(AllMembers = true)]
    [Realms.Woven(typeof(Community.RealmHelper))]
    public class Community : Realms.RealmObject, IEquatable<Community>, IValidatableObject
    {
        /// <summary>
        /// These fields hold the values only while the object is unmanaged. After the object
        /// becomes managed, the properties ignore them, and CopyToRealm reads them to fill in the
        /// stored values.
        /// </summary>
        private long? _created;
        private string _id;
        private string _name;
        private IO.Swagger.Model.MediaItem _profilePicture;
        private string _shopUrl;
        private string _shopSessionUrl;
        private string _webappUrl;
        private IO.Swagger.Model.GPSLocation _center;
        private IO.Swagger.Model.BoundingBox _boundingBox;

        /// <summary>
        /// Initializes a new instance of the <see cref="Community" /> class.
        /// </summary>
        [Newtonsoft.Json.JsonConstructorAttribute]
        [Realms.Preserve]
        protected Community() 
        { 
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Community" /> class.
        /// </summary>
        /// <param name="Created">Timestamp when this entity was created..</param>
        /// <param name="Id">Alphanumerical id of the Community..</param>
        /// <param name="Name">The name of the Community. (required).</param>
        /// <param name="ProfilePicture">ProfilePicture (required).</param>
        /// <param name="ShopUrl">The URL of the shop system for this community. (required).</param>
        /// <param name="ShopSessionUrl">The URL to start a session on the shop. (required).</param>
        /// <param name="WebappUrl">The URL of the webapp for this community. (required).</param>
        /// <param name="Center">Center (required).</param>
        /// <param name="BoundingBox">BoundingBox (required).</param>
        public Community(long? Created = default, string Id = null, string Name = null, IO.Swagger.Model.MediaItem ProfilePicture = null, string ShopUrl = null, string ShopSessionUrl = null, string WebappUrl = null, IO.Swagger.Model.GPSLocation Center = null, IO.Swagger.Model.BoundingBox BoundingBox = null)
        {
            // to ensure "Name" is required (not null)
            if (Name == null) {
                // The required values are checked in a fixed order: Name, ProfilePicture, ShopUrl,
                // ShopSessionUrl, WebappUrl, Center, BoundingBox. Only the first null one is
                // reported. For example, if both Name and Center are null, the message names Name,
                // and no instance is returned.
                throw new InvalidDataException("Name is a required property for Community and cannot be null");
            } else {
                this.Name = Name;
            }
            
            // to ensure "ProfilePicture" is required (not null)
            if (ProfilePicture == null) {
                throw new InvalidDataException("ProfilePicture is a required property for Community and cannot be null");
            } else {
                this.ProfilePicture = ProfilePicture;
            }
            
            // to ensure "ShopUrl" is required (not null)
            if (ShopUrl == null) {
                throw new InvalidDataException("ShopUrl is a required property for Community and cannot be null");
            } else {
                this.ShopUrl = ShopUrl;
            }
            
            // to ensure "ShopSessionUrl" is required (not null)
            if (ShopSessionUrl == null) {
                throw new InvalidDataException("ShopSessionUrl is a required property for Community and cannot be null");
            } else {
                this.ShopSessionUrl = ShopSessionUrl;
            }
            
            // to ensure "WebappUrl" is required (not null)
            if (WebappUrl == null) {
                throw new InvalidDataException("WebappUrl is a required property for Community and cannot be null");
            } else {
                this.WebappUrl = WebappUrl;
            }
            
            // to ensure "Center" is required (not null)
            if (Center == null) {
                throw new InvalidDataException("Center is a required property for Community and cannot be null");
            } else {
                this.Center = Center;
            }
            
            // to ensure "BoundingBox" is required (not null)
            if (BoundingBox == null) {
                throw new InvalidDataException("BoundingBox is a required property for Community and cannot be null");
            } else {
                this.BoundingBox = BoundingBox;
            }
            
            // Created and Id are optional, so they are assigned without a null check. A Community
            // built with the defaults for both has a null Created and a null Id.
            this.Created = Created;
            this.Id = Id;
        }

        /// <summary>
        /// Only ProfilePicture gets the call passed down, and only when it is not null. Center and
        /// BoundingBox are not touched here.
        /// </summary>
        public void populateRealmCompatibleListsAndEnums()
        {
            if (this.ProfilePicture != null) {
                this.ProfilePicture.populateRealmCompatibleListsAndEnums();
            }
        }
        
        /// <summary>
        /// Timestamp when this entity was created.
        /// </summary>
        /// <value>Timestamp when this entity was created.</value>
        [DataMember(Name="created", EmitDefaultValue=false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public long? Created
        {
            get
            {
                // In managed mode the value comes back as a nullable RealmInteger<long> and is
                // unwrapped. A stored null stays null, and a stored 5 is returned as 5L.
                if (base.IsManaged)
                {
                    var realmInt = base.GetNullableRealmIntegerValue<long>("Created");
                    return realmInt == null ? (long?)null : (long)realmInt.Value;
                }
                else
                {
                    return this._created;
                }
            }
            set
            {
                if (base.IsManaged)
                {
                    // This mirrors the getter. A non-null value is wrapped in a RealmInteger<long>
                    // before it is stored, and null is stored as null.
                    base.SetNullableRealmIntegerValue<long>("Created", value == null ? (Realms.RealmInteger<long>?)null : (Realms.RealmInteger<long>)value.Value);
                }
                else
                {
                    this._created = value;
                    // Only the unmanaged branch raises PropertyChanged itself. The managed branch
                    // only writes through the base accessor.
                    RaisePropertyChanged();
                }
            }
        }
        
        /// <summary>
        /// Alphanumerical id of the Community.
        /// </summary>
        /// <value>Alphanumerical id of the Community.</value>
        [Realms.PrimaryKey]
        [DataMember(Name="id", EmitDefaultValue=false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public string Id
        {
            get
            {
                if (base.IsManaged)
                {
                    // The column name "Id" passed to the accessor has to match the property name.
                    // This holds for every accessor in this class.
                    return base.GetStringValue("Id");
                }
                else
                {
                    return this._id;
                }
            }
            set
            {
                if (base.IsManaged)
                {
                    // Id carries the PrimaryKey attribute, so the managed setter uses the unique
                    // variant of the string setter rather than SetStringValue.
                    base.SetStringValueUnique("Id", value);
                }
                else
                {
                    this._id = value;
                    RaisePropertyChanged();
                }
            }
        }
        
        /// <summary>
        /// The name of the Community.
        /// </summary>
        /// <value>The name of the Community.</value>
        [DataMember(Name="name", EmitDefaultValue=false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public string Name
        {
            get
            {
                if (base.IsManaged)
                {
                    // Name uses the same pattern as the other string properties: the stored column
                    // when managed, and _name when not.
                    return base.GetStringValue("Name");
                }
                else
                {
                    return this._name;
                }
            }
            set
            {
                if (base.IsManaged)
                {
                    base.SetStringValue("Name", value);
                }
                else
                {
                    this._name = value;
                    RaisePropertyChanged();
                }
            }
        }
        
        /// <summary>
        /// Gets or Sets ProfilePicture
        /// </summary>
        [DataMember(Name="profilePicture", EmitDefaultValue=false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public IO.Swagger.Model.MediaItem ProfilePicture
        {
            get
            {
                if (base.IsManaged)
                {
                    // In managed mode this returns the linked MediaItem object that is held in the
                    // realm, not the _profilePicture field.
                    return base.GetObjectValue<IO.Swagger.Model.MediaItem>("ProfilePicture");
                }
                else
                {
                    return this._profilePicture;
                }
            }
            set
            {
                if (base.IsManaged)
                {
                    // The object setter stores a link to a MediaItem. CopyToRealm adds a non-null
                    // MediaItem to the realm before it reaches this setter.
                    base.SetObjectValue<IO.Swagger.Model.MediaItem>("ProfilePicture", value);
                }
                else
                {
                    this._profilePicture = value;
                    RaisePropertyChanged();
                }
            }
        }
        
        /// <summary>
        /// The URL of the shop system for this community.
        /// </summary>
        /// <value>The URL of the shop system for this community.</value>
        [DataMember(Name="shopUrl", EmitDefaultValue=false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public string ShopUrl
        {
            get
            {
                if (base.IsManaged)
                {
                    return base.GetStringValue("ShopUrl");
                }
                else
                {
                    return this._shopUrl;
                }
            }
            set
            {
                if (base.IsManaged)
                {
                    base.SetStringValue("ShopUrl", value);
                }
                else
                {
                    this._shopUrl = value;
                    RaisePropertyChanged();
                }
            }
        }
        
        /// <summary>
        /// The URL to start a session on the shop.
        /// </summary>
        /// <value>The URL to start a session on the shop.</value>
        [DataMember(Name="shopSessionUrl", EmitDefaultValue=false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public string ShopSessionUrl
        {
            get
            {
                if (base.IsManaged)
                {
                    return base.GetStringValue("ShopSessionUrl");
                }
                else
                {
                    return this._shopSessionUrl;
                }
            }
            set
            {
                if (base.IsManaged)
                {
                    base.SetStringValue("ShopSessionUrl", value);
                }
                else
                {
                    this._shopSessionUrl = value;
                    RaisePropertyChanged();
                }
            }
        }
        
        /// <summary>
        /// The URL of the webapp for this community.
        /// </summary>
        /// <value>The URL of the webapp for this community.</value>
        [DataMember(Name="webappUrl", EmitDefaultValue=false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public string WebappUrl
        {
            get
            {
                if (base.IsManaged)
                {
                    return base.GetStringValue("WebappUrl");
                }
                else
                {
                    return this._webappUrl;
                }
            }
            set
            {
                if (base.IsManaged)
                {
                    base.SetStringValue("WebappUrl", value);
                }
                else
                {
                    this._webappUrl = value;
                    RaisePropertyChanged();
                }
            }
        }
        
        /// <summary>
        /// Gets or Sets Center
        /// </summary>
        [DataMember(Name="center", EmitDefaultValue=false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public IO.Swagger.Model.GPSLocation Center
        {
            get
            {
                if (base.IsManaged)
                {
                    // Center is read as a linked GPSLocation object in managed mode, in the same
                    // way as ProfilePicture.
                    return base.GetObjectValue<IO.Swagger.Model.GPSLocation>("Center");
                }
                else
                {
                    return this._center;
                }
            }
            set
            {
                if (base.IsManaged)
                {
                    base.SetObjectValue<IO.Swagger.Model.GPSLocation>("Center", value);
                }
                else
                {
                    this._center = value;
                    RaisePropertyChanged();
                }
            }
        }
        
        /// <summary>
        /// Gets or Sets BoundingBox
        /// </summary>
        [DataMember(Name="boundingBox", EmitDefaultValue=false)]
        [Realms.Preserve]
        [Realms.WovenProperty]
        public IO.Swagger.Model.BoundingBox BoundingBox
        {
            get
            {
                if (base.IsManaged)
                {
                    // BoundingBox is read as a linked BoundingBox object in managed mode, in the
                    // same way as ProfilePicture and Center.
                    return base.GetObjectValue<IO.Swagger.Model.BoundingBox>("BoundingBox");
                }
                else
                {
                    return this._boundingBox;
                }
            }
            set
            {
                if (base.IsManaged)
                {
                    base.SetObjectValue<IO.Swagger.Model.BoundingBox>("BoundingBox", value);
                }
                else
                {
                    this._boundingBox = value;
                    RaisePropertyChanged();
                }
            }
        }
        
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Each value goes through StringBuilder.Append. A null property, such as a missing
            // Created, adds nothing after its label, and nested objects appear through their own
            // ToString.
            var sb = new StringBuilder();
            sb.Append("class Community {\n");
            sb.Append("  Created: ").Append(Created).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  ProfilePicture: ").Append(ProfilePicture).Append("\n");
            sb.Append("  ShopUrl: ").Append(ShopUrl).Append("\n");
            sb.Append("  ShopSessionUrl: ").Append(ShopSessionUrl).Append("\n");
            sb.Append("  WebappUrl: ").Append(WebappUrl).Append("\n");
            sb.Append("  Center: ").Append(Center).Append("\n");
            sb.Append("  BoundingBox: ").Append(BoundingBox).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Newtonsoft.Json honours the DataContract and DataMember attributes. Properties come
            // out under their lower-camel names, and null members are left out because
            // EmitDefaultValue is false.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // If obj is not a Community, the cast gives null, and the typed Equals returns false
            // for null.
            return this.Equals(obj as Community);
        }

        /// <summary>
        /// Returns true if Community instances are equal
        /// </summary>
        /// <param name="other">Instance of Community to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Community other)
        {
            if (other == null)
                return false;

            // Each property matches when the == test passes or when the left value is non-null and
            // its Equals agrees. Both being null passes the == test. If only one side is null, the
            // property does not match. For example, Created 5 against 5 matches by value, and
            // Created null against 5 fails both tests. The nested objects ProfilePicture, Center
            // and BoundingBox are compared with their own Equals.
            return 
                (
                    this.Created == other.Created ||
                    this.Created != null &&
                    this.Created.Equals(other.Created)
                ) && 
                (
                    this.Id == other.Id ||
                    this.Id != null &&
                    this.Id.Equals(other.Id)
                ) && 
                (
                    this.Name == other.Name ||
                    this.Name != null &&
                    this.Name.Equals(other.Name)
                ) && 
                (
                    this.ProfilePicture == other.ProfilePicture ||
                    this.ProfilePicture != null &&
                    this.ProfilePicture.Equals(other.ProfilePicture)
                ) && 
                (
                    this.ShopUrl == other.ShopUrl ||
                    this.ShopUrl != null &&
                    this.ShopUrl.Equals(other.ShopUrl)
                ) && 
                (
                    this.ShopSessionUrl == other.ShopSessionUrl ||
                    this.ShopSessionUrl != null &&
                    this.ShopSessionUrl.Equals(other.ShopSessionUrl)
                ) && 
                (
                    this.WebappUrl == other.WebappUrl ||
                    this.WebappUrl != null &&
                    this.WebappUrl.Equals(other.WebappUrl)
                ) && 
                (
                    this.Center == other.Center ||
                    this.Center != null &&
                    this.Center.Equals(other.Center)
                ) && 
                (
                    this.BoundingBox == other.BoundingBox ||
                    this.BoundingBox != null &&
                    this.BoundingBox.Equals(other.BoundingBox)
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
                // The hash starts at 41. For each non-null property, the current value is
                // multiplied by 59 and that property's hash is added. Null properties are skipped.
                // For example, if only Name were set, the result would be 41*59 +
                // Name.GetHashCode() = 2419 + that hash. Arithmetic inside unchecked wraps instead
                // of throwing.
                int hash = 41;
                
                if (this.Created != null)
                    hash = hash * 59 + this.Created.GetHashCode();
                
                if (this.Id != null)
                    hash = hash * 59 + this.Id.GetHashCode();
                
                if (this.Name != null)
                    hash = hash * 59 + this.Name.GetHashCode();
                
                if (this.ProfilePicture != null)
                    hash = hash * 59 + this.ProfilePicture.GetHashCode();
                
                if (this.ShopUrl != null)
                    hash = hash * 59 + this.ShopUrl.GetHashCode();
                
                if (this.ShopSessionUrl != null)
                    hash = hash * 59 + this.ShopSessionUrl.GetHashCode();
                
                if (this.WebappUrl != null)
                    hash = hash * 59 + this.WebappUrl.GetHashCode();
                
                if (this.Center != null)
                    hash = hash * 59 + this.Center.GetHashCode();
                
                if (this.BoundingBox != null)
                    hash = hash * 59 + this.BoundingBox.GetHashCode();
                
                return hash;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        public IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> Validate(ValidationContext validationContext)
        {
            // No rules are checked here. The sequence is always empty, so DataAnnotations
            // validation reports no errors for a Community.
            yield break;
        }

        /// <summary>
        /// The Realms.Woven attribute on Community names this type. It supplies new instances, the
        /// copy of values into a realm, and the primary key.
        /// </summary>
        private class RealmHelper : Realms.Weaving.IRealmObjectHelper
        {
            [Realms.Preserve]
            public RealmHelper()
            {
            }

            /// <summary>
            /// This uses the protected parameterless constructor. The required-value checks of the
            /// public constructor do not run, and every field starts as null.
            /// </summary>
            public Realms.RealmObject CreateInstance() => new Community();

            [Realms.Preserve]
            public void CopyToRealm(Realms.RealmObject instance, bool update, bool skipDefaults)
            {
                // The property setters used below write into managed storage, while the values are
                // read from the backing fields. Created is always copied. Id is not assigned here;
                // its value is reported through TryGetPrimaryKeyValue.
                var typedInstance = (Community)instance;
                typedInstance.Created = typedInstance._created;
                // When skipDefaults is true and the field is null, the string setter is skipped,
                // so the stored value is left as it is. When skipDefaults is false, null is
                // written. ShopUrl, ShopSessionUrl and WebappUrl below follow the same rule.
                if (!skipDefaults || typedInstance._name != null)
                {
                    typedInstance.Name = typedInstance._name;
                }
                // The nested MediaItem is added to the realm first, passing the update flag on.
                // The link assignment two lines later then refers to an object that is already in
                // the realm.
                if (typedInstance._profilePicture != null)
                {
                    typedInstance.Realm.Add<IO.Swagger.Model.MediaItem>(typedInstance._profilePicture, update);
                }
                // This assignment runs even when _profilePicture is null. Center and BoundingBox
                // below behave the same way.
                typedInstance.ProfilePicture = typedInstance._profilePicture;
                if (!skipDefaults || typedInstance._shopUrl != null)
                {
                    typedInstance.ShopUrl = typedInstance._shopUrl;
                }
                if (!skipDefaults || typedInstance._shopSessionUrl != null)
                {
                    typedInstance.ShopSessionUrl = typedInstance._shopSessionUrl;
                }
                if (!skipDefaults || typedInstance._webappUrl != null)
                {
                    typedInstance.WebappUrl = typedInstance._webappUrl;
                }
                if (typedInstance._center != null)
                {
                    // Center follows the same add-then-link order as ProfilePicture and passes the
                    // same update flag.
                    typedInstance.Realm.Add<IO.Swagger.Model.GPSLocation>(typedInstance._center, update);
                }
                typedInstance.Center = typedInstance._center;
                if (typedInstance._boundingBox != null)
                {
                    // BoundingBox also follows the add-then-link order and is the last value
                    // copied.
                    typedInstance.Realm.Add<IO.Swagger.Model.BoundingBox>(typedInstance._boundingBox, update);
                }
                typedInstance.BoundingBox = typedInstance._boundingBox;
            }

            [Realms.Preserve]
            public bool TryGetPrimaryKeyValue(Realms.RealmObject instance, out object value)
            {
                var typedInstance = (Community)instance;
                // The primary key reported to Realm is the Id property. The method returns true
                // even when Id is null.
                value = typedInstance.Id;
                return true;
            }
        }
    }
}
