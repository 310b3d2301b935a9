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
    /// Starts a chat with the author of a comment, with a first message.
    /// </summary>
    [DataContract]
    public class ClientChatStartOnCommentRequest : IEquatable<ClientChatStartOnCommentRequest>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientChatStartOnCommentRequest" /> class.
        /// </summary>
        [JsonConstructor]
        public ClientChatStartOnCommentRequest()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientChatStartOnCommentRequest" /> class.
        /// </summary>
        /// <param name="CommentId">CommentId.</param>
        /// <param name="Message">Message.</param>
        /// <param name="SentTime">SentTime.</param>
        /// <param name="TemporaryMediaItemId">TemporaryMediaItemId.</param>
        public ClientChatStartOnCommentRequest(string CommentId = default, string Message = default, long? SentTime = default, string TemporaryMediaItemId = default)
        {
            this.CommentId = CommentId;
            this.Message = Message;
            this.SentTime = SentTime;
            this.TemporaryMediaItemId = TemporaryMediaItemId;
        }

        /// <summary>
        /// Gets or Sets CommentId
        /// </summary>
        [DataMember(Name="commentId", EmitDefaultValue=false)]
        public string CommentId { get; set; }

        /// <summary>
        /// Gets or Sets Message
        /// </summary>
        [DataMember(Name="message", EmitDefaultValue=false)]
        public string Message { get; set; }

        /// <summary>
        /// Gets or Sets SentTime
        /// </summary>
        [DataMember(Name="sentTime", EmitDefaultValue=false)]
        public long? SentTime { get; set; }

        /// <summary>
        /// Gets or Sets TemporaryMediaItemId
        /// </summary>
        [DataMember(Name="temporaryMediaItemId", EmitDefaultValue=false)]
        public string TemporaryMediaItemId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientChatStartOnCommentRequest {\n");
            sb.Append("  CommentId: ").Append(CommentId).Append("\n");
            sb.Append("  Message: ").Append(Message).Append("\n");
            sb.Append("  SentTime: ").Append(SentTime).Append("\n");
            sb.Append("  TemporaryMediaItemId: ").Append(TemporaryMediaItemId).Append("\n");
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
            return this.Equals(input as ClientChatStartOnCommentRequest);
        }

        /// <summary>
        /// Returns true if ClientChatStartOnCommentRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientChatStartOnCommentRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientChatStartOnCommentRequest input)
        {
            if (input == null)
                return false;

            return 
                (
                    Equals(this.CommentId, input.CommentId)
                ) && 
                (
                    Equals(this.Message, input.Message)
                ) && 
                (
                    Equals(this.SentTime, input.SentTime)
                ) && 
                (
                    Equals(this.TemporaryMediaItemId, input.TemporaryMediaItemId)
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
                if (this.CommentId != null)
                    hashCode = hashCode * 59 + this.CommentId.GetHashCode();
                if (this.Message != null)
                    hashCode = hashCode * 59 + this.Message.GetHashCode();
                if (this.SentTime != null)
                    hashCode = hashCode * 59 + this.SentTime.GetHashCode();
                if (this.TemporaryMediaItemId != null)
                    hashCode = hashCode * 59 + this.TemporaryMediaItemId.GetHashCode();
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
