using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model
{ 
    /// <summary>
    /// Wraps the group sent back after a change. This is not a Realm object; it only carries a
    /// ClientGroup through JSON.
    /// </summary>
    [DataContract]
    public class ClientGroupChangeConfirmation :  IEquatable<ClientGroupChangeConfirmation>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientGroupChangeConfirmation" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected ClientGroupChangeConfirmation() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientGroupChangeConfirmation" /> class.
        /// </summary>
        /// <param name="UpdatedGroup">UpdatedGroup (required).</param>
         public ClientGroupChangeConfirmation(ClientGroup UpdatedGroup = default(ClientGroup))
        {
            // to ensure "UpdatedGroup" is required (not null)
            if (UpdatedGroup == null)
            {
                // This check runs only in this constructor. JSON deserialization uses the
                // protected one, and the setter is public, so UpdatedGroup can still be null
                // afterwards.
                throw new InvalidDataException("UpdatedGroup is a required property for ClientGroupChangeConfirmation and cannot be null");
            }
            else
            {
                this.UpdatedGroup = UpdatedGroup;
            }
        }
        
        /// <summary>
        /// Gets or Sets UpdatedGroup
        /// </summary>
        [DataMember(Name="updatedGroup", EmitDefaultValue=false)]
        public ClientGroup UpdatedGroup { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientGroupChangeConfirmation {\n");
            // Nests the full ClientGroup text, with its own line breaks.
            sb.Append("  UpdatedGroup: ").Append(UpdatedGroup).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // The group is written under "updatedGroup", using its own DataMember names and null
            // handling.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as ClientGroupChangeConfirmation);
        }

        /// <summary>
        /// Returns true if ClientGroupChangeConfirmation instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientGroupChangeConfirmation to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientGroupChangeConfirmation input)
        {
            if (input == null)
                return false;

            // Delegates to ClientGroup.Equals, so two confirmations match when their groups match
            // field by field.
            return 
                (
                    this.UpdatedGroup == input.UpdatedGroup ||
                    (this.UpdatedGroup != null &&
                    this.UpdatedGroup.Equals(input.UpdatedGroup))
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
                // The result is 41 when UpdatedGroup is null, otherwise 2419 plus the group's
                // hash.
                int hashCode = 41;
                if (this.UpdatedGroup != null)
                    hashCode = hashCode * 59 + this.UpdatedGroup.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <return>Validation Result</return>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // Nothing is checked here, not even the required UpdatedGroup.
            yield break;
        }
    }

}
