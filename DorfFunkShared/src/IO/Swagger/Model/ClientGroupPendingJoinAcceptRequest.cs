/*
 * Holds a request to accept a person's pending join into a group, built to be sent as JSON and
 * also stored in a Realm database as a queueable event. While the object is unmanaged, each value
 * lives in a private backing field; once a Realm manages it, the woven properties read and write
 * the Realm copy instead. The nested helper moves backing-field values into the Realm when the
 * object is added, and creates blank instances through the protected constructor. Equality,
 * hashing, text and JSON output work from GroupId and PersonIdToAccept only, and Retries stays
 * outside all of them.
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
    /// ClientGroupPendingJoinAcceptRequest
    /// </summary>
    [DataContract]
    [Preserve(AllMembers = true)]
    [Woven(typeof(RealmHelper))]
    public class ClientGroupPendingJoinAcceptRequest : RealmObject,  IEquatable<ClientGroupPendingJoinAcceptRequest>, IValidatableObject, IQueueableEvent
    { 
        /// <summary>
        /// These fields back the properties while IsManaged is false: the getter returns the field,
        /// and the setter stores the value and raises PropertyChanged. Once managed, the same
        /// properties go through the Realm string and integer accessors, and a set no longer
        /// updates these fields.
        /// </summary>
        private string groupId;
        private string personIdToAccept;
        private int retries;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientGroupPendingJoinAcceptRequest" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        [Preserve]
        protected ClientGroupPendingJoinAcceptRequest() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientGroupPendingJoinAcceptRequest" /> class.
        /// </summary>
        /// <param name="GroupId">GroupId (required).</param>
        /// <param name="PersonIdToAccept">PersonIdToAccept (required).</param>
        public ClientGroupPendingJoinAcceptRequest(string GroupId = null, string PersonIdToAccept = null)
        {
            // to ensure "GroupId" is required (not null)
            if (GroupId == null) {
                // GroupId is checked first, so when both arguments are null the exception names
                // GroupId. Calling with no arguments always throws, because both defaults are
                // null. The protected JSON constructor skips these checks, so a deserialized
                // request can still hold nulls.
                throw new InvalidDataException("GroupId is a required property for ClientGroupPendingJoinAcceptRequest and cannot be null");
            }
            else
            {
                // A freshly constructed instance is unmanaged, so this setter writes the backing
                // field and raises PropertyChanged.
                this.GroupId = GroupId;
            }
            // to ensure "PersonIdToAccept" is required (not null)
            if (PersonIdToAccept == null) {
                throw new InvalidDataException("PersonIdToAccept is a required property for ClientGroupPendingJoinAcceptRequest and cannot be null");
            }
            else
            {
                this.PersonIdToAccept = PersonIdToAccept;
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
        /// Gets or Sets PersonIdToAccept
        /// </summary>
        [DataMember(Name="personIdToAccept", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public string PersonIdToAccept { get { if (IsManaged) return GetStringValue("PersonIdToAccept"); else return personIdToAccept; } set { if (!IsManaged) { personIdToAccept = value; RaisePropertyChanged("PersonIdToAccept"); return; }; SetStringValue("PersonIdToAccept", value); } }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // A null value appends nothing, so a missing id prints as an empty value. Retries is
            // not listed.
            StringBuilder sb = new StringBuilder();
            sb.Append("class ClientGroupPendingJoinAcceptRequest {\n");
            sb.Append("  GroupId: ").Append(GroupId).Append("\n");
            sb.Append("  PersonIdToAccept: ").Append(PersonIdToAccept).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Because the class carries [DataContract], Json.NET writes only the [DataMember]
            // properties, using their camel-case names. EmitDefaultValue=false drops null ones,
            // and Retries, Identifier and the Realm base-class state are left out.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as-cast turns null or an object of another type into null, which the typed
            // overload answers with false.
            return this.Equals(input as ClientGroupPendingJoinAcceptRequest);
        }

        /// <summary>
        /// Returns true if ClientGroupPendingJoinAcceptRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientGroupPendingJoinAcceptRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientGroupPendingJoinAcceptRequest input)
        {
            if (input == null)
                return false;

            // Each id counts as equal when both sides are the same reference or both null, or when
            // the left one is non-null and string-equal to the right. Retries is ignored, so two
            // requests that differ only in retry count are equal.
            return 
                (
                    this.GroupId == input.GroupId ||
                    (this.GroupId != null &&
                    this.GroupId.Equals(input.GroupId))
                ) && 
                (
                    this.PersonIdToAccept == input.PersonIdToAccept ||
                    (this.PersonIdToAccept != null &&
                    this.PersonIdToAccept.Equals(input.PersonIdToAccept))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // This mixes the same two properties as Equals, so equal requests hash alike. Example:
            // with both ids null the result stays 41; with only GroupId set to a string whose hash
            // is 10 it is 41 * 59 + 10 = 2429. A present PersonIdToAccept multiplies that by 59
            // and adds its own hash, wrapping on overflow.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                if (this.GroupId != null)
                    hashCode = hashCode * 59 + this.GroupId.GetHashCode();
                if (this.PersonIdToAccept != null)
                    hashCode = hashCode * 59 + this.PersonIdToAccept.GetHashCode();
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
            // No results are yielded, so validation through IValidatableObject always passes; the
            // non-null rule lives only in the public constructor.
            yield break;
        }

        public string Identifier => null;

        /// <summary>
        /// Retries uses the same managed/unmanaged split as the ids, and when managed reads a Realm
        /// integer cast to int. It has no DataMember, so it is stored in Realm but never written to
        /// JSON.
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
        /// Names ClientGroupPendingJoinAcceptConfirmation as the result type paired with this
        /// request.
        /// </summary>
        public Type GetReturnType()
        {
            return typeof(ClientGroupPendingJoinAcceptConfirmation);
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
        /// This is the weaving helper named by the [Woven] attribute on the class; Realm uses it to
        /// create instances, copy unmanaged data in, and ask for a primary key.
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
                // The cast assumes only instances of this class reach this helper.
                var typedInstance = (ClientGroupPendingJoinAcceptRequest)instance;
                // Each line reads a backing field and writes it through the property, which goes
                // to Realm storage once the object is managed. With skipDefaults set, a field
                // still at its default is skipped: a null id, or a retries value of 0, is not
                // written.
                if (!skipDefaults || typedInstance.groupId != default(string)) { typedInstance.GroupId = typedInstance.groupId; }
                if (!skipDefaults || typedInstance.personIdToAccept != default(string)) { typedInstance.PersonIdToAccept = typedInstance.personIdToAccept; }
                if (!skipDefaults || typedInstance.retries != default(int)) { typedInstance.Retries = typedInstance.retries; }
            }

            /// <summary>
            /// Returning false with a null value reports that this class has no primary key. Realm
            /// therefore matches nothing by key, and two requests with the same ids are kept as
            /// separate objects.
            /// </summary>
            [global::Realms.Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                value = null;
                return false;
            }

            /// <summary>
            /// This uses the protected parameterless constructor, so Realm can build instances
            /// without the public constructor's non-null checks.
            /// </summary>
            public RealmObject CreateInstance()
            {
                return new ClientGroupPendingJoinAcceptRequest();
            }
        }
    }
}
