using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// The answer to a group delete request: the id of the deleted group.
    /// </summary>
    [DataContract]
    public class ClientGroupDeleteConfirmation : IEquatable<ClientGroupDeleteConfirmation>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientGroupDeleteConfirmation" /> class.
        /// </summary>
        [JsonConstructor]
        public ClientGroupDeleteConfirmation()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientGroupDeleteConfirmation" /> class.
        /// </summary>
        /// <param name="GroupId">GroupId.</param>
        public ClientGroupDeleteConfirmation(string GroupId = default)
        {
            this.GroupId = GroupId;
        }

        /// <summary>
        /// Gets or Sets GroupId
        /// </summary>
        [DataMember(Name="groupId", EmitDefaultValue=false)]
        public string GroupId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientGroupDeleteConfirmation {\n");
            sb.Append("  GroupId: ").Append(GroupId).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as ClientGroupDeleteConfirmation);
        }

        /// <summary>
        /// Returns true if ClientGroupDeleteConfirmation instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientGroupDeleteConfirmation to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientGroupDeleteConfirmation input)
        {
            if (input == null)
                return false;

            return 
                (
                    Equals(this.GroupId, input.GroupId)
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
                if (this.GroupId != null)
                    hashCode = hashCode * 59 + this.GroupId.GetHashCode();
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
            yield break;
        }
    }
}
