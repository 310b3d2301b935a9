using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Realms;
using Realms.Weaving;
using de.bravavex.vellania.dd.BaseComponents;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Another person as content shows them: the creator of a post or comment, a group member or
    /// admin, a chat partner. Stored with what links it, under the person's id.
    /// </summary>
    [DataContract]
    [Preserve(AllMembers = true)]
    [Woven(typeof(ClientPersonReference.RealmHelper))]
    public class ClientPersonReference : RealmObject, IEquatable<ClientPersonReference>, IValidatableObject
    {
        /// <summary>
        /// The state of a person's account.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum PersonStatusEnum
        {
            /// <summary>
            /// Enum REGISTERED for value: REGISTERED
            /// </summary>
            [EnumMember(Value = "REGISTERED")]
            REGISTERED = 1,

            /// <summary>
            /// Enum DELETED for value: DELETED
            /// </summary>
            [EnumMember(Value = "DELETED")]
            DELETED = 2,

            /// <summary>
            /// Enum PENSIONER for value: PENSIONER
            /// </summary>
            [EnumMember(Value = "PENSIONER")]
            PENSIONER = 3
        }

        /// <summary>
        /// How the own user filters a person.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum FilterStatusEnum
        {
            /// <summary>
            /// Enum BLOCKED for value: BLOCKED
            /// </summary>
            [EnumMember(Value = "BLOCKED")]
            BLOCKED = 1,

            /// <summary>
            /// Enum FLAGGED for value: FLAGGED
            /// </summary>
            [EnumMember(Value = "FLAGGED")]
            FLAGGED = 2
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPersonReference" /> class.
        /// </summary>
        /// <param name="FirstName">FirstName.</param>
        /// <param name="Id">Id.</param>
        /// <param name="LastName">LastName.</param>
        /// <param name="ProfilePicture">ProfilePicture.</param>
        public ClientPersonReference(string FirstName = null, string Id = null, string LastName = null, MediaItem ProfilePicture = null)
        {
            this.FirstName = FirstName;
            this.Id = Id;
            this.LastName = LastName;
            this.ProfilePicture = ProfilePicture;
        }

        /// <summary>
        /// Realm builds stored objects through this constructor, and callers fill the reference
        /// with an object initializer. [Preserve] keeps the linker from removing it.
        /// </summary>
        [Preserve]
        public ClientPersonReference()
        {
        }

        [Preserve]
        private string filterStatus;
        /// <summary>
        /// How the own user filters this person, as the name of a FilterStatusEnum member; null
        /// when not at all.
        /// </summary>
        [Preserve(AllMembers = true)]
        [WovenProperty]
        [DataMember(Name="filterStatus", EmitDefaultValue=false)]
        public string FilterStatus
        {
            get
            {
                if (this.IsManaged) return this.GetStringValue("FilterStatus");
                else return this.filterStatus;
            }

            set
            {
                if (!this.IsManaged) { this.filterStatus = value; this.RaisePropertyChanged("FilterStatus"); }
                else this.SetStringValue("FilterStatus", value);
            }
        }

        [Preserve]
        private string firstName;
        /// <summary>
        /// Gets or Sets FirstName
        /// </summary>
        [Preserve(AllMembers = true)]
        [WovenProperty]
        [DataMember(Name="firstName", EmitDefaultValue=false)]
        public string FirstName
        {
            get
            {
                if (this.IsManaged) return this.GetStringValue("FirstName");
                else return this.firstName;
            }

            set
            {
                if (!this.IsManaged) { this.firstName = value; this.RaisePropertyChanged("FirstName"); }
                else this.SetStringValue("FirstName", value);
            }
        }

        [Preserve]
        private string id;
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [Preserve(AllMembers = true)]
        [WovenProperty]
        [DataMember(Name="id", EmitDefaultValue=false)]
        [PrimaryKey]
        public string Id
        {
            get
            {
                if (this.IsManaged) return this.GetStringValue("Id");
                else return this.id;
            }

            set
            {
                if (!this.IsManaged) { this.id = value; this.RaisePropertyChanged("Id"); }
                else this.SetStringValueUnique("Id", value);
            }
        }

        [Preserve]
        private string lastName;
        /// <summary>
        /// Gets or Sets LastName
        /// </summary>
        [Preserve(AllMembers = true)]
        [WovenProperty]
        [DataMember(Name="lastName", EmitDefaultValue=false)]
        public string LastName
        {
            get
            {
                if (this.IsManaged) return this.GetStringValue("LastName");
                else return this.lastName;
            }

            set
            {
                if (!this.IsManaged) { this.lastName = value; this.RaisePropertyChanged("LastName"); }
                else this.SetStringValue("LastName", value);
            }
        }

        [Preserve]
        private MediaItem profilePicture;
        /// <summary>
        /// Gets or Sets ProfilePicture
        /// </summary>
        [Preserve(AllMembers = true)]
        [WovenProperty]
        [DataMember(Name="profilePicture", EmitDefaultValue=false)]
        public MediaItem ProfilePicture
        {
            get
            {
                if (this.IsManaged) return this.GetObjectValue<MediaItem>("ProfilePicture");
                else return this.profilePicture;
            }

            set
            {
                if (!this.IsManaged) { this.profilePicture = value; this.RaisePropertyChanged("ProfilePicture"); }
                else this.SetObjectValue("ProfilePicture", value);
            }
        }

        [Preserve]
        private string status;
        /// <summary>
        /// The state of the person's account, as the name of a PersonStatusEnum member.
        /// </summary>
        [Preserve(AllMembers = true)]
        [WovenProperty]
        [DataMember(Name="status", EmitDefaultValue=false)]
        public string Status
        {
            get
            {
                if (this.IsManaged) return this.GetStringValue("Status");
                else return this.status;
            }

            set
            {
                if (!this.IsManaged) { this.status = value; this.RaisePropertyChanged("Status"); }
                else this.SetStringValue("Status", value);
            }
        }

        /// <summary>
        /// Typed view of <see cref="Status"/>; null when the status is unset or unknown.
        /// </summary>
        [Ignored]
        [JsonIgnore]
        public PersonStatusEnum? StatusEnumValue
        {
            get { return this.Status.ToNullableEnum<PersonStatusEnum>(null); }
            set { this.Status = value?.ToString(); }
        }

        /// <summary>
        /// Typed view of <see cref="FilterStatus"/>; null when the person is not filtered.
        /// </summary>
        [Ignored]
        [JsonIgnore]
        public FilterStatusEnum? FilterStatusEnumValue
        {
            get { return this.FilterStatus.ToNullableEnum<FilterStatusEnum>(null); }
            set { this.FilterStatus = value?.ToString(); }
        }

        /// <summary>
        /// First and last name with a space between; an unset part is empty.
        /// </summary>
        [Ignored]
        [JsonIgnore]
        public string FullName
        {
            get { return this.FirstName + " " + this.LastName; }
        }

        /// <summary>
        /// Linked through the [Woven] attribute: creates instances and copies the fields of an
        /// object that has just been added into the database.
        /// </summary>
        private class RealmHelper : IRealmObjectHelper
        {
            [Preserve]
            public RealmHelper()
            {
            }

            public RealmObject CreateInstance()
            {
                return new ClientPersonReference();
            }

            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                // The object is managed here, so each setter writes the database. The picture is
                // added before it is linked; a null picture clears the stored link.
                var obj = (ClientPersonReference)instance;
                if (!skipDefaults || obj.filterStatus != null)
                {
                    obj.FilterStatus = obj.filterStatus;
                }
                if (!skipDefaults || obj.firstName != null)
                {
                    obj.FirstName = obj.firstName;
                }
                if (!skipDefaults || obj.lastName != null)
                {
                    obj.LastName = obj.lastName;
                }
                if (obj.profilePicture != null)
                {
                    obj.Realm.Add(obj.profilePicture, update);
                }
                obj.ProfilePicture = obj.profilePicture;
                if (!skipDefaults || obj.status != null)
                {
                    obj.Status = obj.status;
                }
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                var obj = (ClientPersonReference)instance;
                value = obj.Id;
                return true;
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
            sb.Append("  FilterStatus: ").Append(FilterStatus).Append("\n");
            sb.Append("  FirstName: ").Append(FirstName).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  LastName: ").Append(LastName).Append("\n");
            sb.Append("  ProfilePicture: ").Append(ProfilePicture).Append("\n");
            sb.Append("  Status: ").Append(Status).Append("\n");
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
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as ClientPersonReference);
        }

        /// <summary>
        /// Returns true if ClientPersonReference instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientPersonReference to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientPersonReference input)
        {
            if (input == null)
                return false;

            return 
                (
                    this.FilterStatus == input.FilterStatus ||
                    (this.FilterStatus != null &&
                    this.FilterStatus.Equals(input.FilterStatus))
                ) && 
                (
                    this.FirstName == input.FirstName ||
                    (this.FirstName != null &&
                    this.FirstName.Equals(input.FirstName))
                ) && 
                (
                    this.Id == input.Id ||
                    (this.Id != null &&
                    this.Id.Equals(input.Id))
                ) && 
                (
                    this.LastName == input.LastName ||
                    (this.LastName != null &&
                    this.LastName.Equals(input.LastName))
                ) && 
                (
                    this.ProfilePicture == input.ProfilePicture ||
                    (this.ProfilePicture != null &&
                    this.ProfilePicture.Equals(input.ProfilePicture))
                ) && 
                (
                    this.Status == input.Status ||
                    (this.Status != null &&
                    this.Status.Equals(input.Status))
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
                if (this.FilterStatus != null)
                    hashCode = hashCode * 59 + this.FilterStatus.GetHashCode();
                if (this.FirstName != null)
                    hashCode = hashCode * 59 + this.FirstName.GetHashCode();
                if (this.Id != null)
                    hashCode = hashCode * 59 + this.Id.GetHashCode();
                if (this.LastName != null)
                    hashCode = hashCode * 59 + this.LastName.GetHashCode();
                if (this.ProfilePicture != null)
                    hashCode = hashCode * 59 + this.ProfilePicture.GetHashCode();
                if (this.Status != null)
                    hashCode = hashCode * 59 + this.Status.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            yield break;
        }
    }
}
