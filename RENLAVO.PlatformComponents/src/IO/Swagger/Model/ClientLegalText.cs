/*
 * Defines a legal-text record that can be a plain in-memory object or a Realm-managed one, and is
 * serialized to JSON under its DataMember names. Each stored property checks IsManaged. While
 * detached, it reads and writes a private backing field and raises PropertyChanged. Once managed,
 * it reads and writes the Realm column of the same name. The nested RealmHelper links the two
 * states: when the object is added to a realm, CopyToRealm sends the backing-field values through
 * the now-managed setters, after first adding any linked ClientLegalTextAcceptance. Equality,
 * hashing and ToString cover eight of the nine DataMember properties and leave out TextContent.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.CompilerServices;
using Realms;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents;
using RENLAVO.PlatformComponents.Service.Legal;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.RestEventQueueing.Model;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ClientLegalText
    /// </summary>
    [DataContract]
    [Realms.Preserve(AllMembers = true)]
    public class ClientLegalText : Realms.RealmObject, IEquatable<ClientLegalText>, IValidatableObject
    {
        /// <summary>
        /// Gets or Sets LegalTextType
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum LegalTextTypeEnum
        {
            /// <summary>
            /// Enum TERMSANDCONDITIONS for value: TERMS_AND_CONDITIONS
            /// </summary>
            [EnumMember(Value = "TERMS_AND_CONDITIONS")]
            TERMS_AND_CONDITIONS = 1,
            /// <summary>
            /// Enum DATAPRIVACYSTATEMENT for value: DATA_PRIVACY_STATEMENT
            /// </summary>
            [EnumMember(Value = "DATA_PRIVACY_STATEMENT")]
            DATA_PRIVACY_STATEMENT = 2,
            /// <summary>
            /// Enum IMPRINT for value: IMPRINT
            /// </summary>
            [EnumMember(Value = "IMPRINT")]
            IMPRINT = 3,
            /// <summary>
            /// Enum OTHER for value: OTHER
            /// </summary>
            [EnumMember(Value = "OTHER")]
            OTHER = 4

        }

        /// <summary>
        /// Gets or Sets LegalTextType
        /// </summary>
        [DataMember(Name = "legalTextType", EmitDefaultValue = false)]
        [Realms.Preserve]
        public string LegalTextType
        {
            get
            {
                // IsManaged decides where the value comes from: once the object belongs to a
                // realm, the backing field is no longer read, and its last value matters only as
                // the input CopyToRealm copied.
                if (IsManaged)
                {
                    return GetStringValue("LegalTextType");
                }

                return _LegalTextType;
            }
            set
            {
                // An unmanaged write only updates the field and raises PropertyChanged, while a
                // managed write goes to the column; the same split repeats in every stored
                // property below.
                if (!IsManaged)
                {
                    _LegalTextType = value;
                    // The string passed must match the property name, or listeners bound to
                    // LegalTextType will not see the change.
                    RaisePropertyChanged("LegalTextType");
                }
                else
                {
                    // The column name must equal the one the getter reads, since both sides
                    // address the column by this string.
                    SetStringValue("LegalTextType", value);
                }
            }
        }

        /// <summary>
        /// Holds the value while the object is unmanaged; CopyToRealm reads this field directly
        /// rather than the property.
        /// </summary>
        private string _LegalTextType;

        /// <summary>
        /// Typed view over the LegalTextType string; it carries no DataMember, so JSON and the data
        /// contract see only the string form.
        /// </summary>
        public LegalTextTypeEnum? LegalTextTypeEnumValue
        {
            get
            {
                // Converts the stored string, passing OTHER as the fallback value to ToEnum.
                return LegalTextType.ToEnum(LegalTextTypeEnum.OTHER);
            }
            set
            {
                // Enum member names equal their EnumMember values here, so assigning
                // DATA_PRIVACY_STATEMENT stores the string "DATA_PRIVACY_STATEMENT", and assigning
                // null stores null.
                LegalTextType = value?.ToString();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientLegalText" /> class.
        /// </summary>
        /// <param name="Acceptance">Acceptance.</param>
        /// <param name="Id">Id.</param>
        /// <param name="LegalTextIdentifier">LegalTextIdentifier.</param>
        /// <param name="LegalTextType">LegalTextType.</param>
        /// <param name="Name">Name.</param>
        /// <param name="OrderValue">OrderValue.</param>
        /// <param name="Required">Required.</param>
        /// <param name="UrlText">UrlText.</param>
        public ClientLegalText(ClientLegalTextAcceptance Acceptance = null, string Id = null, string LegalTextIdentifier = null, LegalTextTypeEnum? LegalTextType = null, string Name = null, int? OrderValue = null, bool? Required = null, string UrlText = null)
        {
            // Each argument goes through its property setter, so on a new, unmanaged object every
            // assignment lands in a backing field and raises PropertyChanged; TextContent has no
            // parameter and stays null.
            this.Acceptance = Acceptance;
            this.Id = Id;
            this.LegalTextIdentifier = LegalTextIdentifier;
            // The enum argument goes through LegalTextTypeEnumValue, which turns it into the
            // stored string.
            this.LegalTextTypeEnumValue = LegalTextType;
            this.Name = Name;
            this.OrderValue = OrderValue;
            this.Required = Required;
            this.UrlText = UrlText;
        }

        /// <summary>
        /// CreateInstance in RealmHelper calls this constructor; Preserve keeps it from being
        /// trimmed away.
        /// </summary>
        [Realms.Preserve]
        public ClientLegalText()
        {
        }

        /// <summary>
        /// Gets or Sets Acceptance
        /// </summary>
        [DataMember(Name = "acceptance", EmitDefaultValue = false)]
        [Realms.Preserve]
        public ClientLegalTextAcceptance Acceptance
        {
            get
            {
                if (IsManaged)
                {
                    // Returns the object linked in the realm instead of the backing field.
                    return GetObjectValue<ClientLegalTextAcceptance>("Acceptance");
                }

                return _Acceptance;
            }
            set
            {
                if (!IsManaged)
                {
                    _Acceptance = value;
                    RaisePropertyChanged("Acceptance");
                }
                else
                {
                    SetObjectValue<ClientLegalTextAcceptance>("Acceptance", value);
                }
            }
        }

        private ClientLegalTextAcceptance _Acceptance;

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        [Realms.PrimaryKey]
        [Realms.Preserve]
        public string Id
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("Id");
                }

                return _Id;
            }
            set
            {
                if (!IsManaged)
                {
                    _Id = value;
                    RaisePropertyChanged("Id");
                }
                else
                {
                    // The primary-key column is written with the unique-value setter rather than
                    // SetStringValue.
                    SetStringValueUnique("Id", value);
                }
            }
        }

        private string _Id;

        /// <summary>
        /// Gets or Sets LegalTextIdentifier
        /// </summary>
        [DataMember(Name = "legalTextIdentifier", EmitDefaultValue = false)]
        [Realms.Preserve]
        public string LegalTextIdentifier
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("LegalTextIdentifier");
                }

                return _LegalTextIdentifier;
            }
            set
            {
                if (!IsManaged)
                {
                    _LegalTextIdentifier = value;
                    RaisePropertyChanged("LegalTextIdentifier");
                }
                else
                {
                    SetStringValue("LegalTextIdentifier", value);
                }
            }
        }

        private string _LegalTextIdentifier;

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name = "name", EmitDefaultValue = false)]
        [Realms.Preserve]
        public string Name
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("Name");
                }

                return _Name;
            }
            set
            {
                if (!IsManaged)
                {
                    _Name = value;
                    RaisePropertyChanged("Name");
                }
                else
                {
                    SetStringValue("Name", value);
                }
            }
        }

        private string _Name;

        /// <summary>
        /// Gets or Sets OrderValue
        /// </summary>
        [DataMember(Name = "orderValue", EmitDefaultValue = false)]
        [Realms.Preserve]
        public int? OrderValue
        {
            get
            {
                if (IsManaged)
                {
                    // Reads the nullable integer column and converts it back to int?; a null
                    // column gives null.
                    var value = GetNullableRealmIntegerValue<int>("OrderValue");
                    return value.HasValue ? (int?)value : null;
                }

                return _OrderValue;
            }
            set
            {
                if (!IsManaged)
                {
                    _OrderValue = value;
                    RaisePropertyChanged("OrderValue");
                }
                else
                {
                    SetNullableRealmIntegerValue<int>("OrderValue", value);
                }
            }
        }

        private int? _OrderValue;

        /// <summary>
        /// Gets or Sets Required
        /// </summary>
        [DataMember(Name = "required", EmitDefaultValue = false)]
        [Realms.Preserve]
        public bool? Required
        {
            get
            {
                if (IsManaged)
                {
                    return GetNullableBooleanValue("Required");
                }

                return _Required;
            }
            set
            {
                if (!IsManaged)
                {
                    _Required = value;
                    RaisePropertyChanged("Required");
                }
                else
                {
                    SetNullableBooleanValue("Required", value);
                }
            }
        }

        private bool? _Required;

        /// <summary>
        /// Gets or Sets UrlText
        /// </summary>
        [DataMember(Name = "urlText", EmitDefaultValue = false)]
        [Realms.Preserve]
        public string UrlText
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("UrlText");
                }

                return _UrlText;
            }
            set
            {
                if (!IsManaged)
                {
                    _UrlText = value;
                    RaisePropertyChanged("UrlText");
                }
                else
                {
                    SetStringValue("UrlText", value);
                }
            }
        }

        private string _UrlText;

        /// <summary>
        /// Gets or Sets TextContent
        /// </summary>
        [DataMember(Name = "textContent", EmitDefaultValue = false)]
        [Realms.Preserve]
        public string TextContent
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("TextContent");
                }

                return _TextContent;
            }
            set
            {
                if (!IsManaged)
                {
                    _TextContent = value;
                    RaisePropertyChanged("TextContent");
                }
                else
                {
                    SetStringValue("TextContent", value);
                }
            }
        }

        /// <summary>
        /// TextContent is stored and serialized like the other properties, but it is left out of
        /// the constructor, ToString, Equals and GetHashCode, so two records that differ only in
        /// TextContent compare equal.
        /// </summary>
        private string _TextContent;

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Writes one line per property. A null value appends nothing, so a missing Id prints
            // as "  Id: " with nothing after it, and Acceptance prints through its own ToString.
            var sb = new StringBuilder();
            sb.Append("class ClientLegalText {\n");
            sb.Append("  Acceptance: ").Append(Acceptance).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  LegalTextIdentifier: ").Append(LegalTextIdentifier).Append("\n");
            sb.Append("  LegalTextType: ").Append(LegalTextType).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  OrderValue: ").Append(OrderValue).Append("\n");
            sb.Append("  Required: ").Append(Required).Append("\n");
            sb.Append("  UrlText: ").Append(UrlText).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Because the class carries DataContract, Newtonsoft writes only DataMember
            // properties, under their camel-case names, and EmitDefaultValue = false drops the
            // null ones; on a managed object the values are read from the realm through the
            // getters.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // An argument of another type becomes null through the as cast, and the typed overload
            // then returns false.
            return this.Equals(input as ClientLegalText);
        }

        /// <summary>
        /// Returns true if ClientLegalText instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientLegalText to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientLegalText input)
        {
            if (input == null)
                return false;

            // Each field matches when both sides are null or the values are equal. Acceptance is
            // compared through ClientLegalTextAcceptance.Equals, so two distinct acceptance
            // objects with the same Id and Timestamp count as equal. When only this side's value
            // is null, the null guard stops the Equals call and that field fails.
            return
                (
                    this.Acceptance == input.Acceptance ||
                    (this.Acceptance != null &&
                    this.Acceptance.Equals(input.Acceptance))
                ) &&
                (
                    this.Id == input.Id ||
                    (this.Id != null &&
                    this.Id.Equals(input.Id))
                ) &&
                (
                    this.LegalTextIdentifier == input.LegalTextIdentifier ||
                    (this.LegalTextIdentifier != null &&
                    this.LegalTextIdentifier.Equals(input.LegalTextIdentifier))
                ) &&
                (
                    this.LegalTextType == input.LegalTextType ||
                    (this.LegalTextType != null &&
                    this.LegalTextType.Equals(input.LegalTextType))
                ) &&
                (
                    this.Name == input.Name ||
                    (this.Name != null &&
                    this.Name.Equals(input.Name))
                ) &&
                (
                    this.OrderValue == input.OrderValue ||
                    (this.OrderValue != null &&
                    this.OrderValue.Equals(input.OrderValue))
                ) &&
                (
                    this.Required == input.Required ||
                    (this.Required != null &&
                    this.Required.Equals(input.Required))
                ) &&
                (
                    this.UrlText == input.UrlText ||
                    (this.UrlText != null &&
                    this.UrlText.Equals(input.UrlText))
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
                // Starts at 41 and, for each non-null field in a fixed order, multiplies by 59 and
                // adds that field's hash. For example, with only Id set the result is 41*59 +
                // Id.GetHashCode() = 2419 + that hash. Null fields are skipped, and the result
                // follows the current property values, so it changes whenever one of them changes.
                int hashCode = 41;
                if (this.Acceptance != null)
                    hashCode = hashCode * 59 + this.Acceptance.GetHashCode();
                if (this.Id != null)
                    hashCode = hashCode * 59 + this.Id.GetHashCode();
                if (this.LegalTextIdentifier != null)
                    hashCode = hashCode * 59 + this.LegalTextIdentifier.GetHashCode();
                if (this.LegalTextType != null)
                    hashCode = hashCode * 59 + this.LegalTextType.GetHashCode();
                if (this.Name != null)
                    hashCode = hashCode * 59 + this.Name.GetHashCode();
                if (this.OrderValue != null)
                    hashCode = hashCode * 59 + this.OrderValue.GetHashCode();
                if (this.Required != null)
                    hashCode = hashCode * 59 + this.Required.GetHashCode();
                if (this.UrlText != null)
                    hashCode = hashCode * 59 + this.UrlText.GetHashCode();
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
            // Declares no validation rules, so every instance validates with no errors.
            yield break;
        }
        
        /// <summary>
        /// The Realm library uses this helper for this class to create blank instances, move
        /// unmanaged values into a realm and report the primary key.
        /// </summary>
        private class RealmHelper : Realms.Weaving.IRealmObjectHelper
        {
            [Realms.Preserve]
            public RealmHelper()
            {
            }

            public Realms.RealmObject CreateInstance()
            {
                return new ClientLegalText();
            }

            [Realms.Preserve]
            public void CopyToRealm(Realms.RealmObject instance, bool update, bool skipDefaults)
            {
                // Id is not copied here; the primary key is supplied through TryGetPrimaryKeyValue
                // instead.
                var typedInstance = (ClientLegalText)instance;
                // The object already belongs to a realm at this point, so the setters write
                // columns, not fields. With skipDefaults set, a null string is not written;
                // without it, every value in the list, null included, is written.
                if (!skipDefaults || typedInstance._LegalTextType != null)
                {
                    typedInstance.LegalTextType = typedInstance._LegalTextType;
                }

                if (typedInstance._Acceptance != null)
                {
                    // The linked acceptance is added to the same realm first, with the update flag
                    // passed on, so that the link set below points at a managed object.
                    typedInstance.Realm.Add(typedInstance._Acceptance, update);
                }

                // The link is assigned with no skipDefaults check, so a null acceptance clears the
                // link even when skipDefaults is true.
                typedInstance.Acceptance = typedInstance._Acceptance;
                if (!skipDefaults || typedInstance._LegalTextIdentifier != null)
                {
                    typedInstance.LegalTextIdentifier = typedInstance._LegalTextIdentifier;
                }

                if (!skipDefaults || typedInstance._Name != null)
                {
                    typedInstance.Name = typedInstance._Name;
                }

                // OrderValue and Required are written whatever skipDefaults says, so null values
                // replace any stored ones.
                typedInstance.OrderValue = typedInstance._OrderValue;
                typedInstance.Required = typedInstance._Required;
                if (!skipDefaults || typedInstance._UrlText != null)
                {
                    typedInstance.UrlText = typedInstance._UrlText;
                }

                if (!skipDefaults || typedInstance._TextContent != null)
                {
                    typedInstance.TextContent = typedInstance._TextContent;
                }
            }

            [Realms.Preserve]
            public bool TryGetPrimaryKeyValue(Realms.RealmObject instance, out object value)
            {
                var typedInstance = (ClientLegalText)instance;
                // Reports Id as the primary key and returns true even when Id is null.
                value = typedInstance.Id;
                return true;
            }
        }
    }
}
