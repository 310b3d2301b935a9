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
    /// The answer to a chat flag request.
    /// </summary>
    [DataContract]
    public class ClientChatFlagConfirmation : IEquatable<ClientChatFlagConfirmation>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientChatFlagConfirmation" /> class.
        /// </summary>
        [JsonConstructor]
        public ClientChatFlagConfirmation()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientChatFlagConfirmation" /> class.
        /// </summary>
        /// <param name="ChatId">ChatId.</param>
        public ClientChatFlagConfirmation(string ChatId = default)
        {
            this.ChatId = ChatId;
        }

        /// <summary>
        /// Gets or Sets ChatId
        /// </summary>
        [DataMember(Name="chatId", EmitDefaultValue=false)]
        public string ChatId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientChatFlagConfirmation {\n");
            sb.Append("  ChatId: ").Append(ChatId).Append("\n");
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
            return this.Equals(input as ClientChatFlagConfirmation);
        }

        /// <summary>
        /// Returns true if ClientChatFlagConfirmation instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientChatFlagConfirmation to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientChatFlagConfirmation input)
        {
            if (input == null)
                return false;

            return 
                (
                    Equals(this.ChatId, input.ChatId)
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
                if (this.ChatId != null)
                    hashCode = hashCode * 59 + this.ChatId.GetHashCode();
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
