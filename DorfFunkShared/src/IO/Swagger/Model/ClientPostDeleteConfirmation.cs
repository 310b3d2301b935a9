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
    /// The answer to a post delete request: the id of the deleted post.
    /// </summary>
    [DataContract]
    public class ClientPostDeleteConfirmation : IEquatable<ClientPostDeleteConfirmation>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPostDeleteConfirmation" /> class.
        /// </summary>
        [JsonConstructor]
        public ClientPostDeleteConfirmation()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPostDeleteConfirmation" /> class.
        /// </summary>
        /// <param name="postId">PostId.</param>
        public ClientPostDeleteConfirmation(string postId = default)
        {
            this.PostId = postId;
        }

        /// <summary>
        /// Gets or Sets PostId
        /// </summary>
        [DataMember(Name="postId", EmitDefaultValue=false)]
        public string PostId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientPostDeleteConfirmation {\n");
            sb.Append("  PostId: ").Append(PostId).Append("\n");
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
            return this.Equals(input as ClientPostDeleteConfirmation);
        }

        /// <summary>
        /// Returns true if ClientPostDeleteConfirmation instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientPostDeleteConfirmation to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientPostDeleteConfirmation input)
        {
            if (input == null)
                return false;

            return 
                (
                    Equals(this.PostId, input.PostId)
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
                if (this.PostId != null)
                    hashCode = hashCode * 59 + this.PostId.GetHashCode();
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
