using System;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Text;
using Newtonsoft.Json;
using Realms;
using Realms.Schema;
using Realms.Weaving;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ClientSuggestionCategory
    /// </summary>
    [DataContract]
    [Preserve(AllMembers = true)]
    [Woven(typeof(RealmHelper))]
    public partial class ClientSuggestionCategory : RealmObject, IEquatable<ClientSuggestionCategory>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the ClientSuggestionCategory class.
        /// </summary>
        /// <param name="DisplayName">DisplayName.</param>
        /// <param name="Id">Id.</param>
        /// <param name="ShortName">ShortName.</param>
        public ClientSuggestionCategory(string DisplayName = null, string Id = null, string ShortName = null)
        {
            // OrderValue is not a constructor parameter and stays null until set. While unmanaged,
            // the values live in the backing fields and the setters raise PropertyChanged.
            this.DisplayName = DisplayName;
            this.Id = Id;
            this.ShortName = ShortName;
        }

        /// <summary>
        /// Initializes a new instance of the ClientSuggestionCategory class.
        /// </summary>
        [Preserve]
        public ClientSuggestionCategory() { }



        /// <summary>
        /// Gets or Sets DisplayName
        /// </summary>
        [DataMember(Name="displayName", EmitDefaultValue=false)]
        [Preserve]
        public string DisplayName
        {
            get
            {
                // Once a realm manages the object, reads and writes go to the database and the
                // backing field is no longer updated, so it can hold an older value.
                if (IsManaged) {
                    return GetStringValue("DisplayName");
                } else {
                    return _DisplayName;
                }
            }
            set
            {
                if (IsManaged) {
                    SetStringValue("DisplayName", value);
                } else {
                    _DisplayName = value;
                    RaisePropertyChanged("DisplayName");
                    return;
                }
            }
        }
        private string _DisplayName;
    
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [PrimaryKey]
        [DataMember(Name="id", EmitDefaultValue=false)]
        [Preserve]
        public string Id
        {
            get
            {
                if (IsManaged) {
                    return GetStringValue("Id");
                } else {
                    return _Id;
                }
            }
            set
            {
                if (IsManaged) {
                    // Id is the primary key, so managed writes go through the unique setter rather
                    // than the plain string setter.
                    SetStringValueUnique("Id", value);
                } else {
                    _Id = value;
                    RaisePropertyChanged("Id");
                    return;
                }
            }
        }
        private string _Id;
    
        /// <summary>
        /// Gets or Sets ShortName
        /// </summary>
        [DataMember(Name="shortName", EmitDefaultValue=false)]
        [Preserve]
        public string ShortName
        {
            get
            {
                if (IsManaged) {
                    return GetStringValue("ShortName");
                } else {
                    return _ShortName;
                }
            }
            set
            {
                if (IsManaged) {
                    SetStringValue("ShortName", value);
                } else {
                    _ShortName = value;
                    RaisePropertyChanged("ShortName");
                    return;
                }
            }
        }
        private string _ShortName;
    
        /// <summary>
        /// Gets or Sets OrderValue
        /// </summary>
        [DataMember(Name="orderValue", EmitDefaultValue=false)]
        [Preserve]
        public int? OrderValue
        {
            get
            {
                if (IsManaged) {
                    var val = GetNullableRealmIntegerValue<int>("OrderValue");
                    // Realm stores this as a nullable RealmInteger<int>. A missing value maps back
                    // to null, and any other value is narrowed to int.
                    return val == null? new int?() : (int) val;
                } else {
                    return _OrderValue;
                }
            }
            set
            {
                if (IsManaged) {
                    // Null is written as an empty nullable, not as zero, so "no order" stays
                    // distinct from an order of 0.
                    SetNullableRealmIntegerValue<int>("OrderValue", value == null? new Nullable<Realms.RealmInteger<int>>() : (Realms.RealmInteger<int>) value);
                } else {
                    _OrderValue = value;
                    RaisePropertyChanged("OrderValue");
                    return;
                }
            }
        }
        private int? _OrderValue;
    
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientSuggestionCategory {\n");
            sb.Append("  DisplayName: ").Append(DisplayName).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  ShortName: ").Append(ShortName).Append("\n");
            sb.Append("  OrderValue: ").Append(OrderValue).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // The class carries DataContract, so Newtonsoft serializes only the DataMember
            // properties under their given names. EmitDefaultValue=false leaves out fields that
            // are null.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as ClientSuggestionCategory);
        }

        /// <summary>
        /// Returns true if ClientSuggestionCategory instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientSuggestionCategory to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientSuggestionCategory input)
        {
            if (input == null)
                return false;

            // Strings compare by value, and two nulls count as equal. OrderValue compares as a
            // nullable, so null equals only null.
            return 
                (
                    this.DisplayName == input.DisplayName ||
                    (this.DisplayName != null &&
                    this.DisplayName.Equals(input.DisplayName))
                ) && 
                (
                    this.Id == input.Id ||
                    (this.Id != null &&
                    this.Id.Equals(input.Id))
                ) && 
                (
                    this.ShortName == input.ShortName ||
                    (this.ShortName != null &&
                    this.ShortName.Equals(input.ShortName))
                ) && 
                (
                    this.OrderValue == input.OrderValue ||
                    (this.OrderValue.Equals(input.OrderValue))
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
                // Null fields are skipped rather than hashed. Example: with only Id set and its
                // hash h, the result is 41 * 59 + h = 2419 + h. Equals uses the same four fields,
                // so instances it calls equal hash alike.
                int hashCode = 41;
                if (this.DisplayName != null)
                    hashCode = hashCode * 59 + this.DisplayName.GetHashCode();
                if (this.Id != null)
                    hashCode = hashCode * 59 + this.Id.GetHashCode();
                if (this.ShortName != null)
                    hashCode = hashCode * 59 + this.ShortName.GetHashCode();
                if (this.OrderValue != null)
                    hashCode = hashCode * 59 + this.OrderValue.GetHashCode();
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
            // No rule is checked, so every instance validates.
            yield break;
        }
        /// <summary>
        /// Helper class generated by the Realm weaver that makes it possible to populate instances of this class in
        /// untyped code, as well as simplifies the generated code for each of the properties (avoidsned to call the
        /// base getters/setters).
        /// </summary>
        class RealmHelper : IRealmObjectHelper
        {
            [Preserve]
            public RealmHelper() { }

            public RealmObject CreateInstance()
            {
                return new ClientSuggestionCategory();
            }
    
            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                var typedInstance = (ClientSuggestionCategory)instance;
                // With skipDefaults, null strings are not written and the stored value stays.
                // OrderValue is always written, so a null there clears the stored value. Id is not
                // copied here; TryGetPrimaryKeyValue hands it out.
                if (!skipDefaults || typedInstance._DisplayName != null) typedInstance.DisplayName = typedInstance._DisplayName;
                if (!skipDefaults || typedInstance._ShortName != null) typedInstance.ShortName = typedInstance._ShortName;
                typedInstance.OrderValue = typedInstance._OrderValue;
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                var typedInstance = (ClientSuggestionCategory)instance;
                value = typedInstance.Id;
                // Reports a key every time, even when Id is null.
                return true;
            }
        }
    }
}
