using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model {
    /// <summary>
    /// 
    /// </summary>
    [DataContract]
    public partial class ClientGroupCreateConfirmation : IEquatable<ClientGroupCreateConfirmation>, IValidatableObject { /// <summary>
                                                                                                                         /// Initializes a new instance of the <see cref="ClientGroupCreateConfirmation" /> class.
                                                                                                                         /// </summary>
        /// <param name="createdGroup">createdGroup (required).</param>
        [Newtonsoft.Json.JsonConstructorAttribute]
        protected ClientGroupCreateConfirmation() { }
        /// <summary>
        /// Wraps the group the server created. This constructor rejects a null group with
        /// InvalidDataException. CreatedGroup can still be null on an instance built through the
        /// protected constructor, for example when Newtonsoft reads a response without
        /// createdGroup.
        /// </summary>
        public ClientGroupCreateConfirmation(ClientGroup CreatedGroup = default(ClientGroup)) {
            // to ensure "createdGroup" is required (not null)
            if (CreatedGroup == null) {
                throw new InvalidDataException("CreatedGroup is a required property for ClientGroupCreateConfirmation and cannot be null");
            }
            else {
                this.CreatedGroup = CreatedGroup;
            }
        }

        /// <summary>
        /// Gets or Sets CreatedGroup
        /// </summary>
        [DataMember(Name = "createdGroup", EmitDefaultValue = false)]
        public ClientGroup CreatedGroup { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString() {
            var sb = new StringBuilder();
            sb.Append("class ClientGroupCreateConfirmation {\n");
            sb.Append("  CreatedGroup: ").Append(CreatedGroup).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input) {
            // An object of any other type becomes null through the cast and compares unequal.
            return this.Equals(input as ClientGroupCreateConfirmation);
        }

        /// <summary>
        /// Returns true if ClientGroupCreateConfirmation instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientGroupCreateConfirmation to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientGroupCreateConfirmation input) {
            if (input == null)
                return false;
            // Equal when both hold the same reference, both hold null, or ClientGroup.Equals
            // reports them equal.
            return
                (
                    this.CreatedGroup == input.CreatedGroup ||
                    (this.CreatedGroup != null &&
                    this.CreatedGroup.Equals(input.CreatedGroup))
                    );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode() {
            unchecked // Overflow is fine, just wrap
            {
                // With a CreatedGroup hashing to 100, the result is 41 * 59 + 100 = 2519. With no
                // group it stays 41.
                int hashCode = 41;
                if (this.CreatedGroup != null)
                    hashCode = hashCode * 59 + this.CreatedGroup.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext) {
            // Yields no results, so validation always succeeds.
            yield break;
        }
    }
}
