using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ClientHappeningParticipationRevokeConfirmation
    /// </summary>
    [DataContract]
    public class ClientHappeningParticipationRevokeConfirmation : IEquatable<ClientHappeningParticipationRevokeConfirmation>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientHappeningParticipationRevokeConfirmation" /> class.
        /// </summary>
        /// <param name="UpdatedHappening">UpdatedHappening.</param>
        public ClientHappeningParticipationRevokeConfirmation(ClientPost UpdatedHappening = null)
        {
            // Null is allowed and is omitted when serialized, because EmitDefaultValue is false.
            this.UpdatedHappening = UpdatedHappening;
        }

        /// <summary>
        /// Gets or Sets UpdatedHappening
        /// </summary>
        [DataMember(Name = "updatedHappening", EmitDefaultValue = false)]
        public ClientPost UpdatedHappening { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientHappeningParticipationRevokeConfirmation {\n");
            sb.Append("  UpdatedHappening: ").Append(UpdatedHappening).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any other type, or null, gives false through the typed overload.
            return this.Equals(input as ClientHappeningParticipationRevokeConfirmation);
        }

        /// <summary>
        /// Returns true if ClientHappeningParticipationRevokeConfirmation instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientHappeningParticipationRevokeConfirmation to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientHappeningParticipationRevokeConfirmation input)
        {
            if (input == null)
                return false;

            // Equality rests on ClientPost.Equals. Two confirmations without a post are equal.
            return
                (
                    this.UpdatedHappening == input.UpdatedHappening ||
                    (this.UpdatedHappening != null &&
                    this.UpdatedHappening.Equals(input.UpdatedHappening))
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
                // With no post the hash is the seed 41. Otherwise it is 41 * 59 + post hash,
                // wrapping on overflow.
                if (this.UpdatedHappening != null)
                    hashCode = hashCode * 59 + this.UpdatedHappening.GetHashCode();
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
            // No rule is checked, so every instance passes validation.
            yield break;
        }
    }
}
