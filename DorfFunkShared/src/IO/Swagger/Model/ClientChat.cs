using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using de.bravavex.vellania.dd.BaseComponents;

namespace IO.Swagger.Model
{
    /// <summary>
    /// A chat of the person: its participants, its last message and how many messages are unread.
    /// </summary>
    [DataContract]
    public class ClientChat : IEquatable<ClientChat>, IValidatableObject
    {
        /// <summary>
        /// Defines FilterStatusEnum
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum FilterStatusEnum
        {
            /// <summary>
            /// Enum BLOCKED for value: BLOCKED
            /// </summary>
            [EnumMember(Value = "BLOCKED")]
            BLOCKED = 1,
            /// <summary>
            /// Enum FLAGGED for value: FLAGGED
            /// </summary>
            [EnumMember(Value = "FLAGGED")]
            FLAGGED = 2
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientChat" /> class.
        /// </summary>
        [JsonConstructor]
        public ClientChat()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientChat" /> class.
        /// </summary>
        /// <param name="Id">Id.</param>
        /// <param name="ChatParticipants">ChatParticipants.</param>
        /// <param name="LastMessage">LastMessage.</param>
        /// <param name="UnreadMessageCount">UnreadMessageCount.</param>
        /// <param name="FilterStatusEnumValue">FilterStatusEnumValue.</param>
        public ClientChat(string Id = default, List<ClientChatParticipant> ChatParticipants = default, ClientChatMessage LastMessage = default, long? UnreadMessageCount = default, FilterStatusEnum? FilterStatusEnumValue = default)
        {
            this.Id = Id;
            this.ChatParticipants = ChatParticipants;
            this.LastMessage = LastMessage;
            this.UnreadMessageCount = UnreadMessageCount;
            this.FilterStatusEnumValue = FilterStatusEnumValue;
        }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or Sets ChatParticipants
        /// </summary>
        [DataMember(Name="chatParticipants", EmitDefaultValue=false)]
        public List<ClientChatParticipant> ChatParticipants { get; set; }

        /// <summary>
        /// Gets or Sets LastMessage
        /// </summary>
        [DataMember(Name="lastMessage", EmitDefaultValue=false)]
        public ClientChatMessage LastMessage { get; set; }

        /// <summary>
        /// Gets or Sets UnreadMessageCount
        /// </summary>
        [DataMember(Name="unreadMessageCount", EmitDefaultValue=false)]
        public long? UnreadMessageCount { get; set; }

        /// <summary>
        /// Gets or Sets FilterStatusEnumValue
        /// </summary>
        [DataMember(Name="filterStatus", EmitDefaultValue=false)]
        public FilterStatusEnum? FilterStatusEnumValue { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientChat {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  ChatParticipants: ").Append(ChatParticipants).Append("\n");
            sb.Append("  LastMessage: ").Append(LastMessage).Append("\n");
            sb.Append("  UnreadMessageCount: ").Append(UnreadMessageCount).Append("\n");
            sb.Append("  FilterStatusEnumValue: ").Append(FilterStatusEnumValue).Append("\n");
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
            return this.Equals(input as ClientChat);
        }

        /// <summary>
        /// Returns true if ClientChat instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientChat to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientChat input)
        {
            if (input == null)
                return false;

            return 
                (
                    Equals(this.Id, input.Id)
                ) && 
                (
                    this.ChatParticipants == input.ChatParticipants ||
                    (this.ChatParticipants != null && input.ChatParticipants != null &&
                    this.ChatParticipants.SequenceEqual(input.ChatParticipants))
                ) && 
                (
                    Equals(this.LastMessage, input.LastMessage)
                ) && 
                (
                    Equals(this.UnreadMessageCount, input.UnreadMessageCount)
                ) && 
                (
                    Equals(this.FilterStatusEnumValue, input.FilterStatusEnumValue)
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
                if (this.Id != null)
                    hashCode = hashCode * 59 + this.Id.GetHashCode();
                if (this.ChatParticipants != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.ChatParticipants);
                if (this.LastMessage != null)
                    hashCode = hashCode * 59 + this.LastMessage.GetHashCode();
                if (this.UnreadMessageCount != null)
                    hashCode = hashCode * 59 + this.UnreadMessageCount.GetHashCode();
                if (this.FilterStatusEnumValue != null)
                    hashCode = hashCode * 59 + this.FilterStatusEnumValue.GetHashCode();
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
