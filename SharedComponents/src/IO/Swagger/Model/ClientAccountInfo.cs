using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Realms;
using Realms.Weaving;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model
{ 
    /// <summary>
    /// Client-expected information about an application account.
    /// </summary>
    [Preserve (AllMembers = true)]
    [DataContract]
    [Woven(typeof(ClientAccountInfo.RealmHelper))]
    public class ClientAccountInfo : RealmObject, IEquatable<ClientAccountInfo>, IValidatableObject
    { 
        /// <summary>
        /// Backing fields hold values only while the object is unmanaged. Once IsManaged is true,
        /// every property reads and writes the database instead, and RealmHelper.CopyToRealm copies
        /// these fields across.
        /// </summary>
        private int? _Balance;

        private string _Id;

        private ClientPersonReference _Owner;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientAccountInfo" /> class.
        /// </summary>
        /// <param name="Balance">Current fiat balance.</param>
        /// <param name="Id">Account identifier (usually the wallet address).</param>
        /// <param name="Owner">The owner of the account.</param>
        public ClientAccountInfo(int? Balance = default(int?), string Id = default(string), ClientPersonReference Owner = default(ClientPersonReference))
        {
            this.Balance = Balance;
            this.Id = Id;
            this.Owner = Owner;
        }

        /// <summary>
        /// Public default constructor for Realm.
        /// </summary>
        [Preserve]
        public ClientAccountInfo()
        {
        }

        /// <summary>
        /// Current fiat balance
        /// </summary>
        /// <value>Current fiat balance</value>
        [DataMember(Name="balance", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public int? Balance {
            get
            {
                if (IsManaged) {
                    var prop = GetNullableRealmIntegerValue<int>("Balance");
                    if (!prop.HasValue) return null;
                    return (int)prop.Value;
                }
                return _Balance; }
            set
            {
                if (IsManaged) {
                    // A null Balance is stored as a null RealmInteger, so null and 0 stay distinct
                    // in the database.
                    SetNullableRealmIntegerValue<int>("Balance", (value == null) ? (RealmInteger<int>?)null : value.Value);
                }
                else {
                    _Balance = value;
                    // Change notification is raised only on the unmanaged path; the managed setter
                    // does not raise it here.
                    RaisePropertyChanged("Balance");
                }
            }
        }
        
        /// <summary>
        /// Account identifier (usually the wallet address)
        /// </summary>
        /// <value>Account identifier (usually the wallet address)</value>
        [PrimaryKey]
        [DataMember(Name="id", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public string Id {
            get
            {
                if (IsManaged) return GetStringValue("Id");
                return _Id; }
            set
            {
                if (IsManaged)
                {
                    // Id is the primary key, so the managed write goes through the unique-value
                    // setter rather than SetStringValue.
                    SetStringValueUnique("Id", value);
                }
                else {
                    _Id = value;
                    RaisePropertyChanged("Id");
                }
            }
        }
        
        /// <summary>
        /// Gets or Sets Owner
        /// </summary>
        [DataMember(Name="owner", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public ClientPersonReference Owner {
            get
            {
                if (IsManaged) return GetObjectValue<ClientPersonReference>("Owner");
                return _Owner; }
            set
            {
                if (IsManaged) {
                    SetObjectValue("Owner", value);
                }
                else {
                    _Owner = value;
                    RaisePropertyChanged("Owner");
                }
            }
        }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientAccountInfo {\n");
            sb.Append("  Balance: ").Append(Balance).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Owner: ").Append(Owner).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // With [DataContract], Json.NET writes only [DataMember] properties under their given
            // names, and EmitDefaultValue=false drops nulls. An instance with only Balance = 5
            // gives just a "balance" entry.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ClientAccountInfo);
        }

        /// <summary>
        /// Returns true if ClientAccountInfo instances are equal
        /// </summary>
        /// <param name="other">Instance of ClientAccountInfo to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientAccountInfo other)
        {
            if (other == null)
                return false;

            // Two nulls count as equal through ==. Owner is compared by its own Equals.
            return 
                (
                    Balance == other.Balance ||
                    Balance != null &&
                    Balance.Equals(other.Balance)
                ) && 
                (
                    Id == other.Id ||
                    Id != null &&
                    Id.Equals(other.Id)
                ) && 
                (
                    Owner == other.Owner ||
                    Owner != null &&
                    Owner.Equals(other.Owner)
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
                // Null properties are skipped, not hashed as zero. All nulls give 41, and Balance
                // = 1 alone gives 41 * 59 + 1 = 2420.
                int hashCode = 41;
                    if (Balance != null)
                    hashCode = hashCode * 59 + Balance.GetHashCode();
                    if (Id != null)
                    hashCode = hashCode * 59 + Id.GetHashCode();
                    if (Owner != null)
                    hashCode = hashCode * 59 + Owner.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // No rules are checked, so validation always succeeds.
            yield break;
        }

        /// <summary>
        /// Named by the [Woven] attribute. Realm uses it to create instances and to move unmanaged
        /// values into the database.
        /// </summary>
        private class RealmHelper : IRealmObjectHelper
        {
            [Preserve]
            public RealmHelper()
            {
            }

            public RealmObject CreateInstance()
            {
                return new ClientAccountInfo();
            }

            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                var typedInstance = (ClientAccountInfo)instance;
                // Balance is copied even when skipDefaults is set, so a null here is written as
                // null. Id is not written here; its value is reported by TryGetPrimaryKeyValue.
                typedInstance.Balance = typedInstance._Balance;
                var propertyValue1 = typedInstance._Owner;
                // Owner is added to the same Realm first, with the same update flag, before the
                // link is set. A null Owner skips the add and clears the link.
                if (propertyValue1 != null) {
                    typedInstance.Realm.Add(propertyValue1, update);
                }
                 typedInstance.Owner = propertyValue1;
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                var managedInstance = (ClientAccountInfo)instance;
                value = managedInstance.Id;
                // Always reports a key, even when Id is null.
                return true;
            }
        }
    }
}
