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
    /// The answer to a chat message send request: the message as stored.
    /// </summary>
    [DataContract]
    public class ClientChatMessageSentConfirmation : IEquatable<ClientChatMessageSentConfirmation>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientChatMessageSentConfirmation" /> class.
        /// </summary>
        [JsonConstructor]
        public ClientChatMessageSentConfirmation()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientChatMessageSentConfirmation" /> class.
        /// </summary>
        /// <param name="ChatMessage">ChatMessage.</param>
        public ClientChatMessageSentConfirmation(ClientChatMessage ChatMessage = default)
        {
            this.ChatMessage = ChatMessage;
        }

        /// <summary>
        /// Gets or Sets ChatMessage
        /// </summary>
        [DataMember(Name="chatMessage", EmitDefaultValue=false)]
        public ClientChatMessage ChatMessage { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientChatMessageSentConfirmation {\n");
            sb.Append("  ChatMessage: ").Append(ChatMessage).Append("\n");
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
            return this.Equals(input as ClientChatMessageSentConfirmation);
        }

        /// <summary>
        /// Returns true if ClientChatMessageSentConfirmation instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientChatMessageSentConfirmation to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientChatMessageSentConfirmation input)
        {
            if (input == null)
                return false;

            return 
                (
                    Equals(this.ChatMessage, input.ChatMessage)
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
                if (this.ChatMessage != null)
                    hashCode = hashCode * 59 + this.ChatMessage.GetHashCode();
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
