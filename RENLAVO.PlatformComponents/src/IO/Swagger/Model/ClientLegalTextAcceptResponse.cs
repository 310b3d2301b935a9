using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.CompilerServices;
using Realms;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents;
using RENLAVO.PlatformComponents.Service.Legal;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.RestEventQueueing.Model;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ClientLegalTextAcceptResponse
    /// </summary>
    [DataContract]
    public class ClientLegalTextAcceptResponse : IEquatable<ClientLegalTextAcceptResponse>, IValidatableObject
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientLegalTextAcceptResponse" /> class.
        /// </summary>
        /// <param name="AcceptedLegalTexts">AcceptedLegalTexts.</param>
        public ClientLegalTextAcceptResponse(List<ClientLegalText> AcceptedLegalTexts = null)
        {
            // The list is kept as given. The texts in it are plain objects, not linked to any
            // Realm by this class.
            this.AcceptedLegalTexts = AcceptedLegalTexts;
        }

        /// <summary>
        /// Gets or Sets AcceptedLegalTexts
        /// </summary>
        [DataMember(Name = "acceptedLegalTexts", EmitDefaultValue = false)]
        public List<ClientLegalText> AcceptedLegalTexts { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientLegalTextAcceptResponse {\n");
            // Appending a List prints its type name, not the texts it holds.
            sb.Append("  AcceptedLegalTexts: ").Append(AcceptedLegalTexts).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // A null list is omitted from the JSON because of EmitDefaultValue = false.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as ClientLegalTextAcceptResponse);
        }

        /// <summary>
        /// Returns true if ClientLegalTextAcceptResponse instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientLegalTextAcceptResponse to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientLegalTextAcceptResponse input)
        {
            if (input == null)
                return false;

            // Order-sensitive element comparison using ClientLegalText.Equals, which ignores
            // TextContent. A null list equals only another null list.
            return
                (
                    this.AcceptedLegalTexts == input.AcceptedLegalTexts ||
                    this.AcceptedLegalTexts != null &&
                    input.AcceptedLegalTexts != null &&
                    this.AcceptedLegalTexts.SequenceEqual(input.AcceptedLegalTexts)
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
                // Example: with a list set, the result is 41 * 59 + list hash = 2419 + list hash.
                // With no list it is 41.
                int hashCode = 41;
                if (this.AcceptedLegalTexts != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.AcceptedLegalTexts);
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No rules are checked, so validation always succeeds.
            yield break;
        }
    }
}
