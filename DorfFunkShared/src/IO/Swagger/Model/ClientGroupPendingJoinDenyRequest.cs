/*
 * Holds a request to deny a person's pending join into a group, serialized to JSON and stored in a
 * Realm database as a queueable event. Values sit in private backing fields until a Realm manages
 * the object; after that the woven properties go through Realm accessors instead. The nested
 * helper copies those fields into the Realm on insert and builds empty instances via the protected
 * constructor. Only GroupId and PersonIdToDeny take part in equality, hashing, ToString and JSON,
 * while Retries is kept in Realm alone.
 */
using System;
using Realms;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Net.Http;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;

namespace IO.Swagger.Model {
    /// <summary>
    /// ClientGroupPendingJoinDenyRequest
    /// </summary>
    [DataContract]
    [Preserve(AllMembers = true)]
    [Woven(typeof(RealmHelper))]
    public class ClientGroupPendingJoinDenyRequest : RealmObject,  IEquatable<ClientGroupPendingJoinDenyRequest>, IValidatableObject, IQueueableEvent
    { 
        /// <summary>
        /// These are the storage while IsManaged is false: getters return them, and setters assign
        /// them and raise PropertyChanged. When managed, the properties use
        /// GetStringValue/SetStringValue or the Realm integer accessors, and these fields keep
        /// their last unmanaged values.
        /// </summary>
        private string groupId;
        private string personIdToDeny;
        private int retries;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientGroupPendingJoinDenyRequest" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        [Preserve]
        protected ClientGroupPendingJoinDenyRequest() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientGroupPendingJoinDenyRequest" /> class.
        /// </summary>
        /// <param name="GroupId">GroupId (required).</param>
        /// <param name="PersonIdToDeny">PersonIdToDeny (required).</param>
        public ClientGroupPendingJoinDenyRequest(string GroupId = null, string PersonIdToDeny = null)
        {
            // to ensure "GroupId" is required (not null)
            if (GroupId == null) {
                // Because GroupId is tested before PersonIdToDeny, a call with both null reports
                // GroupId. The parameterless call throws, since both defaults are null.
                // Deserialization goes through the protected constructor and bypasses this rule.
                throw new InvalidDataException("GroupId is a required property for ClientGroupPendingJoinDenyRequest and cannot be null");
            }
            else
            {
                // A new instance is unmanaged, so the setter stores into the backing field and
                // raises PropertyChanged.
                this.GroupId = GroupId;
            }
            // to ensure "PersonIdToDeny" is required (not null)
            if (PersonIdToDeny == null) {
                throw new InvalidDataException("PersonIdToDeny is a required property for ClientGroupPendingJoinDenyRequest and cannot be null");
            }
            else
            {
                this.PersonIdToDeny = PersonIdToDeny;
            }
        }
        
