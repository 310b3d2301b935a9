using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using de.bravavex.vellania.dd.SharedComponents.Push;
using de.bravavex.vellania.dd.SharedComponents.Push.Event;

namespace IO.Swagger.Model {
    /// <summary>
    /// ClientGroupPendingJoinDenyConfirmation
    /// </summary>
    [DataContract]
    public class ClientGroupPendingJoinDenyConfirmation : EventArgs, IEquatable<ClientGroupPendingJoinDenyConfirmation>, IValidatableObject, IPushEvent
    { 
        /// <summary>
        /// Defines GroupMembershipStatus
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum GroupMembershipStatusEnum
        {
            /// <summary>
            /// Enum PENDING for value: PENDING
            /// </summary>
            [EnumMember(Value = "PENDING")]
            PENDING = 1,
            /// <summary>
            /// Enum APPROVED for value: APPROVED
            /// </summary>
            [EnumMember(Value = "APPROVED")]
            APPROVED = 2,
            /// <summary>
            /// Enum REJECTED for value: REJECTED
            /// </summary>
            [EnumMember(Value = "REJECTED")]
            REJECTED = 3,
            /// <summary>
            /// Enum NOT_MEMBER for value: NOT_MEMBER
            /// </summary>
            [EnumMember(Value = "NOT_MEMBER")]
            NOT_MEMBER = 4        }
      

        /// <summary>
        /// Gets or Sets GroupMembershipStatus
        /// </summary>
        [DataMember(Name="groupMembershipStatus", EmitDefaultValue=false)]
        public GroupMembershipStatusEnum GroupMembershipStatus { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientGroupPendingJoinDenyConfirmation" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected ClientGroupPendingJoinDenyConfirmation() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientGroupPendingJoinDenyConfirmation" /> class.
        /// </summary>
        /// <param name="GroupId">GroupId (required).</param>
        /// <param name="GroupMembershipStatus">GroupMembershipStatus (required).</param>
        /// <param name="GroupMembershipStatusChanged">GroupMembershipStatusChanged.</param>
        public ClientGroupPendingJoinDenyConfirmation(string GroupId = null, GroupMembershipStatusEnum GroupMembershipStatus = default(GroupMembershipStatusEnum), bool? GroupMembershipStatusChanged = null)
        {
            // to ensure "GroupId" is required (not null)
            if (GroupId == null) {
                // Only this constructor checks GroupId. Json.NET uses the protected
                // JsonConstructor one, so a deserialized reply can still carry a null GroupId.
                throw new InvalidDataException("GroupId is a required property for ClientGroupPendingJoinDenyConfirmation and cannot be null");
            }
            else
            {
                this.GroupId = GroupId;
            }
            // No enum member is 0, so the default status is an unnamed value. With
            // EmitDefaultValue=false, Json.NET omits it from the output.
            this.GroupMembershipStatus = GroupMembershipStatus;
            // Null means the flag was not reported, and it is omitted from JSON as well.
            this.GroupMembershipStatusChanged = GroupMembershipStatusChanged;
        }
        
        /// <summary>
        /// Gets or Sets GroupId
        /// </summary>
        [DataMember(Name="groupId", EmitDefaultValue=false)]
        public string GroupId { get; set; }

        /// <summary>
        /// Gets or Sets GroupMembershipStatusChanged
        /// </summary>
        [DataMember(Name="groupMembershipStatusChanged", EmitDefaultValue=false)]
        public bool? GroupMembershipStatusChanged { get; set; }

        // Merged from the other copy of this class (007 Shared/Push/Event/ClientGroupPendingJoinDenyConfirmation.cs, left out
        // of the build): this confirmation also arrives as a push event (CrossPlatformPushManager).

        /// <summary>
        /// Push event for a group join request that was denied. Tapping the notification leads to
        /// no page, because the navigation information is null.
        /// </summary>
        public NotificationClickedNavigationInformation NotificationClickedNavigationInformation => null;

        public bool ShouldBeEnergySavingIfSilent { get; set; }

        public bool ShouldSkipInAppNotification { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class ClientGroupPendingJoinDenyConfirmation {\n");
            // A null value appends nothing, so a missing GroupId prints as an empty field.
            sb.Append("  GroupId: ").Append(GroupId).Append("\n");
            sb.Append("  GroupMembershipStatus: ").Append(GroupMembershipStatus).Append("\n");
            sb.Append("  GroupMembershipStatusChanged: ").Append(GroupMembershipStatusChanged).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Only DataMember properties are written, under their camelCase names, with the status
            // as its EnumMember string.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any other type, or null, becomes null here and compares unequal.
            return this.Equals(input as ClientGroupPendingJoinDenyConfirmation);
        }

        /// <summary>
        /// Returns true if ClientGroupPendingJoinDenyConfirmation instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientGroupPendingJoinDenyConfirmation to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientGroupPendingJoinDenyConfirmation input)
        {
            if (input == null)
                return false;

            // Two null GroupIds count as equal, and strings compare ordinally. These three fields
            // must stay in step with GetHashCode.
            return 
                (
                    this.GroupId == input.GroupId ||
                    (this.GroupId != null &&
                    this.GroupId.Equals(input.GroupId))
                ) && 
                (
                    this.GroupMembershipStatus == input.GroupMembershipStatus ||
                    (this.GroupMembershipStatus != null &&
                    this.GroupMembershipStatus.Equals(input.GroupMembershipStatus))
                ) && 
                (
                    this.GroupMembershipStatusChanged == input.GroupMembershipStatusChanged ||
                    (this.GroupMembershipStatusChanged != null &&
                    this.GroupMembershipStatusChanged.Equals(input.GroupMembershipStatusChanged))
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
                // The hash starts at 41, and each set field is folded in as hash * 59 + field
                // hash. With only GroupId set, the value is 2419 + GroupId.GetHashCode().
                int hashCode = 41;
                if (this.GroupId != null)
                    hashCode = hashCode * 59 + this.GroupId.GetHashCode();
                if (this.GroupMembershipStatus != null)
                    hashCode = hashCode * 59 + this.GroupMembershipStatus.GetHashCode();
                if (this.GroupMembershipStatusChanged != null)
                    hashCode = hashCode * 59 + this.GroupMembershipStatusChanged.GetHashCode();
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
            // No checks are made, so validation always passes. The GroupId rule exists only in the
            // public constructor.
            yield break;
        }
    }
}
