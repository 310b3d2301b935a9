using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text;
using IO.Swagger.Client;
using Newtonsoft.Json;
using Realms;
using Realms.Weaving;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Reference to a ClientPerson: User or Supporter
    /// </summary>
    [DataContract]
    [Preserve(AllMembers = true)]
    [Woven(typeof(ClientContactPerson.RealmHelper))]
    public class ClientContactPerson : RealmObject, IEquatable<ClientContactPerson>, IValidatableObject
    {
        /// <summary>
        /// While the object is not yet managed by a Realm, the properties read and write these
        /// fields. Once it is managed they go to Realm storage instead, and CopyToRealm moves these
        /// values over at that point.
        /// </summary>
        private string emailBacking;
        private string firstNameBacking;
        private string idBacking;
        private string lastNameBacking;
        private string phoneNumberBacking;
        private MediaItem profilePictureBacking;
        private bool isdefaultsupporterBacking;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientContactPerson" /> class.
        /// </summary>
        /// <param name="firstName">firstName (required).</param>
        /// <param name="id">id (required).</param>
        /// <param name="lastName">lastName (required).</param>
        /// <param name="profilePicture">The profile picture of the contact person..</param>
        public ClientContactPerson(string FirstName = default(string), string Id = default(string), string LastName = default(string), MediaItem ProfilePicture = default(MediaItem))
        {
            // Email, PhoneNumber and IsDefaultSupporter are not parameters here, so they stay null
            // or false until set separately.
            this.FirstName = FirstName;
            this.Id = Id;
            this.LastName = LastName;
            this.ProfilePicture = ProfilePicture;
        }

        /// <summary>
        /// Initializes a new, empty instance of the <see cref="ClientContactPerson" /> class.
        /// </summary>
        [Preserve]
        public ClientContactPerson()
        {
        }

        /// <summary>
        /// Gets or Sets Email
        /// </summary>
        [DataMember(Name = "email", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public string Email
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("Email");
                }

                return emailBacking;
            }

            set
            {
                if (!IsManaged)
                {
                    emailBacking = value;
                    RaisePropertyChanged("Email");
                    return;
                }

                SetStringValue("Email", value);
            }
        }

        /// <summary>
        /// Gets or Sets FirstName
        /// </summary>
        [DataMember(Name = "firstName", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public string FirstName
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("FirstName");
                }

                return firstNameBacking;
            }

            set
            {
                if (!IsManaged)
                {
                    firstNameBacking = value;
                    RaisePropertyChanged("FirstName");
                    return;
                }

                SetStringValue("FirstName", value);
            }
        }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        [Preserve]
        [PrimaryKey]
        [WovenProperty]
        public string Id
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("Id");
                }

                return idBacking;
            }

            set
            {
                if (!IsManaged)
                {
                    idBacking = value;
                    RaisePropertyChanged("Id");
                    return;
                }

                // Id is the primary key, so the managed path goes through the unique setter rather
                // than SetStringValue.
                SetStringValueUnique("Id", value);
            }
        }

        /// <summary>
        /// Gets or Sets LastName
        /// </summary>
        [DataMember(Name = "lastName", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public string LastName
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("LastName");
                }

                return lastNameBacking;
            }

            set
            {
                if (!IsManaged)
                {
                    lastNameBacking = value;
                    RaisePropertyChanged("LastName");
                    return;
                }

                SetStringValue("LastName", value);
            }
        }

        /// <summary>
        /// Gets or Sets PhoneNumber
        /// </summary>
        [DataMember(Name = "phoneNumber", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public string PhoneNumber
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("PhoneNumber");
                }

                return phoneNumberBacking;
            }

            set
            {
                if (!IsManaged)
                {
                    phoneNumberBacking = value;
                    RaisePropertyChanged("PhoneNumber");
                    return;
                }

                SetStringValue("PhoneNumber", value);
            }
        }

        /// <summary>
        /// The profile picture of the contact person.
        /// </summary>
        /// <value>The profile picture of the contact person.</value>
        [DataMember(Name = "profilePicture", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public MediaItem ProfilePicture
        {
            get
            {
                if (IsManaged)
                {
                    return GetObjectValue<MediaItem>("ProfilePicture");
                }

                return profilePictureBacking;
            }

            set
            {
                if (!IsManaged)
                {
                    profilePictureBacking = value;
                    RaisePropertyChanged("ProfilePicture");
                    return;
                }

                SetObjectValue<MediaItem>("ProfilePicture", value);
            }
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientPersonReference {\n");
            sb.Append("  FirstName: ").Append(FirstName).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  LastName: ").Append(LastName).Append("\n");
            sb.Append("  ProfilePicture: ").Append(ProfilePicture).Append("\n");
            sb.Append("  Email: ").Append(Email).Append("\n");
            sb.Append("  PhoneNumber: ").Append(PhoneNumber).Append("\n");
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
        /// <param name="obj"></param>
        /// <returns>boolean</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as ClientContactPerson);
        }

        /// <summary>
        /// Returns true if ClientContactPerson instances are equal
        /// </summary>
        /// <param name="other">Instance of ClientContactPerson to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientContactPerson other)
        {
            if (other == null)
                return false;

            // Only FirstName, Id, LastName and ProfilePicture are compared. Two contacts that
            // differ only in Email, PhoneNumber or IsDefaultSupporter are equal. A pair counts as
            // equal when both sides are null.
            return
                (
                    FirstName == other.FirstName ||
                    FirstName != null &&
                    FirstName.Equals(other.FirstName)
                ) &&
                (
                    Id == other.Id ||
                    Id != null &&
                    Id.Equals(other.Id)
                ) &&
                (
                    LastName == other.LastName ||
                    LastName != null &&
                    LastName.Equals(other.LastName)
                ) &&
                (
                    ProfilePicture == other.ProfilePicture ||
                    ProfilePicture != null &&
                    ProfilePicture.Equals(other.ProfilePicture)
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
                // This uses the same four fields as Equals, so equal contacts hash alike. A null
                // field is skipped rather than mixed in. With all four null the result is 41; with
                // only FirstName set it is 41 * 59 + its hash, i.e. 2419 + hash. The result
                // changes when any of these properties changes, so an instance should not be
                // modified while it is a key in a hash-based collection.
                var hash = 41;
                // Suitable nullity checks etc, of course :)
                if (FirstName != null)
                {
                    // ReSharper disable once NonReadonlyMemberInGetHashCode
                    hash = hash * 59 + FirstName.GetHashCode();
                }

                if (Id != null)
                {
                    hash = hash * 59 + Id.GetHashCode();
                }

                if (LastName != null)
                {
                    hash = hash * 59 + LastName.GetHashCode();
                }

                if (ProfilePicture != null)
                {
                    hash = hash * 59 + ProfilePicture.GetHashCode();
                }

                return hash;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // This returns an empty sequence, so validation never reports an error for this type.
            yield break;
        }


        /// <summary>
        /// The full name of the ClientContact person
        /// </summary>
        /// <value>The name of the contact person.</value>
        [Ignored]
        [JsonIgnore]
        public string FullName => FirstName + " " + LastName;


        /// <summary>
        /// Gets or Sets IsDefaultSupporter
        /// </summary>
        [JsonIgnore]
        [Preserve]
        [WovenProperty]
        public bool IsDefaultSupporter
        {
            // This flag has no DataMember and is JsonIgnored. It is stored in Realm but is never
            // read from or written to JSON.
            get
            {
                if (IsManaged)
                {
                    return GetBooleanValue("IsDefaultSupporter");
                }

                return isdefaultsupporterBacking;
            }

            set
            {
                if (!IsManaged)
                {
                    isdefaultsupporterBacking = value;
                    RaisePropertyChanged("IsDefaultSupporter");
                    return;
                }

                SetBooleanValue("IsDefaultSupporter", value);
            }
        }

        /// <summary>
        /// Prepare this ClientContactPerson for saving to Realm by converting the lists and enums
        /// of its profile picture to Realm-compatible versions.
        /// </summary>
        /// <returns>This object.</returns>
        public ClientContactPerson PrepareForRealm()
        {
            // A contact without a profile picture is returned unchanged. Returning this lets the
            // call be chained into the Realm add. Call it before the object is added, because
            // CopyToRealm adds the picture as it stands at that moment.
            ProfilePicture?.populateRealmCompatibleListsAndEnums();
            return this;
        }


        /// <summary>
        /// Internal class responsible creating ClientContactPerson instances and copying values to a realm without generic type information.
        /// </summary>
        private class RealmHelper : IRealmObjectHelper
        {
            /// <summary>
            /// Preserve keeps this constructor through linking, because the helper is referenced
            /// only by type from the Woven attribute.
            /// </summary>
            [Preserve]
            public RealmHelper()
            {
            }

            public RealmObject CreateInstance()
            {
                return new ClientContactPerson();
            }

            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                // By the time this runs, obj is already attached to a Realm, so each setter below
                // takes the managed path and stores the backing-field value. With skipDefaults,
                // null strings and a false flag are not written. Id is not copied here; it is
                // reported through TryGetPrimaryKeyValue.
                var obj = (ClientContactPerson) instance;
                if (!skipDefaults || obj.emailBacking != null)
                    obj.Email = obj.emailBacking;
                if (!skipDefaults || obj.firstNameBacking != null)
                    obj.FirstName = obj.firstNameBacking;
                if (!skipDefaults || obj.lastNameBacking != null)
                    obj.LastName = obj.lastNameBacking;
                if (!skipDefaults || obj.phoneNumberBacking != null)
                    obj.PhoneNumber = obj.phoneNumberBacking;
                // The picture is added to the same Realm with the same update flag before it is
                // linked, so the link refers to a managed object. The link itself is assigned even
                // when null, whatever skipDefaults is.
                if (obj.profilePictureBacking != null)
                    obj.Realm.Add(obj.profilePictureBacking, update);
                obj.ProfilePicture = obj.profilePictureBacking;
                if (!skipDefaults || obj.isdefaultsupporterBacking != default)
                    obj.IsDefaultSupporter = obj.isdefaultsupporterBacking;
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                var obj = (ClientContactPerson) instance;
                // This always reports a key, even when Id is null.
                value = obj.Id;
                return true;
            }
        }
    }
}
