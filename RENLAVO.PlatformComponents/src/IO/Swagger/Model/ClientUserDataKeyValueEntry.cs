using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Realms;
using Realms.Weaving;

namespace IO.Swagger.Model
{
    /// <summary>
    /// One value the user keeps on the server, under a key within a category (for example which
    /// posts were read). Stored under its category and key together.
    /// </summary>
    [DataContract]
    [Preserve(AllMembers = true)]
    [Woven(typeof(ClientUserDataKeyValueEntry.RealmHelper))]
    public class ClientUserDataKeyValueEntry : RealmObject, IEquatable<ClientUserDataKeyValueEntry>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientUserDataKeyValueEntry" /> class.
        /// </summary>
        /// <param name="Key">Key.</param>
        /// <param name="Value">Value.</param>
        public ClientUserDataKeyValueEntry(string Key = null, string Value = null)
        {
            this.Key = Key;
            this.Value = Value;
        }

        /// <summary>
        /// Realm builds stored objects through this constructor. [Preserve] keeps the linker from
        /// removing it.
        /// </summary>
        [Preserve]
        public ClientUserDataKeyValueEntry()
        {
        }

        /// <summary>
        /// The primary key: category and key joined by "/", so storing an entry again replaces
        /// the stored one. Read from the database once the entry is managed.
        /// </summary>
        [Preserve(AllMembers = true)]
        [WovenProperty]
        [PrimaryKey]
        [JsonIgnore]
        public string Id
        {
            get
            {
                if (this.IsManaged) return this.GetStringValue("Id");
                else return this.Category + "/" + this.Key;
            }
        }

        [Preserve]
        private string category;
        /// <summary>
        /// The category the entry belongs to. The server's answer does not carry it: the service
        /// sets it from the category it asked for, before storing.
        /// </summary>
        [Newtonsoft.Json.JsonIgnoreAttribute]
        [Preserve(AllMembers = true)]
        [WovenProperty]
        public string Category
        {
            get
            {
                if (this.IsManaged) return this.GetStringValue("Category");
                else return this.category;
            }

            set
            {
                if (!this.IsManaged) { this.category = value; this.RaisePropertyChanged("Category"); }
                else this.SetStringValue("Category", value);
            }
        }

        [Preserve]
        private string key;
        /// <summary>
        /// Gets or Sets Key
        /// </summary>
        [Preserve(AllMembers = true)]
        [WovenProperty]
        [DataMember(Name="key", EmitDefaultValue=false)]
        public string Key
        {
            get
            {
                if (this.IsManaged) return this.GetStringValue("Key");
                else return this.key;
            }

            set
            {
                if (!this.IsManaged) { this.key = value; this.RaisePropertyChanged("Key"); }
                else this.SetStringValue("Key", value);
            }
        }

        [Preserve]
        private string value;
        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [Preserve(AllMembers = true)]
        [WovenProperty]
        [DataMember(Name="value", EmitDefaultValue=false)]
        public string Value
        {
            get
            {
                if (this.IsManaged) return this.GetStringValue("Value");
                else return this.value;
            }

            set
            {
                if (!this.IsManaged) { this.value = value; this.RaisePropertyChanged("Value"); }
                else this.SetStringValue("Value", value);
            }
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
                return new ClientUserDataKeyValueEntry();
            }

            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                // The object is managed here, so each setter writes the database. Id was stored
                // as the primary key when the object was added.
                var obj = (ClientUserDataKeyValueEntry)instance;
                if (!skipDefaults || obj.category != null)
                {
                    obj.Category = obj.category;
                }
                if (!skipDefaults || obj.key != null)
                {
                    obj.Key = obj.key;
                }
                if (!skipDefaults || obj.value != null)
                {
                    obj.Value = obj.value;
                }
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                var obj = (ClientUserDataKeyValueEntry)instance;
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
            sb.Append("class ClientUserDataKeyValueEntry {\n");
            sb.Append("  Category: ").Append(Category).Append("\n");
            sb.Append("  Key: ").Append(Key).Append("\n");
            sb.Append("  Value: ").Append(Value).Append("\n");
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
            return this.Equals(input as ClientUserDataKeyValueEntry);
        }

        /// <summary>
        /// Returns true if ClientUserDataKeyValueEntry instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientUserDataKeyValueEntry to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientUserDataKeyValueEntry input)
        {
            if (input == null)
                return false;

            return 
                (
                    this.Category == input.Category ||
                    (this.Category != null &&
                    this.Category.Equals(input.Category))
                ) && 
                (
                    this.Key == input.Key ||
                    (this.Key != null &&
                    this.Key.Equals(input.Key))
                ) && 
                (
                    this.Value == input.Value ||
                    (this.Value != null &&
                    this.Value.Equals(input.Value))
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
                if (this.Category != null)
                    hashCode = hashCode * 59 + this.Category.GetHashCode();
                if (this.Key != null)
                    hashCode = hashCode * 59 + this.Key.GetHashCode();
                if (this.Value != null)
                    hashCode = hashCode * 59 + this.Value.GetHashCode();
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
