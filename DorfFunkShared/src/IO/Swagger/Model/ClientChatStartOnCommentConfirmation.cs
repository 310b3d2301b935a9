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
    /// The answer to a chat start on a comment: the new (or existing) chat.
    /// </summary>
    [DataContract]
    public class ClientChatStartOnCommentConfirmation : IEquatable<ClientChatStartOnCommentConfirmation>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientChatStartOnCommentConfirmation" /> class.
        /// </summary>
        [JsonConstructor]
        public ClientChatStartOnCommentConfirmation()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientChatStartOnCommentConfirmation" /> class.
        /// </summary>
        /// <param name="Chat">Chat.</param>
        public ClientChatStartOnCommentConfirmation(ClientChat Chat = default)
        {
            this.Chat = Chat;
        }

        /// <summary>
        /// Gets or Sets Chat
        /// </summary>
        [DataMember(Name="chat", EmitDefaultValue=false)]
        public ClientChat Chat { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientChatStartOnCommentConfirmation {\n");
            sb.Append("  Chat: ").Append(Chat).Append("\n");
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
            return this.Equals(input as ClientChatStartOnCommentConfirmation);
        }

        /// <summary>
        /// Returns true if ClientChatStartOnCommentConfirmation instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientChatStartOnCommentConfirmation to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientChatStartOnCommentConfirmation input)
        {
            if (input == null)
                return false;

            return 
                (
                    Equals(this.Chat, input.Chat)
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
                if (this.Chat != null)
                    hashCode = hashCode * 59 + this.Chat.GetHashCode();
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
