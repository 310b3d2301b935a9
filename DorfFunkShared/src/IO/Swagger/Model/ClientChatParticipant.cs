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
    /// A participant of a chat, with the times up to which it has received and read the messages.
    /// </summary>
    [DataContract]
    public class ClientChatParticipant : IEquatable<ClientChatParticipant>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientChatParticipant" /> class.
        /// </summary>
        [JsonConstructor]
        public ClientChatParticipant()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientChatParticipant" /> class.
        /// </summary>
        /// <param name="Id">Id.</param>
        /// <param name="Person">Person.</param>
        /// <param name="ReceivedTime">ReceivedTime.</param>
        /// <param name="ReadTime">ReadTime.</param>
        public ClientChatParticipant(string Id = default, ClientPersonReference Person = default, long? ReceivedTime = default, long? ReadTime = default)
        {
            this.Id = Id;
            this.Person = Person;
            this.ReceivedTime = ReceivedTime;
            this.ReadTime = ReadTime;
        }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or Sets Person
        /// </summary>
        [DataMember(Name="person", EmitDefaultValue=false)]
        public ClientPersonReference Person { get; set; }

        /// <summary>
        /// Gets or Sets ReceivedTime
        /// </summary>
        [DataMember(Name="receivedTime", EmitDefaultValue=false)]
        public long? ReceivedTime { get; set; }

        /// <summary>
        /// Gets or Sets ReadTime
        /// </summary>
        [DataMember(Name="readTime", EmitDefaultValue=false)]
        public long? ReadTime { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientChatParticipant {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Person: ").Append(Person).Append("\n");
            sb.Append("  ReceivedTime: ").Append(ReceivedTime).Append("\n");
            sb.Append("  ReadTime: ").Append(ReadTime).Append("\n");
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
            return this.Equals(input as ClientChatParticipant);
        }

        /// <summary>
        /// Returns true if ClientChatParticipant instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientChatParticipant to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientChatParticipant input)
        {
            if (input == null)
                return false;

            return 
                (
                    Equals(this.Id, input.Id)
                ) && 
                (
                    Equals(this.Person, input.Person)
                ) && 
                (
                    Equals(this.ReceivedTime, input.ReceivedTime)
                ) && 
                (
                    Equals(this.ReadTime, input.ReadTime)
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
                if (this.Person != null)
                    hashCode = hashCode * 59 + this.Person.GetHashCode();
                if (this.ReceivedTime != null)
                    hashCode = hashCode * 59 + this.ReceivedTime.GetHashCode();
                if (this.ReadTime != null)
                    hashCode = hashCode * 59 + this.ReadTime.GetHashCode();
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
