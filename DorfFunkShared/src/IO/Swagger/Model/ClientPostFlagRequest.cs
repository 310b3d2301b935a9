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
    /// Reports a post as inappropriate, with a comment of the person (as ClientCommentFlagRequest does for comments).
    /// </summary>
    [DataContract]
    public class ClientPostFlagRequest : IEquatable<ClientPostFlagRequest>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPostFlagRequest" /> class.
        /// </summary>
        [JsonConstructor]
        public ClientPostFlagRequest()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPostFlagRequest" /> class.
        /// </summary>
        /// <param name="Comment">Comment.</param>
        /// <param name="PostId">PostId.</param>
        public ClientPostFlagRequest(string Comment = default, string PostId = default)
        {
            this.Comment = Comment;
            this.PostId = PostId;
        }

        /// <summary>
        /// Gets or Sets Comment
        /// </summary>
        [DataMember(Name="comment", EmitDefaultValue=false)]
        public string Comment { get; set; }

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
            sb.Append("class ClientPostFlagRequest {\n");
            sb.Append("  Comment: ").Append(Comment).Append("\n");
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
            return this.Equals(input as ClientPostFlagRequest);
        }

        /// <summary>
        /// Returns true if ClientPostFlagRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientPostFlagRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientPostFlagRequest input)
        {
            if (input == null)
                return false;

            return 
                (
                    Equals(this.Comment, input.Comment)
                ) && 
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
                if (this.Comment != null)
                    hashCode = hashCode * 59 + this.Comment.GetHashCode();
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
