using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace IO.Swagger.Model
{ 
    /// <summary>
    /// ClientPersonChangeHomeAreaResponse
    /// </summary>
    [DataContract]
    public class ClientPersonChangeHomeAreaResponse : IEquatable<ClientPersonChangeHomeAreaResponse>, IValidatableObject
    {
        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum StatusEnum
        {
            /// <summary>
            /// Enum PENDING for "PENDING"
            /// </summary>
            [EnumMember(Value = "PENDING")]
            PENDING = 1,
            /// <summary>
            /// Enum APPROVED for "APPROVED"
            /// </summary>
            [EnumMember(Value = "APPROVED")]
            APPROVED = 2,
            /// <summary>
            /// Enum REJECTED for "REJECTED"
            /// </summary>
            [EnumMember(Value = "REJECTED")]
            REJECTED = 3,
            /// <summary>
            /// Enum UNSELECTEDAPPROVED for "UNSELECTED_APPROVED"
            /// </summary>
            [EnumMember(Value = "UNSELECTED_APPROVED")]
            UNSELECTEDAPPROVED = 4
        }

        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        [DataMember(Name="status", EmitDefaultValue=false)]
        public StatusEnum? Status { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPersonChangeHomeAreaResponse" /> class.
        /// </summary>
        /// <param name="HomeAreaId">HomeAreaId.</param>
        /// <param name="PersonId">PersonId.</param>
        /// <param name="Status">Status.</param>
        public ClientPersonChangeHomeAreaResponse(string HomeAreaId = null, string PersonId = null, StatusEnum? Status = null)
        {
            // Status is nullable and its enum starts at 1, so an unset status is null, never 0.
            // StringEnumConverter with EnumMember writes the wire names, e.g. UNSELECTEDAPPROVED
            // becomes "UNSELECTED_APPROVED".
            this.HomeAreaId = HomeAreaId;
            this.PersonId = PersonId;
            this.Status = Status;
        }
        
        /// <summary>
        /// Gets or Sets HomeAreaId
        /// </summary>
        [DataMember(Name="homeAreaId", EmitDefaultValue=false)]
        public string HomeAreaId { get; set; }
        /// <summary>
        /// Gets or Sets PersonId
        /// </summary>
        [DataMember(Name="personId", EmitDefaultValue=false)]
        public string PersonId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientPersonChangeHomeAreaResponse {\n");
            sb.Append("  HomeAreaId: ").Append(HomeAreaId).Append("\n");
            sb.Append("  PersonId: ").Append(PersonId).Append("\n");
            // A null Status appends nothing. Otherwise the C# member name is printed, e.g.
            // UNSELECTEDAPPROVED, not the wire value.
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
            // Because of [DataContract], Json.NET uses the DataMember names and skips null
            // members, including an unset Status.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A null or a different type turns into null through "as", so the typed overload
            // returns false.
            return this.Equals(input as ClientPersonChangeHomeAreaResponse);
        }

        /// <summary>
        /// Returns true if ClientPersonChangeHomeAreaResponse instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientPersonChangeHomeAreaResponse to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientPersonChangeHomeAreaResponse input)
        {
            if (input == null)
                return false;

            // Every field must match. Null equals null, including two unset statuses.
            return 
                (
                    this.HomeAreaId == input.HomeAreaId ||
                    (this.HomeAreaId != null &&
                    this.HomeAreaId.Equals(input.HomeAreaId))
                ) && 
                (
                    this.PersonId == input.PersonId ||
                    (this.PersonId != null &&
                    this.PersonId.Equals(input.PersonId))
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
                // Start at 41 and fold in each non-null field as hash * 59 + fieldHash. A null
                // field adds nothing, so all three unset gives 41.
                int hashCode = 41;
                if (this.HomeAreaId != null)
                    hashCode = hashCode * 59 + this.HomeAreaId.GetHashCode();
                if (this.PersonId != null)
                    hashCode = hashCode * 59 + this.PersonId.GetHashCode();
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
            // No rules are declared, so validation always succeeds.
            yield break;
        }
    }

}