        /// <summary>
        /// Gets or Sets GroupId
        /// </summary>
        [DataMember(Name="groupId", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public string GroupId { get { if (IsManaged) return GetStringValue("GroupId"); else return groupId; } set { if (!IsManaged) { groupId = value; RaisePropertyChanged("GroupId"); return; }; SetStringValue("GroupId", value); } }

        /// <summary>
        /// Gets or Sets PersonIdToDeny
        /// </summary>
        [DataMember(Name="personIdToDeny", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public string PersonIdToDeny { get { if (IsManaged) return GetStringValue("PersonIdToDeny"); else return personIdToDeny; } set { if (!IsManaged) { personIdToDeny = value; RaisePropertyChanged("PersonIdToDeny"); return; }; SetStringValue("PersonIdToDeny", value); } }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // The output lists only the two ids; a null id is shown as an empty value after its
            // label.
            StringBuilder sb = new StringBuilder();
            sb.Append("class ClientGroupPendingJoinDenyRequest {\n");
            sb.Append("  GroupId: ").Append(GroupId).Append("\n");
            sb.Append("  PersonIdToDeny: ").Append(PersonIdToDeny).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // With [DataContract] on the class, Json.NET serializes only [DataMember] members,
            // named groupId and personIdToDeny. Null ids are omitted because EmitDefaultValue is
            // false, and Retries and Identifier never appear.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A null argument or one of another type becomes null through the as-cast, and the
            // typed overload then returns false.
            return this.Equals(input as ClientGroupPendingJoinDenyRequest);
        }

        /// <summary>
        /// Returns true if ClientGroupPendingJoinDenyRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientGroupPendingJoinDenyRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientGroupPendingJoinDenyRequest input)
        {
            if (input == null)
                return false;

            // For each id, equal references or two nulls match through ==; otherwise a non-null
            // left id is compared by string value. Retries does not count, so copies differing
            // only in retry count are equal.
            return 
                (
                    this.GroupId == input.GroupId ||
                    (this.GroupId != null &&
                    this.GroupId.Equals(input.GroupId))
                ) && 
                (
                    this.PersonIdToDeny == input.PersonIdToDeny ||
                    (this.PersonIdToDeny != null &&
                    this.PersonIdToDeny.Equals(input.PersonIdToDeny))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Example: GroupId hashing to 5 gives 41 * 59 + 5 = 2424, and a PersonIdToDeny hashing
            // to 3 then gives 2424 * 59 + 3 = 143019. A null id leaves the running value
            // unchanged, so a request with both ids null hashes to 41. Overflow wraps silently.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                if (this.GroupId != null)
                    hashCode = hashCode * 59 + this.GroupId.GetHashCode();
                if (this.PersonIdToDeny != null)
                    hashCode = hashCode * 59 + this.PersonIdToDeny.GetHashCode();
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
            // The empty sequence makes every validation pass; null ids are rejected only by the
            // public constructor.
            yield break;
        }

        public string Identifier => null;

        /// <summary>
        /// When managed, Retries reads the Realm integer and casts it to int; otherwise it uses the
        /// backing field. Without a DataMember it is persisted in Realm but not serialized.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public int Retries { get { if (IsManaged) return (int)GetRealmIntegerValue<int>("Retries"); else return retries; } set { if (!IsManaged) { retries = value; RaisePropertyChanged("Retries"); return; }; SetRealmIntegerValue<int>("Retries", value); } }

        

        public async Task<object> ProcessAsync()
        {
            throw new NotImplementedException();
        }

        public Task<object> CreateOfflineDataAsync()
        {
            throw new NotImplementedException();
        }

        public Task RemoveOfflineDataAsync()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Pairs this request with ClientGroupPendingJoinDenyConfirmation as its result type.
        /// </summary>
        public Type GetReturnType()
        {
            return typeof(ClientGroupPendingJoinDenyConfirmation);
        }

        public bool ShouldRetry()
        {
            throw new NotImplementedException();
        }

        public Task HandleErrorAsync(ErrorResponse errorResponse)
        {
            throw new NotImplementedException();
        }

        public void UpdateIdsForDependingEntities(IRealIdResolver realIdResolver)
        {

        }
        
        /// <summary>
        /// Realm reaches this helper through the [Woven] attribute on the class, to make instances,
        /// copy unmanaged data into a Realm and query a primary key.
        /// </summary>
        class RealmHelper : global::Realms.Weaving.IRealmObjectHelper
        {
            [global::Realms.Preserve]
            public RealmHelper()
            {
            }

            [global::Realms.Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                // The cast assumes the instance passed in is a deny request.
                var typedInstance = (ClientGroupPendingJoinDenyRequest)instance;
                // Each backing-field value is written back through its property, which targets
                // Realm storage once the object is managed. If skipDefaults is true, default
                // values are skipped: a null id or zero retries is not written.
                if (!skipDefaults || typedInstance.groupId != default(string)) { typedInstance.GroupId = typedInstance.groupId; }
                if (!skipDefaults || typedInstance.personIdToDeny != default(string)) { typedInstance.PersonIdToDeny = typedInstance.personIdToDeny; }
                if (!skipDefaults || typedInstance.retries != default(int)) { typedInstance.Retries = typedInstance.retries; }
            }

            /// <summary>
            /// A false result with a null value means the class has no primary key, so no existing
            /// object is matched or updated by key.
            /// </summary>
            [global::Realms.Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                value = null;
                return false;
            }

            /// <summary>
            /// The protected constructor lets Realm create empty instances without triggering the
            /// non-null checks.
            /// </summary>
            public RealmObject CreateInstance()
            {
                return new ClientGroupPendingJoinDenyRequest();
            }
        }
    }
}
