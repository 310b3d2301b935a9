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
    /// The answer to a post change request: the id of the changed post and the post as it is now.
    /// </summary>
    [DataContract]
    public class ClientPostChangeConfirmation : IEquatable<ClientPostChangeConfirmation>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPostChangeConfirmation" /> class.
        /// </summary>
        [JsonConstructor]
        public ClientPostChangeConfirmation()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPostChangeConfirmation" /> class.
        /// </summary>
        /// <param name="postId">PostId.</param>
        /// <param name="post">Post.</param>
        public ClientPostChangeConfirmation(string postId = default, ClientPost post = default)
        {
            this.PostId = postId;
            this.Post = post;
        }

        /// <summary>
        /// Gets or Sets PostId
        /// </summary>
        [DataMember(Name="postId", EmitDefaultValue=false)]
        public string PostId { get; set; }

        /// <summary>
        /// Gets or Sets Post
        /// </summary>
        [DataMember(Name="post", EmitDefaultValue=false)]
        public ClientPost Post { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientPostChangeConfirmation {\n");
            sb.Append("  PostId: ").Append(PostId).Append("\n");
            sb.Append("  Post: ").Append(Post).Append("\n");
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
            return this.Equals(input as ClientPostChangeConfirmation);
        }

        /// <summary>
        /// Returns true if ClientPostChangeConfirmation instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientPostChangeConfirmation to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientPostChangeConfirmation input)
        {
            if (input == null)
                return false;

            return 
                (
                    Equals(this.PostId, input.PostId)
                ) && 
                (
                    Equals(this.Post, input.Post)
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
                if (this.Post != null)
                    hashCode = hashCode * 59 + this.Post.GetHashCode();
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
