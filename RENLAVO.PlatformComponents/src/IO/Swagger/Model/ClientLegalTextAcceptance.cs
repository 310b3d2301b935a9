/*
 * Defines the acceptance record linked from ClientLegalText, holding an Id that serves as its
 * Realm primary key and a nullable Timestamp. Each property reads and writes a private field while
 * the object is unmanaged, and the Realm column once it is managed. The nested RealmHelper moves
 * the field values into the realm when the object is added. Equality and hashing combine both
 * properties, and ClientLegalText.Equals relies on this when it compares linked acceptances.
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
    /// ClientLegalTextAcceptance
    /// </summary>
    [DataContract]
    [Realms.Preserve(AllMembers = true)]
    public class ClientLegalTextAcceptance : Realms.RealmObject, IEquatable<ClientLegalTextAcceptance>, IValidatableObject
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientLegalTextAcceptance" /> class.
        /// </summary>
        /// <param name="Id">Id.</param>
        /// <param name="Timestamp">Timestamp.</param>
        public ClientLegalTextAcceptance(string Id = null, long? Timestamp = null)
        {
            // Both arguments go through the setters, so a new object keeps them in its backing
            // fields until it is added to a realm.
            this.Id = Id;
            this.Timestamp = Timestamp;
        }

        /// <summary>
        /// CreateInstance in RealmHelper calls this constructor; Preserve keeps it from being
        /// trimmed away.
        /// </summary>
        [Realms.Preserve]
        public ClientLegalTextAcceptance()
        {
        }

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
                // Once the object is managed, the realm column is read and the backing field is
                // ignored.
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
                    // Id is the primary-key column, so it is written with the unique-value setter
                    // rather than SetStringValue.
                    SetStringValueUnique("Id", value);
                }
            }
        }

        /// <summary>
        /// Holds the Id while unmanaged; TryGetPrimaryKeyValue reads it through the property.
        /// </summary>
        private string _Id;

        /// <summary>
        /// Gets or Sets Timestamp
        /// </summary>
        [DataMember(Name = "timestamp", EmitDefaultValue = false)]
        [Realms.Preserve]
        public long? Timestamp
        {
            get
            {
                if (IsManaged)
                {
                    var value = GetNullableRealmIntegerValue<long>("Timestamp");
                    // Reads the nullable integer column and converts it back to long?; a null
                    // column stays null.
                    return value.HasValue ? (long?)value : null;
                }

                return _Timestamp;
            }
            set
            {
                if (!IsManaged)
                {
                    _Timestamp = value;
                    RaisePropertyChanged("Timestamp");
                }
                else
                {
                    SetNullableRealmIntegerValue<long>("Timestamp", value);
                }
            }
        }

        /// <summary>
        /// Holds the Timestamp while unmanaged; CopyToRealm reads this field directly.
        /// </summary>
        private long? _Timestamp;

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // A null value appends nothing, so an acceptance with only Timestamp 5 prints "  Id: "
            // with nothing after it, followed by "  Timestamp: 5".
            var sb = new StringBuilder();
            sb.Append("class ClientLegalTextAcceptance {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Timestamp: ").Append(Timestamp).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Only the two DataMember properties are written, and a null one is omitted because
            // EmitDefaultValue is false.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // An argument of another type becomes null through the as cast, so the result is
            // false.
            return this.Equals(input as ClientLegalTextAcceptance);
        }

        /// <summary>
        /// Returns true if ClientLegalTextAcceptance instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientLegalTextAcceptance to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientLegalTextAcceptance input)
        {
            if (input == null)
                return false;

            // Both Id and Timestamp must match, and two nulls count as a match, so two acceptances
            // with no values set are equal.
            return
                (
                    this.Id == input.Id ||
                    (this.Id != null &&
                    this.Id.Equals(input.Id))
                ) &&
                (
                    this.Timestamp == input.Timestamp ||
                    (this.Timestamp != null &&
                    this.Timestamp.Equals(input.Timestamp))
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
                // With both fields null the hash stays 41. With only Timestamp set it is 41*59 +
                // Timestamp.GetHashCode() = 2419 + that hash.
                int hashCode = 41;
                if (this.Id != null)
                    hashCode = hashCode * 59 + this.Id.GetHashCode();
                if (this.Timestamp != null)
                    hashCode = hashCode * 59 + this.Timestamp.GetHashCode();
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
        /// The Realm library uses this helper to create blank instances, copy field values into a
        /// realm and report the primary key.
        /// </summary>
        private class RealmHelper : Realms.Weaving.IRealmObjectHelper
        {
            [Realms.Preserve]
            public RealmHelper()
            {
            }

            public Realms.RealmObject CreateInstance()
            {
                return new ClientLegalTextAcceptance();
            }

            [Realms.Preserve]
            public void CopyToRealm(Realms.RealmObject instance, bool update, bool skipDefaults)
            {
                var typedInstance = (ClientLegalTextAcceptance)instance;
                // Only Timestamp is copied, because Id is supplied through TryGetPrimaryKeyValue.
                // It is written even when null, since skipDefaults is not checked.
                typedInstance.Timestamp = typedInstance._Timestamp;
            }

            [Realms.Preserve]
            public bool TryGetPrimaryKeyValue(Realms.RealmObject instance, out object value)
            {
                var typedInstance = (ClientLegalTextAcceptance)instance;
                value = typedInstance.Id;
                // Returns Id and true, whether or not Id is set.
                return true;
            }
        }
    }
}
